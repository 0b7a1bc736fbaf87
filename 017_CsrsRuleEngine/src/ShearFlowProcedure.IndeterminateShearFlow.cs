/*
 * Sets up and solves one equation per cell for the indeterminate shear flow of a section, and
 * computes the determinate flow from stiffeners attached to an element. IndeterminateShearFlow
 * walks each cell from its slit element round its boundary. On the way it writes each element's
 * Phi and builds a row of length-to-thickness coefficients and a right-hand term from the summed
 * phi. The rows go to SystemOfEquationSolve, which factors them with CalcMatrixDecompose and
 * substitutes with EquationHelper, and UpdateIndeterminateInModel pushes the result onto the
 * determinate paths. CalcPhi reads the AttachedStiffenersPhi that CalcDeterminateForStiffener
 * accumulates, so the stiffener pass has to come first for those terms to be included.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class ShearFlowProcedure
    {
        /// <summary>
        /// Calculates determinate shear flow for the given shear element
        /// </summary>
        /// <param name="element">Shear element enitity</param>
        /// <returns>Calculated value for determinate shear flow </returns>
        private Double CalcDeterminateForStiffener(ShearElement element)
        {
            List<int> _attachedStfnrIdList = default;
            Double _calcDeterminateFlow = 0;
            _attachedStfnrIdList = element.GetAttachedStiffenersIds();
            // A null or empty stiffener list gives zero flow and leaves the element's
            // AttachedStiffenersPhi untouched.
            if (_attachedStfnrIdList == null || _attachedStfnrIdList.Count == 0)
            {
                return 0;
            }
            // Stiffeners are matched by ID, and any attached ID without an entry in StiffenersList
            // is dropped.
            List<StiffenerProperty> _attachedStiffeners = m_sectionModel.StiffenersList.FindAll(p => _attachedStfnrIdList.Contains(p.StiffenerID.Value));

            foreach (var item in _attachedStiffeners)
            {
                //calculate DSF stfnr for each attached stiffener
                // Finding out corresponging local scatnling
                Double _dsfForStfnr = m_shearFlowFormula.CalcLengthofElement(element.StartNode.NodeY.Value, element.StartNode.NodeZ.Value, item.StiffenerY.Value, item.StiffenerZ.Value);
                LSStiffener _local_stiff = m_localScantling.LSStiffeners.FirstOrDefault(p => p.StiffenerID.Value == item.StiffenerID.Value);
                // A stiffener with no local scantling match, or with no net sectional properties,
                // adds nothing to the flow or to phi.
                if (_local_stiff != null && (_local_stiff.StiffnrNetSectionalProperties != null))
                {
                    // A stiffener at Y equal to zero counts with half its net area. For example, a
                    // net area of 800 gives 400 here, while any other Y uses the full 800.
                    Double stfnrArea = item.StiffenerY.Value == 0 ? _local_stiff.StiffnrNetSectionalProperties.m_Area / 2 : _local_stiff.StiffnrNetSectionalProperties.m_Area;
                    // The result is stored on the local stiffener and also summed into the return
                    // value. Z is divided by 1000 before it reaches the formula.
                    _local_stiff.DeterminateShearFlow = m_shearFlowFormula.CalcDeterminateSFForStiffeners(stfnrArea, item.StiffenerZ.Value / 1000d, m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value);
                    _calcDeterminateFlow += _local_stiff.DeterminateShearFlow;
                    // Adds to AttachedStiffenersPhi rather than resetting it, so running this
                    // twice for the same element counts the stiffener term twice.
                    element.AttachedStiffenersPhi.Value = element.AttachedStiffenersPhi.Value + m_shearFlowFormula.CalcStiffPhi(stfnrArea, item.StiffenerZ.Value / 1000d, m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value, _dsfForStfnr / 1000d, element.Length.Value / 1000d);
                    Trace.Log(string.Format("ElementId : {0},StiffenerID : {1},stfnrY : {2},stfnrZ : {3},stfnrArea : {4},SJ : {5},DSFStfnr : {6}", element.ElementId.Value, item.StiffenerID.Value, item.StiffenerY.Value, item.StiffenerZ.Value, stfnrArea, _dsfForStfnr, _local_stiff.DeterminateShearFlow), EnumCategory.Business, EnumPriority.High);
                }
            }
            return _calcDeterminateFlow;
        }

        /// <summary>
        /// Solving Indeterminate Equation
        /// </summary>
        private void IndeterminateShearFlow()
        {
            // Row index for the matrix. Every cell either gives a row or throws, so this equals
            // the cell's position in ShearSpaceList.
            int i1 = 0;
            var cells = m_sectionModel.LongShearFlowModel.ShearSpaceList;
            Double[][] cellsMatrix = new Double[cells.Count][];
            Double[] cellsB = new Double[cells.Count];

            Trace.Log("****************Indeterminate Calculation********************** \n\n", EnumCategory.Business, EnumPriority.High);
            foreach (var item in cells)
            {
                ShearSpaceModel _neighbourCell = new ShearSpaceModel();
                Dictionary<int, Double> _cellEquation = new Dictionary<int, Double>();
                // The walk only looks at elements associated with this space.
                List<ShearElement> elements = m_shearElements.FindAll(p => p.AssociatedSpaceId.Contains(item.SpaceID.Value));
                Double _totalStiffenerPhiPerCell = default;
                Double _totalElementPhiPerCell = default;
                //gets slitted pair of ShearElement
                ShearElement _slitElemnet = elements.Find(p => p.IsSlitted);

                // The slit element is where the cell was cut open. The walk starts there and ends
                // when it comes back to the slit element's end node.
                if (_slitElemnet != null)
                {
                    ShearNodes _endNode = _slitElemnet.EndNode;
                    // A fresh node stands for the walk not having moved yet; the node update below
                    // treats a NodeId value of zero as that first step.
                    ShearNodes _startNode = new ShearNodes();

                    Trace.Log(string.Format("SpaceId : {0} \n", item.SpaceID.Value), EnumCategory.Business, EnumPriority.High);

                    // The walk also stops when no further connected element is found, and the
                    // partial sums are then still used.
                    while ((_slitElemnet != null) && (_startNode.NodeId != _endNode.NodeId))
                    {
                        // Centreline elements use half their thickness.
                        var multiplier = _slitElemnet.IsCLElement ? _slitElemnet.Thickness.Value / 2 : _slitElemnet.Thickness.Value;

                        // Length-to-thickness ratio, shown as LTRatio in the trace. For example,
                        // length 2000 and thickness 10 gives 200, or 400 for a centreline element,
                        // whose divisor is 5.
                        Double phiUnitShear = _slitElemnet.Length.Value / multiplier;

                        // The sum of ratios round the cell becomes this cell's own diagonal
                        // coefficient, always taken positive.
                        _totalStiffenerPhiPerCell = _totalStiffenerPhiPerCell + phiUnitShear;

                        // An element shared by two spaces couples this cell to the other space.
                        // Its ratio becomes the off-diagonal coefficient for that neighbour,
                        // summed over all shared elements.
                        if (_slitElemnet.AttachedShearSpaceIds.Count == 2)
                        {
                            Int32 _attachedSpaceId = _slitElemnet.AttachedShearSpaceIds.FirstOrDefault(p => p != item.SpaceID.Value);
                            _neighbourCell = m_sectionModel.LongShearFlowModel.ShearSpaceList.Find(p => p.SpaceID.Value == _attachedSpaceId);

                            // The coupling is negated when both cells have the same
                            // IndeterminateDir and kept positive otherwise. For example, ratio 200
                            // with equal directions gives -200.
                            phiUnitShear = item.IndeterminateDir == _neighbourCell.IndeterminateDir ? -phiUnitShear : phiUnitShear;
                            if (!_cellEquation.ContainsKey(_attachedSpaceId))
                            {
                                _cellEquation.Add(_attachedSpaceId, phiUnitShear);
                            }
                            else
                            {
                                _cellEquation[_attachedSpaceId] = _cellEquation[_attachedSpaceId] + phiUnitShear;
                            }
                        }

                        // Moves to the far node of the current element. On the first step, or when
                        // the element's end is where the walk stands, it goes to the start node;
                        // otherwise it goes to the end node.
                        _startNode = (_slitElemnet.EndNode.NodeId == _startNode.NodeId || _startNode.NodeId.Value == 0) ? _slitElemnet.StartNode : _slitElemnet.EndNode;
                        // Phi is recomputed and stored on every element reached. It reads
                        // StartNodeDSF and AttachedStiffenersPhi, so both must be set beforehand.
                        _slitElemnet.Phi.Value = m_shearFlowFormula.CalcPhi(_slitElemnet.Length.Value / 1000d, _slitElemnet.EndNode.NodeZ.Value / 1000d, _slitElemnet.StartNode.NodeZ.Value / 1000d, m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value, m_sectionModel.LongShearFlowModel.SectionMI.Value, _slitElemnet.StartNodeDSF.Value, multiplier / 1000d, _slitElemnet.AttachedStiffenersPhi.Value);

                        // Phi counts positive when the walk runs from the element's end to its
                        // start and negative the other way, so the cell total follows the walk
                        // direction.
                        Double _elementPhi = _startNode.NodeId == _slitElemnet.StartNode.NodeId ? _slitElemnet.Phi.Value : -_slitElemnet.Phi.Value;
                        _totalElementPhiPerCell += _elementPhi;
                        Trace.Log(string.Format("ElementID : {0}, Phi : {1}, LTRatio : {2} \n", _slitElemnet.ElementId.Value, _slitElemnet.Phi.Value / 1000d, phiUnitShear), EnumCategory.Business, EnumPriority.High);

                        // The next element is any other element of the cell touching the new node.
                        // If several touch it, Find takes the first in list order.
                        _slitElemnet = elements.Find(p => p.IsAttachedOrCommonNode(_startNode) && (p != _slitElemnet));
                    }

                    // A plain Add works here because neighbour IDs always differ from this cell's
                    // ID.
                    _cellEquation.Add(item.SpaceID.Value, _totalStiffenerPhiPerCell);
                    _ = _cellEquation.OrderBy(p => p.Key);
                    Trace.Log(string.Format("TotalPhi : {0}, TotalLTRatio : {1} \n", _totalElementPhiPerCell / 1000d, _totalStiffenerPhiPerCell), EnumCategory.Business, EnumPriority.High);
                    // The row is stored at the cell's list position, while FormEquation places
                    // columns by SpaceID.
                    cellsMatrix[i1] = FormEquation(_cellEquation);
                    // The right-hand side is the negated phi sum, so each row reads: sum of
                    // coefficient times flow equals minus total phi.
                    cellsB[i1] = -_totalElementPhiPerCell;
                    i1 += 1;
                }
                else
                {
                    // A cell without a slit was not cut open for the determinate flow, so its
                    // indeterminate flow cannot be found; the failure stops the calculation (see
                    // CalculateShearFlow).
                    throw new InvalidOperationException(string.Format("Shear space {0} has no slit, so its indeterminate shear flow cannot be found.", item.SpaceID.Value));
                }
            }
            //  SystemOfEquationSolve  : to solve n*n    

            if (cellsMatrix != null && cellsB != null && cellsMatrix.Count() > 0 && cellsB.Count() > 0 && cellsMatrix.Count() == cellsB.Count())
            {
                // Reached only when at least one cell exists; with no cells nothing is solved or
                // written. The solve factors cellsMatrix in place, overwriting it.
                Double[] indeterminate = SystemOfEquationSolve(cellsMatrix, cellsB);
                // A singular system gives no flows; the failure stops the calculation (see
                // CalculateShearFlow) rather than going on without the indeterminate flows.
                if (indeterminate == null)
                {
                    throw new InvalidOperationException("The indeterminate shear flow equations of the cells are singular.");
                }

                //Write the indeterminate values to the shear flow path and the each element
                UpdateIndeterminateInModel(indeterminate);

                Trace.Log("****************Final Indeterminate Values********************** \n\n", EnumCategory.Business, EnumPriority.High);
                Trace.Log("SpaceId \t Value\n\n", EnumCategory.Business, EnumPriority.High);
                i1 = 0;
                for (i1 = 0; i1 < indeterminate.Count(); i1++)
                {
                    // Values are numbered by position plus one, which matches SpaceID only when
                    // IDs run 1 to n in list order.
                    Trace.Log((i1 + 1).ToString() + ", " + indeterminate[i1].ToString(), EnumCategory.Business, EnumPriority.High);
                }
            }
        }

        /// <summary>
        /// Expands a SpaceID-to-coefficient map into a dense row, putting each value at SpaceID -
        /// 1. For example, with three spaces and {2: -200, 1: 650} the row is [650, -200, 0]. Keys
        /// that are not spaces in the list are dropped.
        /// </summary>
        private Double[] FormEquation(Dictionary<Int32, Double> cellLTRatio)
        {
            Double[] _formedEquation = new Double[m_sectionModel.LongShearFlowModel.ShearSpaceList.Count];
            foreach (var item in m_sectionModel.LongShearFlowModel.ShearSpaceList)
            {
                if (cellLTRatio.ContainsKey(item.SpaceID.Value))
                {
                    _formedEquation[item.SpaceID.Value - 1] = cellLTRatio[item.SpaceID.Value];
                }
                else
                {
                    _formedEquation[item.SpaceID.Value - 1] = 0;
                }
            }
            return _formedEquation;
        }

        /// <summary>
        /// Based on the calculated indeterminate value for each space
        /// model, indertminate will update in shear element and
        /// determinate shear flow path
        /// </summary>
        /// <param name="indeterminate">
        /// Calculated indeterminate shear flow values for all space
        /// model
        /// </param>
        private void UpdateIndeterminateInModel(Double[] indeterminate)
        {
            // Each determinate path names its space. A path whose space is not in ShearSpaceList
            // is skipped.
            m_determinatePath.ForEach((item) =>
            {
                ShearSpaceModel _space = m_sectionModel.LongShearFlowModel.ShearSpaceList.Find(p => p.SpaceID.Value == item.AssociatedSpaceId.Value);
                if (_space != null)
                {
                    List<ShearElement> _elements = item.AttachedElements;
                    _elements.ForEach((elemnt) =>
                      {
                          // A new ElementFlowApplier is made for each element and given the space,
                          // the path, this procedure and the whole solved vector. The trace after
                          // it reads back the element's IndeterminateShearFlow.
                          new ElementFlowApplier { _space = _space, Lookup = new DeterminatePathContext { item = item, Context = new IndeterminateContext { Procedure = this, indeterminate = indeterminate } } }.ApplyFlowToElement(elemnt);
                          Trace.Log(string.Format("Space ID :: {0}, FlowKey : {1}, StartNode : {2}, EndNode : {3} , Total Flow : {4}, Indet : {5}", _space.SpaceID.Value, item.DeterminatePathId.Value, elemnt.StartNode.NodeId.Value, elemnt.EndNode.NodeId.Value, item.IsMainFlowPath, elemnt.IndeterminateShearFlow.Value), EnumCategory.Business, EnumPriority.High);
                      });
                }
            });
        }

        #region SystemOfEquation solve Calculation

        /// <summary>
        /// Linear system coeff matric (calc matrix decompose)
        /// </summary>
        /// <param name="matrix">
        /// Matrix are represent in 2d array eg: {{ 1, 2, 3 },{ 4, 0, 5
        /// },{ 6, 7, 0}}
        /// </param>
        /// <returns>a new decomposition matrix (jagged array or 2D array)</returns>
        public Double[][] CalcMatrixDecompose(Double[][] matrix, out int[] perm, out int toggle)
        {
            int n = matrix.Length;
            // LU decomposition with partial pivoting, done in place. luMatrix is the same array as
            // matrix, so the caller's rows are reordered and overwritten. L sits below the
            // diagonal with an implied unit diagonal, and U sits on and above it.
            Double[][] luMatrix = matrix;
            perm = new int[n];
            int i;
            for (i = 0; i < n; ++i)
            {
                // perm[i] records which original row ends up at position i.
                perm[i] = i;
            }
            // toggle flips with each swap, giving the sign of the permutation.
            // SystemOfEquationSolve does not use it.
            toggle = 1;
            for (int j = 0; j < n - 1; ++j) // each column process
            {
                // The pivot is the largest absolute value at or below the diagonal in column j.
                Double colMax = Math.Abs(luMatrix[j][j]); // find largest first  value in lu matrix j column
                int pRow = j;
                for (i = j + 1; i < n; ++i)
                {
                    if (Math.Abs(luMatrix[i][j]) > colMax)
                    {
                        colMax = Math.Abs(luMatrix[i][j]);
                        pRow = i;
                    }
                }

                if (pRow != j)
                {
                    // Swapping row references is enough for a jagged array; perm and toggle follow
                    // each swap.
                    Double[] rowPtr = luMatrix[pRow];// swap rows - jagged matrix
                    luMatrix[pRow] = luMatrix[j];
                    luMatrix[j] = rowPtr;

                    int tmp = perm[pRow];
                    perm[pRow] = perm[j];
                    perm[j] = tmp;

                    toggle = -toggle;
                }
                // A near-zero pivot after pivoting gives null, which callers treat as a singular
                // system.
                if (Math.Abs(luMatrix[j][j]) < 1.0E-20)
                {
                    return null;// Unable to compute matrix decomposition.
                }
                for (i = j + 1; i < n; ++i)
                {
                    // The multiplier replaces the eliminated entry, then row j times it is taken
                    // from the rest of row i. For example, [[1,2],[4,0]] swaps to [[4,0],[1,2]]
                    // with perm [1,0], stores 0.25 at [1][0], and leaves [1][1] = 2 - 0.25*0 = 2.
                    luMatrix[i][j] /= luMatrix[j][j];
                    for (int k = j + 1; k < n; ++k)
                    {
                        luMatrix[i][k] -= luMatrix[i][j] * luMatrix[j][k];
                    }
                }
            }
            return luMatrix;
        }

        /// <summary>
        /// EquationHelper
        /// </summary>
        public Double[] EquationHelper(Double[][] luMatrix, Double[] b)
        {
            int n = luMatrix.Length;
            Double[] x = new Double[n];
            // Solves L·U·x = b for an already permuted b, copying b first so the input array is
            // unchanged.
            b.CopyTo(x, 0);
            // Forward substitution with the unit lower factor needs no division. It starts at row
            // 1 because row 0 equals b[0].
            for (int i = 1; i < n; ++i)
            {
                double sum = x[i];
                for (int j = 0; j < i; ++j)
                {
                    sum -= luMatrix[i][j] * x[j];
                }
                x[i] = sum;
            }
            // Back substitution with U from the last row up. Continuing the example with permuted
            // b [4,3], forward substitution gives [4, 2], then x1 = 2/2 = 1 and x0 = (4 - 0*1)/4 =
            // 1.
            double x_n_1 = x[n - 1] / luMatrix[n - 1][n - 1];
            x[n - 1] = x_n_1;
            for (int i = n - 2; i >= 0; --i)
            {
                double sum = x[i];
                for (int j = i + 1; j < n; ++j)
                {
                    sum -= luMatrix[i][j] * x[j];
                }
                double x_i = sum / luMatrix[i][i];
                x[i] = x_i;
            }
            return x;
        }

        /// <summary>
        /// solve n*n matrix problem
        /// </summary>
        /// <param name="A">n * n coe-efficient matrix</param>
        /// <param name="b">a vector of [1..n] values</param>
        /// <returns>
        /// a vector x values of a system linear equation A.x = B
        /// </returns>
        private double[] SystemOfEquationSolve(Double[][] A, Double[] b)
        {
            int n = A.Length;

            // 1. decompose A
            int[] perm;
            int toggle;

            // Null means singular and is passed on to the caller.
            Double[][] luMatrix = CalcMatrixDecompose(A, out perm, out toggle);

            if (luMatrix == null)
                return null;

            // 2. permute b
            Double[] bp = new Double[b.Length];
            for (int i = 0; i < n; ++i)
            {
                // Row i of the factors came from original row perm[i], so b is reordered the same
                // way. For example, b = [3,4] with perm [1,0] gives [4,3].
                bp[i] = b[perm[i]];
            }

            // x comes back in column order, so x[k] belongs to the column FormEquation filled from
            // SpaceID k+1.
            Double[] x = EquationHelper(luMatrix, bp);

            return x;
        }

        #endregion SystemOfEquation solve Calculation
    }
}

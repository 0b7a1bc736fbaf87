/*
 * Solves the statically indeterminate part of the shear flow in a section with closed cells and
 * writes each stage to MainOutfile. IndeterminateShearFlow walks the walls of each cell, sums
 * their length-to-thickness ratios and the phi terms from the open-section flows, and builds one
 * linear equation per cell. SystemOfEquationSolve solves them with CalcMatrixDecompose (LU with
 * row pivoting) and EquationHelper (forward and back substitution). UpdateIndeterminateInModel
 * then writes the cell flows onto the walls of m_determinatePath, after which the total flows are
 * stored on the path elements and printed. m_sectionModel, m_shearElementLst, m_determinatePath
 * and _shearFlowPathList must be filled before the call, and ClearMemory nulls several of them.
 */
#pragma warning disable 1591

namespace Csrs.RuleEngine.ShearFlow
{

    using devDept.Geometry;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class ShearFlowProc
    {
        /// <summary>
        /// Builds and solves the equation system of the closed cells, then stores total flows on
        /// each path element. Row i belongs to the i-th cell that had walls. Its diagonal is the
        /// summed l/t of all that cell's walls, and each wall shared with another cell adds minus
        /// its l/t to that cell's column. The right side is minus the summed phi divided by 1000.
        /// </summary>
        private void IndeterminateShearFlow()
        {
            try
            {
                // Counts the cells that got a row. Rows follow the order of processing, while
                // FormEquation places columns by cell number.
                int equationIndex = 0;

                var closedCellList = m_sectionModel.ClosedCellFormation();

                // One row per closed cell; rows for cells skipped below, having no wall at
                // all, stay null.
                double[][] allCellLeftEquationContainer = new double[closedCellList.Count][];

                double[] allCellRightEquationContainer = new double[closedCellList.Count];

                string avalue = "Closed Cell QDI and Phi Values:";

                MainOutfile.WriteLine(avalue);

                avalue = "cell #~Line no.~" + "\t" + "Direction~" + "\t" + "Node i~" + "\t" + "Node k~" + "\t" + "Length~" + "\t" + "Thickness~" + "\t" + "zi~" + "\t" + "zk~" + "\t" + "zjk~" + "\t" + "ajk~" + "\t" + "l/t~" + "\t" + "qDi*10-6 (N/mm)~" + "\t" + "Φ *10-3 (N/mm)~" + "\t" + "Note~" + "\t" + "common wall";

                MainOutfile.WriteLine(avalue);

                foreach (var cell in closedCellList)
                {
                    ShearNode kNode = null;

                    ShearElement curElement = null;

                    Dictionary<int, double> cellLTRatio = new Dictionary<int, double>();

                    // A wall belongs to this cell when its cellNoOfWall list holds the cell's
                    // number, so a wall shared by two cells is found by both.
                    var cellWallList = m_shearElementLst.FindAll(p => p.cellNoOfWall.Contains(cell.cellNoOfWall));

                    double totalTL = 0.0; // (l/t)i total

                    double totalPhi = 0.0;

                    // The walk starts from a wall not shared with another cell where there is one,
                    // so the start node lies on this cell alone; otherwise from the first wall.
                    ShearElement firstShearElement = cellWallList.Find(p => p.commonWall == false) ?? cellWallList.FirstOrDefault();

                    if (firstShearElement != null)
                    {
                        ShearNode firstnode = null;

                        // for deciding the start point in a cell
                        if (cell.cellNoOfWall != InnerCell.cellNoOfWall)
                        {
                            // Outer cells start at the iNode of the first wall and the InnerCell
                            // at its kNode, so the inner cell is walked the other way round; its
                            // first step is forced to run from kNode to iNode.
                            firstnode = firstShearElement.iNode;
                        }
                        else
                        {
                            firstnode = firstShearElement.kNode;
                        }

                        var lastNode = firstnode;

                        // The code reads a kNode.lineNo of 0 as "no step taken yet". The walk
                        // stops when kNode comes back to firstnode or when no further wall touches
                        // it.
                        kNode = new ShearNode();

                        curElement = firstShearElement;

                        int cellNo = cell.cellNoOfWall;

                        bool reversedDirection = false;

                        // Example: take walls A (1→2), B (3→2) and C (3→1) of an outer cell,
                        // starting at node 1. Step one runs A forward to node 2 using A.Flow_q_1.
                        // Step two finds B at node 2, but B's iNode is 3, so B is reversed: kNode
                        // becomes 3 and qDi is -B.Flow_q_2. Step three runs C forward to node 1,
                        // which is firstnode, so the loop ends after three walls.
                        while (curElement != null && kNode.lineNo != firstnode.lineNo)
                        {
                            int elementNo = curElement.lineNo;

                            double elementThickness = curElement.thickness;

                            double elementLength = curElement.lread;

                            // totalTL always gains the positive ratio; only the copy that goes
                            // into a neighbour's coefficient is negated below.
                            double elementLRatio = elementLength / elementThickness;

                            totalTL += elementLRatio;

                            double qDi_10_6 = 0.0;

                            String commonWall = "Yes";

                            //Parent Cell proccesing
                            int commonCell = curElement.parentlsCell;

                            int contrbutingCell = -1;

                            // A parentlsCell of 0 leaves contrbutingCell at -1. A positive value
                            // indexes m_determinatePath counting from 1, so it must not exceed
                            // that list's length.
                            if (commonCell >= 1)
                            {
                                contrbutingCell = m_determinatePath[commonCell - 1].cellNo;
                            }
                            else if (commonCell != 0)
                            {
                                // A negative parent cell ends the whole method at once: no system
                                // is solved, no totals are stored and nothing further is printed.
                                return;
                            }

                            int cellStiffenerNo = 0;

                            if (kNode.lineNo != 0) // next Node , next node will be common of one iteration
                            {
                                // From the second step on, the end node of the previous step
                                // becomes the start of this wall; on the first step lastNode stays
                                // firstnode.
                                lastNode = kNode;
                            }

                            if (cell.cellNoOfWall == InnerCell.cellNoOfWall && kNode.lineNo == 0)
                            {
                                // The InnerCell's first wall is always taken reversed, from kNode
                                // to iNode, matching its start at kNode.
                                reversedDirection = true;

                                kNode = curElement.iNode;
                            }
                            else
                            {
                                // single cell tranverse changing element from ik to ki

                                reversedDirection = !((curElement.iNode.lineNo == kNode.lineNo) || kNode.lineNo == 0);

                                // After the first step, a wall is forward only when its iNode is
                                // the node just reached. The new kNode is the wall's far end: its
                                // kNode if forward, its iNode if reversed.
                                kNode = curElement.iNode.lineNo == kNode.lineNo || kNode.lineNo == 0 ? curElement.kNode : curElement.iNode;
                            }

                            // A wall with two stiffener entries is shared with another cell, and
                            // its negated l/t is summed into that cell's coefficient, so two walls
                            // shared with the same neighbour end up in one term. Example: a shared
                            // wall with length 400 and thickness 10 adds -40 to the neighbour's
                            // entry, while totalTL still gains +40.
                            if (curElement.iStiffenerApplied.Count == 2)
                            {
                                // If no entry differs from this cell, FirstOrDefault gives 0 and
                                // the term is filed under key 0.
                                cellStiffenerNo = curElement.iStiffenerApplied.FirstOrDefault(p => p != cell.cellNoOfWall);

                                elementLRatio = -elementLRatio; // when the line is counter clock wise need to minus, because the calculation of the total section (l/t)i will have to be careful positive and negative

                                if (cellLTRatio.ContainsKey(cellStiffenerNo))
                                {
                                    cellLTRatio[cellStiffenerNo] = cellLTRatio[cellStiffenerNo] + elementLRatio;
                                }
                                else
                                {
                                    cellLTRatio.Add(cellStiffenerNo, elementLRatio);
                                }
                            }

                            // A reversed wall uses the negated Flow_q_2 as its open-section flow
                            // and a forward wall uses Flow_q_1. The "Yes"/"No" text in the log
                            // follows the same flag.
                            if (reversedDirection)
                            {
                                commonWall = "No";
                                qDi_10_6 = -curElement.Flow_q_2;
                            }
                            else
                            {
                                qDi_10_6 = curElement.Flow_q_1;
                            }

                            // Passed as 0 to the formula and printed in the Note column.
                            double tneg = 0.0;

                            // Lengths, heights and thickness are divided by 1000 before the call.
                            // The result is kept on the element as nodeIndetermineShFn and added
                            // into the cell's phi total.
                            curElement.nodeIndetermineShFn = m_shearFlowFormula.ClosedCellQIandPhiValues(
                                pnty: curElement.lread / 1000.0,
                                nody: kNode.z / 1000.0,
                                masterNodey: lastNode.z / 1000.0,
                                up: m_sectionModel.Pressure,
                                Az: m_sectionModel.Axial,
                                qi: qDi_10_6,
                                t: (elementThickness / 1000.0),
                                tneg: tneg);

                            double eachElementTotalPhi = 0.0;

                            eachElementTotalPhi = curElement.nodeIndetermineShFn;

                            totalPhi = totalPhi + eachElementTotalPhi;

                            // The next wall is the first other wall of this cell that touches the
                            // node just reached. If none is found, curElement becomes null and the
                            // walk ends even when the loop has not returned to firstnode.
                            curElement = cellWallList.Find(p => !p.Equals(curElement) && (p.iNode.lineNo == kNode.lineNo || p.kNode.lineNo == kNode.lineNo));

                            var phiMultiPleConstant = eachElementTotalPhi;

                            int cellNumber = cell.cellNoOfWall;
                            int lastNodeNo = lastNode.lineNo;
                            int kNodeNo = kNode.lineNo;
                            double zi = lastNode.z;
                            double zk = kNode.z;
                            double zjk = zi + lastNode.zoffset;
                            double nodalArea = lastNode.nodalArea;
                            double ltRatio = elementLength / elementThickness;
                            string strVal = "";
                            // Multiplied by 1000 for the log only; the equations use the unscaled
                            // value.
                            double q = qDi_10_6 * 1000;
                            strVal = "Cell" + cellNumber.ToString() + "~" + elementNo.ToString() + "~" + commonWall + "~" + lastNodeNo.ToString() + "~" + kNodeNo.ToString()
                                + "~" + elementLength.ToString() + "~" + elementThickness.ToString() +
                                "~" + zi.ToString() + "~" + zk.ToString() + "~" + zjk.ToString()
                                + "~" + nodalArea.ToString() + "~" + ltRatio.ToString() + "~"
                                + q.ToString() + "~" + phiMultiPleConstant.ToString() + "~" + tneg.ToString() + "~Cell"
                                + cellStiffenerNo.ToString();
                            MainOutfile.WriteLine(strVal);
                        }// cell for one iteration

                        // Adds the diagonal term after the walk. It cannot clash with the
                        // shared-wall keys, which all exclude this cell's number.
                        cellLTRatio.Add(cell.cellNoOfWall, totalTL);

                        cellLTRatio.OrderBy(p => p.Key);

                        // Example: with two cells, cell 1 having totalTL 120, one shared wall
                        // giving -40 toward cell 2, and totalPhi 50 gives the row [120, -40] with
                        // right side -0.05.
                        allCellLeftEquationContainer[equationIndex] = FormEquation(cellLTRatio);

                        allCellRightEquationContainer[equationIndex] = -(totalPhi / 1000.0);

                        equationIndex++;
                        string strVals = "";
                        strVals = strVals + " summation of l/t =" + totalTL.ToString() + " summation of Phi=" + totalPhi.ToString() + "";
                        MainOutfile.WriteLine(strVals);
                    }
                }

                // Both arrays are created with one slot per closed cell, so this holds whenever at
                // least one closed cell exists. The printing and the solve then read every row, so
                // each cell must have produced one.
                if ( (allCellLeftEquationContainer != null && allCellRightEquationContainer != null) && allCellLeftEquationContainer.Count() > 0 && allCellRightEquationContainer.Count() > 0 && allCellLeftEquationContainer.Count() == allCellRightEquationContainer.Count())
                {
                    int cellCount = closedCellList.Count;

                    avalue = "Left side values:"; MainOutfile.WriteLine(avalue); avalue = "";

                    for (int row = 0; row < cellCount; row++)
                    {
                        for (int col = 0; col < cellCount; col++)
                        {
                            avalue = avalue + allCellLeftEquationContainer[row][col].ToString() + "~";
                        }
                        MainOutfile.WriteLine(avalue); avalue = "";
                    }

                    avalue = "Right side values:"; MainOutfile.WriteLine(avalue); avalue = "";

                    for (int r = 0; r < cellCount; r++)
                    {
                        avalue = avalue + allCellRightEquationContainer[r].ToString() + "~"; MainOutfile.WriteLine(avalue); avalue = "";
                    }

                    // The decomposition reorders and overwrites the left-side rows in place, so
                    // they are printed before this call. A null result, from a singular system,
                    // gives no flows and fails the calculation.
                    double[] indeterminate = SystemOfEquationSolve(
                        A: allCellLeftEquationContainer,
                        b: allCellRightEquationContainer);
                    if (indeterminate == null)
                    {
                        throw new InvalidOperationException("The indeterminate shear flow equations of the cells are singular.");
                    }

                    avalue = "_indeterminate values:"; MainOutfile.WriteLine(avalue); avalue = "";

                    for (int r = 0; r < cellCount; r++)
                    {
                        avalue = avalue + indeterminate[r].ToString() + "~"; MainOutfile.WriteLine(avalue); avalue = "";
                    }

                    // Moves the per-cell solution onto the walls of m_determinatePath; the totals
                    // below read it back through IndeterminateShFlow. Entry c - 1 of indeterminate
                    // is the flow of cell c, because FormEquation placed columns by cell number.
                    UpdateIndeterminateInModel(indeterminate: indeterminate);

                    string strVav = ""; string strVa2 = "";

                    // Prints the positions 0 to n-1 on one line and their solved values on the
                    // next, both tilde-separated.
                    for (int c = 0; c < cellCount; c++)
                    {
                        strVa2 = strVa2 + c.ToString() + "~";

                        strVav = strVav + indeterminate[c].ToString() + "~";
                    }

                    MainOutfile.WriteLine(strVa2);

                    MainOutfile.WriteLine(strVav);
                }
                avalue = "";
                avalue = " Determinate and Indeterminate Total Shear Flow :"; MainOutfile.WriteLine(avalue);
                avalue = "";
                // For every path element, the open-section flows are scaled by 1000 and the
                // indeterminate flow by 1,000,000, then added and stored as the element's totals;
                // q_1 and q_2 get the same indeterminate part. Example: Flow_q_1 0.2, Flow_q_2 0.3
                // and IndeterminateShFlow 0.0001 give 200 + 100 = 300 and 300 + 100 = 400.
                for (int ic = 0; ic < _shearFlowPathList.Count(); ic++)
                {
                    List<ShearElement> shearflowpathElements = new List<ShearElement>(_shearFlowPathList[ic].elements);

                    for (int ice = 0; ice < shearflowpathElements.Count(); ice++)
                    {
                        int parentCell = shearflowpathElements[ice].parentlsCell;

                        int line = shearflowpathElements[ice].lineNo;

                        int iNodeNo = shearflowpathElements[ice].iNode.lineNo;

                        int kNodeNo = shearflowpathElements[ice].kNode.lineNo;

                        double thickness = shearflowpathElements[ice].thickness;

                        double len = shearflowpathElements[ice].lread;

                        double iNodez = shearflowpathElements[ice].iNode.z;
                        double kNodez = shearflowpathElements[ice].kNode.z;
                        double iNodezjk = iNodez + shearflowpathElements[ice].iNode.zoffset;
                        double kNodezjk = kNodez + shearflowpathElements[ice].kNode.zoffset;
                        double iNodalArea = shearflowpathElements[ice].iNode.nodalArea;
                        double kNodalArea = shearflowpathElements[ice].kNode.nodalArea;

                        double q_1_10_6 = shearflowpathElements[ice].Flow_q_1 * 1000;
                        double q_2_10_6 = shearflowpathElements[ice].Flow_q_2 * 1000;

                        double indeterminateShFlow = shearflowpathElements[ice].IndeterminateShFlow * 1000000;
                        double totalQ_1 = q_1_10_6 + indeterminateShFlow;
                        double totalQ_2 = q_2_10_6 + indeterminateShFlow;
                        shearflowpathElements[ice].SetTotalShearFlow_q_1(totalQ_1);
                        shearflowpathElements[ice].SetTotalShearFlow_q_2(totalQ_2);
                        string strVal = "";

                        strVal = "P"
                            + parentCell.ToString() + "~"
                            + line.ToString() + "~"
                            + iNodeNo.ToString() + "~"
                            + kNodeNo.ToString() + "~"
                            + thickness.ToString() + "~"
                            + len.ToString() + "~"
                            + iNodez.ToString() + "~"
                            + kNodez.ToString() + "~"
                            + iNodezjk.ToString() + "~"
                            + kNodezjk.ToString() + "~"
                            + iNodalArea.ToString() + "~"
                            + kNodalArea.ToString() + "~"
                            + q_1_10_6.ToString() + "~"
                            + q_2_10_6.ToString() + "~"
                            + indeterminateShFlow.ToString() + "~"
                            + totalQ_1.ToString() + "~"
                            + totalQ_2.ToString();
                        MainOutfile.WriteLine(strVal);
                    }
                }
                avalue = "";
                avalue = "Shear Flow Plot:"; MainOutfile.WriteLine(avalue);
                avalue = "";
                // Repeats the same sums for the plot listing without storing them, with a blank
                // line after each element.
                for (int iy = 0; iy < _shearFlowPathList.Count(); iy++)
                {
                    List<ShearElement> shearflowpathElements = new List<ShearElement>(_shearFlowPathList[iy].elements);

                    for (int ic = 0; ic < shearflowpathElements.Count(); ic++)
                    {
                        int line = shearflowpathElements[ic].lineNo;

                        int iNodeNo = shearflowpathElements[ic].iNode.lineNo;

                        int kNodeNo = shearflowpathElements[ic].kNode.lineNo;

                        double q_1_10_6 = shearflowpathElements[ic].Flow_q_1 * 1000;
                        double q_2_10_6 = shearflowpathElements[ic].Flow_q_2 * 1000;
                        double indeterminateShFlow = shearflowpathElements[ic].IndeterminateShFlow * 1000000;

                        q_1_10_6 = q_1_10_6 + indeterminateShFlow;
                        q_2_10_6 = q_2_10_6 + indeterminateShFlow;
                        string strVal = "";

                        strVal = line.ToString() + "~"
                            + iNodeNo.ToString() + "~"
                            + kNodeNo.ToString() + "~"
                            + q_1_10_6.ToString() + "~"
                             + q_2_10_6.ToString();

                        MainOutfile.WriteLine(strVal);
                        MainOutfile.WriteLine();
                        strVal = "";
                    }
                }
            }
            catch (System.Exception exc)
            {
                string strArg = "";
                // These two fields make the frame tag be added only once per section. The first
                // failure for a new sectionId resets the flag, then the tag is added and the flag
                // set, so later failures of that same section add nothing.
                if ( m_sectionModel.sectionId != m_recursiceFrameNumber)
                {
                    m_recursiveD = false;
                    m_recursiceFrameNumber = m_sectionModel.sectionId;
                }

                if (m_recursiveD == false)
                {
                    strArg = "-->IndeterminateShearFlow frame = " + m_sectionModel.sectionId;
                    m_recursiveD = true;
                }

                // The text is appended to any UserMessage already set by an inner method, so the
                // message reads as a chain of method names from the failing one outward.
                if (exc.Data.Contains("UserMessage"))
                {
                    exc.Data["UserMessage"] = exc.Data["UserMessage"] + strArg;
                }
                else
                {
                    exc.Data.Add("UserMessage", strArg);
                }
                throw exc;
            }
        }

        /// <summary>
        /// Turns the per-cell coefficients into a row with one column per closed cell at index
        /// cellNoOfWall - 1, so cell numbers must run from 1 to the cell count. Cells with no entry
        /// get 0, and keys that match no closed cell are dropped. Example: {2: -40, 1: 120} with
        /// two cells gives [120, -40].
        /// </summary>
        private double[] FormEquation(Dictionary<int, double> cellLTRatio)
        {
            try
            {
                double[] leftTerms = new double[m_sectionModel.ClosedCellFormation().Count];

                foreach (var cell in m_sectionModel.ClosedCellFormation())
                {
                    if (cellLTRatio.ContainsKey(cell.cellNoOfWall))
                    {
                        leftTerms[cell.cellNoOfWall - 1] = cellLTRatio[cell.cellNoOfWall];
                    }
                    else
                    {
                        leftTerms[cell.cellNoOfWall - 1] = 0.0;
                    }
                }

                return leftTerms;
            }
            catch (System.Exception exc)
            {
                string strArg = "->FormEquation ";
                if (exc.Data.Contains("UserMessage"))
                {
                    exc.Data["UserMessage"] = exc.Data["UserMessage"] + strArg;
                }
                else
                {
                    exc.Data.Add("UserMessage", strArg);
                }

                throw exc;
            }
        }

        /// <summary>
        /// Hands each cell's solved flow to the walls of its determinate path. A wall is set only
        /// while its IndeterminateShFlow is still 0.0, so a wall met again on another path keeps
        /// its first value. A wall whose parent is this cell and which has two stiffener entries
        /// takes the other cell's solution; any other wall takes this cell's. IndeterminateShFlow
        /// receives the cell flow itself, and indeterminateVale receives that flow times the wall's
        /// l/t.
        /// </summary>
        private void UpdateIndeterminateInModel(double[] indeterminate)
        {
            // Groups the solution with scratch collections: values per element, a running sum per
            // cell sorted by cell number, and report strings. All of them live only for this call.
            var condition = new
            {
                indeterminate,
                _commonspace = new { },
                _partitionedshears = new Dictionary<ShearElement, double>(),
                _claculatedIndeterminateShearFlow = new SortedDictionary<int, double>(),
                _reportCallSections = new List<string>()
            };
            try
            {
                foreach (var item in m_determinatePath)
                {
                    // Paths whose cellNo matches no closed cell are skipped.
                    var selectedCell = m_sectionModel.ClosedCellFormation().Find(p => p.cellNoOfWall == item.cellNo);

                    if (selectedCell != null)
                    {
                        List<ShearElement> cellelements = new List<ShearElement>(item.elements);

                        cellelements.ForEach(element =>
                        {
                            var partitionedshear = 0.0;

                            if (element.IndeterminateShFlow == 0.0)
                            {
                                if (element.parentlsCell == selectedCell.cellNoOfWall && element.iStiffenerApplied.Count == 2)
                                {
                                    // stiffener common to two cell

                                    if (element.iStiffenerApplied.Count == 2)
                                    {
                                        int cellStiffenerNo = 0;

                                        cellStiffenerNo = element.iStiffenerApplied.FirstOrDefault(p => p != selectedCell.cellNoOfWall);

                                        // A result of 0 from FirstOrDefault, when no entry differs
                                        // from this cell, leaves the wall unchanged.
                                        if (cellStiffenerNo >= 1)
                                        {
                                            double indeterminateshear = condition.indeterminate[cellStiffenerNo - 1];

                                            // Example: a cell flow of 0.002 on a wall with lread
                                            // 300 and thickness 10 gives 0.002 × 30 = 0.06.
                                            partitionedshear = indeterminateshear * (element.lread / element.thickness);

                                            if (condition._partitionedshears.ContainsKey(element))
                                            {
                                                condition._partitionedshears[element] = partitionedshear;
                                            }
                                            else
                                            {
                                                condition._partitionedshears.Add(element, partitionedshear);
                                            }

                                            element.SetIndeterminateShFlow(indetermineShFlow: indeterminateshear);

                                            element.indeterminateVale = partitionedshear;

                                            condition._reportCallSections.Add(string.Concat("Wall_StiffenerNo" + element.lineNo, "~", cellStiffenerNo, "~", "Phantom", "~", element.parentlsCell.ToString(), "~", cellStiffenerNo, "~", element.lread, "~", element.thickness, "~", element.iNode.y, "~", element.iNode.x, "~", element.kNode.x, "~", element.kNode.y, "~", partitionedshear * 1000000.0, "~", element.DeterminateShFlow * 1000000));

                                            if (condition._claculatedIndeterminateShearFlow.ContainsKey(cellStiffenerNo))
                                            {
                                                condition._claculatedIndeterminateShearFlow[cellStiffenerNo] = condition._claculatedIndeterminateShearFlow[cellStiffenerNo] + partitionedshear;
                                            }
                                            else
                                            {
                                                condition._claculatedIndeterminateShearFlow.Add(cellStiffenerNo, partitionedshear);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    double indeterminateshear = condition.indeterminate[selectedCell.cellNoOfWall - 1];

                                    partitionedshear = indeterminateshear * (element.lread / element.thickness);

                                    if (condition._partitionedshears.ContainsKey(element))
                                    {
                                        condition._partitionedshears[element] = partitionedshear;
                                    }
                                    else
                                    {
                                        condition._partitionedshears.Add(element, partitionedshear);
                                    }

                                    element.SetIndeterminateShFlow(indetermineShFlow: indeterminateshear);

                                    element.indeterminateVale = partitionedshear;// treated the indeterminte shear flow as a partition of the shear folow. for total shear flow the indeterminete shear flow will be added to the total shear flow

                                    condition._reportCallSections.Add(string.Concat("Wall_StiffenerNo" + element.lineNo, "~", selectedCell.cellNoOfWall, "~", "Phantom", "~", element.parentlsCell.ToString(), "~", selectedCell.cellNoOfWall, "~", element.lread, "~", element.thickness, "~", element.iNode.y, "~", element.iNode.x, "~", element.kNode.x, "~", element.kNode.y, "~", partitionedshear * 1000000.0, "~", element.DeterminateShFlow * 1000000));

                                    if (condition._claculatedIndeterminateShearFlow.ContainsKey(selectedCell.cellNoOfWall))
                                    {
                                        condition._claculatedIndeterminateShearFlow[selectedCell.cellNoOfWall] = condition._claculatedIndeterminateShearFlow[selectedCell.cellNoOfWall] + partitionedshear;
                                    }
                                    else
                                    {
                                        condition._claculatedIndeterminateShearFlow.Add(selectedCell.cellNoOfWall, partitionedshear);
                                    }
                                }
                            }

                            // Both log lines are written for every wall, including walls already
                            // set, for which partitionedshear is still 0.
                            MainOutfile.WriteLine(string.Concat("CellNoOfWall~ lineNO ~To Cell~  From Cell~ lread", element.lread, "~Thickness~", element.thickness, "~  y1~", element.iNode.y, "~z1~", element.iNode.x, "~z2~", element.kNode.x, "~Y2~", element.kNode.y, "~Indeterminate Share flow~", partitionedshear * 1000000.0, "~", "Total mm Flow~", element.DeterminateShFlow * 1000000));

                            MainOutfile.WriteLine("Cross Checker Shear Flow:" + selectedCell.cellNoOfWall + "~" + element.lineNo + "~" + element.parentlsCell + "~" + element.lread + "~" + element.thickness + "~" + element.iNode.y + "~" + element.iNode.x + "~" + element.kNode.x + "~" + element.kNode.y);
                        });//for each
                    }
                }
            }
            catch (Exception exc)
            {
                string strArg = "->UpdateIndeterminateInModel ";
                if (exc.Data.Contains("UserMessage"))
                {
                    exc.Data["UserMessage"] = exc.Data["UserMessage"] + strArg;
                }
                else
                {
                    exc.Data.Add("UserMessage", strArg);
                }

                throw exc;
            }
        }

        #region matrix decompose lu decompose

        /// <summary>
        /// Factors the square matrix in place into L and U with partial pivoting. The result is the
        /// same array object as the argument, with rows swapped, U on and above the diagonal, and
        /// L's multipliers below it; L's diagonal of 1 is not stored. perm[i] is the original row
        /// now at position i, and toggle flips with each swap, ending +1 after an even count of
        /// swaps and -1 after an odd count. Null is returned when a pivot in the first n-1 columns
        /// is below 1E-20 in size.
        /// </summary>
        public double[][] CalcMatrixDecompose(double[][] matrix, out int[] perm, out int toggle)
        {
            try
            {
                int n = matrix.Length;
                double[][] matrixClone = matrix;
                perm = new int[n];
                for (int i = 0; i < n; i++)
                {
                    perm[i] = i;
                }
                toggle = 1;
                for (int j = 0; j < n - 1; j++) // each column
                {
                    // Picks the row with the largest magnitude in column j, from row j down, which
                    // keeps every multiplier at most 1 in size.
                    double colMax = Math.Abs(matrixClone[j][j]); // largest val in col j
                    int pRow = j;
                    for (int i = j + 1; i < n; i++)
                    {
                        if (Math.Abs(matrixClone[i][j]) > colMax)
                        {
                            colMax = Math.Abs(matrixClone[i][j]);
                            pRow = i;
                        }
                    }
                    if (pRow != j) // actually interchange this matrixes 
                    {
                        double[] rowPtr = matrixClone[pRow];
                        matrixClone[pRow] = matrixClone[j];
                        matrixClone[j] = rowPtr;
                        int tmprow = perm[pRow];  // and swp perm info
                        perm[pRow] = perm[j];
                        perm[j] = tmprow;
                        toggle = -toggle;  // row interchange count
                    }
                    if (Math.Abs(matrixClone[j][j]) < 0.00000000000000000001) // small number data Tolerance=1E-20
                       return (double[][])null;

                    // Each lower row keeps its multiplier in column j and has that multiple of
                    // pivot row j subtracted from its later columns. Example: [[1,2],[3,4]] swaps
                    // to [[3,4],[1,2]] with perm [1,0] and toggle -1. The multiplier is 1/3 and
                    // the last entry becomes 2 - 4/3 = 2/3, giving [[3,4],[1/3,2/3]].
                    for (int i = j + 1; i < n; i++)
                    {
                        matrixClone[i][j] /= matrixClone[j][j];
                        for (int k = j + 1; k < n; k++)
                        {
                            matrixClone[i][k] -= matrixClone[i][j] * matrixClone[j][k];
                        }
                    }

                } // main j column loop

                return matrixClone;
            }
            catch (System.Exception exc)
            {
                string strArg = "->CalcMatrixDecompose ";
                if (exc.Data.Contains("UserMessage"))
                {
                    exc.Data["UserMessage"] = exc.Data["UserMessage"] + strArg;
                }
                else
                {
                    exc.Data.Add("UserMessage", strArg);
                }

                throw exc;
            }
        }

        /// <summary>
        /// Solves L·U·x = b for a matrix from CalcMatrixDecompose, where b must already be in the
        /// permuted row order and hold at least n entries. Forward substitution needs no division
        /// because L's diagonal is 1; back substitution divides by U's diagonal. b is copied into x
        /// and left unchanged.
        /// </summary>
        public double[] EquationHelper(double[][] luMatrix, double[] b)
        {
            try
            {
                int n = luMatrix.Length;
                double[] x = new double[n];
                b.CopyTo(x, 0);
                for (int i = 1; i < n; i++)
                {
                    double sum = x[i];
                    for (int j = 0; j < i; j++)
                    {
                        sum -= luMatrix[i][j] * x[j];
                    }
                    x[i] = sum;
                }
                // Continuing the 2×2 example with permuted b [6,5]: forward substitution gives [6,
                // 5 - 6/3 = 3], then backward gives x1 = 3/(2/3) = 4.5 and x0 = (6 - 4×4.5)/3 =
                // -4.
                x[n - 1] /= luMatrix[n - 1][n - 1];
                for (int i = n - 2; i >= 0; --i)
                {
                    double sum = x[i];
                    for (int j = i + 1; j < n; j++)
                    {
                        sum -= luMatrix[i][j] * x[j];
                    }
                    x[i] = sum / luMatrix[i][i];
                }

                return x;
            }
            catch (System.Exception exc)
            {
                string strArg = "->EquationHelper ";
                if (exc.Data.Contains("UserMessage"))
                {
                    exc.Data["UserMessage"] = exc.Data["UserMessage"] + strArg;
                }
                else
                {
                    exc.Data.Add("UserMessage", strArg);
                }

                throw exc;
            }
        }

        #endregion matrix decompose lu decompose

        /// <summary>
        /// Solves A·x = b, returning null when the decomposition meets a near-zero pivot. A itself
        /// is reordered and overwritten by the call.
        /// </summary>
        private double[] SystemOfEquationSolve(double[][] A, double[] b)
        {

            try
            {
                int krows = A.Length;
                int[] p;
                int toggle;
                double[][] luOnlyAforLEqSolver = CalcMatrixDecompose(matrix: A, out p, toggle: out toggle);

                if (luOnlyAforLEqSolver == null) { return null; }

                // Reorders b to match the swapped rows: entry i takes b[perm[i]]. Example: perm
                // [1,0] turns b = [5,6] into [6,5], and the solve gives x = [-4, 4.5], which
                // satisfies 1·-4 + 2·4.5 = 5 and 3·-4 + 4·4.5 = 6.
                double[] prmRHS = new double[b.Length];
                for (int i = 0; i < krows; i++)
                {
                    prmRHS[i] = b[p[i]];
                }

                var result = EquationHelper(luMatrix: luOnlyAforLEqSolver, b: prmRHS);
                return result;
            }
            catch (System.Exception exc)
            {
                string strArg = "->SystemOfEquationSolve ";
                if (exc.Data.Contains("UserMessage"))
                {
                    exc.Data["UserMessage"] = exc.Data["UserMessage"] + strArg;
                }
                else
                {
                    exc.Data.Add("UserMessage", strArg);
                }

                throw exc;
            }
        }

        /// <summary>
        /// Sums DeterminateShearFlow over the stiffeners, giving 0 for an empty list.
        /// </summary>
        private double StiffenersDeterminateSF(List<StiffenerProperty> stiffenerList)
        {
            double deterShearStiff = 0.0;

            foreach (var stiffSF in stiffenerList)
            {
                deterShearStiff = deterShearStiff + stiffSF.DeterminateShearFlow;
            }

            return deterShearStiff;
        }

        /// <summary>
        /// Drops the references to the working lists; any later step that reads these fields needs
        /// them rebuilt first.
        /// </summary>
        private void ClearMemory()
        {
            m_shearElementLst = null;

            m_ShearNodeLst = null;

            m_determinatePath = null;

            m_mainFlowPathElements = null;

            m_arcNodes = null;
        }

        private void DestroyEyeshotObject()
        { }

        /// <summary>
        /// Returns the smallest angle in the list, or the only entry when there is one; an empty
        /// list throws, so -720 is never returned. Example: [-30, 45, 10] gives -30.
        /// </summary>
        private double GetNextNodePathAngleListFromtTheStarttNodeLT180(List<double> angleList)
        {
            double minAngle = -720.0;

            if (angleList.Count > 1)
            {
                var sortedAngle = angleList.OrderBy(angle => angle);

                minAngle = sortedAngle.ToList()[0];
            }
            else
            {
                minAngle = angleList[0];
            }
            return minAngle;
        }

        /// <summary>
        /// Same as the method above, except that with two or more angles only positive ones count,
        /// so [-30, 45, 10] gives 10. If none is positive, ToList()[0] throws, while a single angle
        /// is returned even if it is not positive.
        /// </summary>
        private double GetNextNodePathAngleListFromtTheStarttNodeGTE180(List<double> angleList)
        {
            double minAngle = -720.0;

            if (angleList.Count > 1)
            {
                var sortedAngle = angleList.Where(angle => angle > 0.0).OrderBy(angle => angle);

                minAngle = sortedAngle.ToList()[0];
            }
            else
            {
                minAngle = angleList[0];
            }
            return minAngle;
        }
    }
}
#pragma warning restore 1591

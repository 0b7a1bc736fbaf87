/*
 * Computes the equivalent net thickness of longitudinal corrugated bulkheads for the shear flow
 * section, and decides the circulation direction of each closed cell. CBDEquivalenceThickness
 * picks strakes either from an EPP's first strake ID during intermediate calculation or by strake
 * type. It derives the corrugation geometry through m_shearFlowFormula and writes the result back
 * onto each strake. IdentifyCellOrientation walks the shear elements bounding each space back to
 * their starting node and uses the sign of the enclosed polygon's signed area to set
 * IndeterminateDir. Both methods read the shared m_sectionModel, and the orientation step also
 * reads m_shearElements and their node coordinates.
 */
namespace Csrs.RuleEngine
{
    using System.Collections.Generic;
    using System.Linq;
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using Csrs.DataModelModule;
    using Csrs.NonRuleCalculationsModule;

    /// Class provides the methods for shear flow calculations during ship structural design
    public partial class ShearFlowProcedure
    {
        #region Public Methods
        /// <summary>
        /// Hands back, through corrugatedThickness, the attribute that holds the thickness computed
        /// for the last strake processed; when no strake qualifies, callers get an attribute whose
        /// Value this method never set.
        /// </summary>
        public void CBDEquivalenceThickness(out DataAttribute<double> corrugatedThickness, EPPModel epp = null)
        {
            corrugatedThickness = null;
            List<StrakeModel> cbdStrakes = null;
            DataAttribute<double> sectionalModulusFactor = new DataAttribute<double>();
            sectionalModulusFactor.LongDescription = "Equivalent net thickness of corrugation , tcor – n50";
            sectionalModulusFactor.Units = "mm";
            DataAttribute<double> breadthCorrugationWeb = new DataAttribute<double>();
            breadthCorrugationWeb.LongDescription = "Breadth of corrugation web, c";
            breadthCorrugationWeb.Units = "mm";
            DataAttribute<double> breadthCorrugationWebMm = new DataAttribute<double>();
            breadthCorrugationWebMm.LongDescription = "Gross corrugation web thickness, tw-gr";
            breadthCorrugationWebMm.Units = "mm";
            DataAttribute<double> flangeThickness = new DataAttribute<double>();
            flangeThickness.LongDescription = "Gross corrugation flange thickness, tf-gr";
            flangeThickness.Units = "mm";
            DataAttribute<double> corrugationLength = new DataAttribute<double>();
            corrugationLength.LongDescription = "Projected length of one corrugation, sc";
            corrugationLength.Units = "mm";
            DataAttribute<double> flangeThicknessMm = new DataAttribute<double>();
            flangeThicknessMm.LongDescription = "Breadth of corrugation flange, a";
            flangeThicknessMm.Units = "mm";
            DataAttribute<double> breadthOfPlate = new DataAttribute<double>();
            breadthOfPlate.LongDescription = "Corrosion of Plate, tc";
            breadthOfPlate.Units = "mm";
            // With intermediate calculation on and an EPP given, only strakes whose ID equals the
            // EPP's first listed strake ID are used, and an empty list yields ID 0; the
            // TagToFollow calls record the input attributes under the rule reference so the result
            // can be traced.
            if (Composite.IntermediateCalc && epp != null)
            {
                IDataQueryAPI dataQuery = CsrsFrameworkHelper.ResolveContainerObject<IDataQueryAPI>("DataQueryAPI");
                int epId = epp.StrakeIdList.FirstOrDefault();
                cbdStrakes = m_sectionModel.StrakeList.FindAll(p => p.StrakeID.Value == epId);
                sectionalModulusFactor.TagToFollow(breadthCorrugationWebMm, "P1/5.1/3.4.6", "");
                sectionalModulusFactor.TagToFollow(flangeThickness, "P1/5.1/3.4.6", "");
                sectionalModulusFactor.TagToFollow(corrugationLength, "P1/5.1/3.4.6", "");
                sectionalModulusFactor.TagToFollow(breadthCorrugationWeb, "P1/5.1/3.4.6", "");
                sectionalModulusFactor.TagToFollow(flangeThicknessMm, "P1/5.1/3.4.6", "");
                sectionalModulusFactor.TagToFollow(flangeThickness, "P1/5.1/3.4.6", "");
            }
            else
            {
                // Otherwise every longitudinal corrugated bulkhead strake in the section is
                // processed.
                cbdStrakes = m_sectionModel.StrakeList.FindAll(p => p.StrakeType.Value == StrakeTypes.LongitudinalCorrugatedBulkhead);
            }

            if (cbdStrakes != null && cbdStrakes.Count > 0)
            {
                foreach (var strake in cbdStrakes)
                {
                    // Only the first corrugated bulkhead model of each strake is read, so each
                    // strake needs at least one; any missing dimension is taken as 0.
                    double breadthOfFlange = strake.LongCorrBulkHeadModel[0].DimensionA1.Value.HasValue ? strake.LongCorrBulkHeadModel[0].DimensionA1.Value.Value : 0;
                    double flangeThicknessMMent = strake.LongCorrBulkHeadModel[0].DimensionA2.Value.HasValue ? strake.LongCorrBulkHeadModel[0].DimensionA2.Value.Value : 0;
                    double webThicknessMM = strake.LongCorrBulkHeadModel[0].DimensionC.Value.HasValue ? strake.LongCorrBulkHeadModel[0].DimensionC.Value.Value : 0;
                    double netWebThickness = strake.LongCorrBulkHeadModel[0].DimensionD.Value.HasValue ? strake.LongCorrBulkHeadModel[0].DimensionD.Value.Value : 0;
                    breadthCorrugationWebMm.Value = strake.LongCorrBulkHeadModel[0].WebThickness.Value.HasValue ? strake.LongCorrBulkHeadModel[0].WebThickness.Value.Value : 0;
                    // FlgSThickness takes priority; FlgPThickness is used only when it is missing,
                    // and 0 when both are missing.
                    flangeThickness.Value = !strake.LongCorrBulkHeadModel[0].FlgSThickness.Value.HasValue ? strake.LongCorrBulkHeadModel[0].FlgPThickness.Value.HasValue ? strake.LongCorrBulkHeadModel[0].FlgPThickness.Value.Value : 0 : strake.LongCorrBulkHeadModel[0].FlgSThickness.Value.Value;
                    corrugationLength.Value = m_shearFlowFormula.CalcSc(webThicknessMM, breadthOfFlange, flangeThicknessMMent);
                    // Mean of DimensionA1 and DimensionA2, e.g. 800 and 600 give 700.
                    flangeThicknessMm.Value = (breadthOfFlange + flangeThicknessMMent) / 2;
                    breadthCorrugationWeb.Value = m_shearFlowFormula.CalcC(webThicknessMM, netWebThickness);
                    // The same value goes onto the strake and onto the shared attribute, which
                    // later strakes overwrite, so after the loop only the last strake's value
                    // remains on it.
                    strake.EquivalentNetThickness.Value = sectionalModulusFactor.Value = m_shearFlowFormula.CalcEffectiveThicknessOfCBD(breadthCorrugationWebMm.Value, flangeThickness.Value, corrugationLength.Value, flangeThicknessMm.Value, breadthCorrugationWeb.Value, strake.CorrosionAddition.Value);
                    LogManager.Log(string.Format("Corrugated bulkhead thickness : {0}", strake.EquivalentNetThickness.Value), EnumCategory.APPLICATION_TRACE, EnumPriority.HIGH);
                }
            }
            corrugatedThickness = sectionalModulusFactor;
        }
        /// <summary>
        /// Sets IndeterminateDir for each space from the winding direction of the node loop formed
        /// by its shear elements in the y-z plane.
        /// </summary>
        private void IdentifyCellOrientation()
        {
            foreach (ShearSpaceModel item in m_sectionModel.SpaceList)
            {
                ShearNodes _othernode;
                List<ShearNodes> _listSN = new List<ShearNodes>();
                _othernode = new ShearNodes();
                double sumOfXProduct = 0;
                var lstShrEl = m_shearElements.FindAll(p => p.AssociatedSpaceId.Contains(item.Id));
                // Spaces with no active associated element are skipped and keep their previous
                // IndeterminateDir.
                ShearElement _startElement = lstShrEl.FirstOrDefault(p => p.Active);
                if (_startElement != null)
                {
                    // The walk starts from the element end that is a slit node, or from Node2 when
                    // Node1 is not one.
                    ShearNodes _startNode = _startElement.Node1.IsSlitNode ? _startElement.Node1 : _startElement.Node2;
                    _othernode = _startNode;
                    _listSN.Add(_startNode);
                    // Steps to the far end of the current element, then to another element sharing
                    // that node; the walk stops on returning to the start node or when no
                    // connecting element is found.
                    while (_startElement != null)
                    {
                        _othernode = _othernode.NodeName == _startElement.Node1.NodeName ? _startElement.Node2 : _startElement.Node1;
                        _listSN.Add(_othernode);
                        _startElement = lstShrEl.FirstOrDefault(p => p != _startElement && (p.Node1 == _othernode || p.Node2 == _othernode));
                        if (_othernode.NodeName.Value == _startNode.NodeName.Value)
                            break;
                    }
                    // Shoelace sum, which is twice the signed area; the start node appears first
                    // and last, so the wrap-around term is zero. Square (0,0),(1,0),(1,1),(0,1):
                    // terms 0, 1, 1, 0 give 2.
                    for (int i = 0; i < _listSN.Count; i++)
                    {
                        int _endIndex = (_listSN.Count - 1) == i ? 0 : i + 1;
                        sumOfXProduct += _listSN[i].y0.Value * _listSN[_endIndex].z0.Value - (_listSN[_endIndex].y0.Value * _listSN[i].z0.Value);
                    }
                    // A negative sum gives false; a positive sum, or zero for a degenerate loop,
                    // gives true.
                    if (sumOfXProduct < 0)
                        item.IndeterminateDir = false;
                    else
                        item.IndeterminateDir = true;
                }
            }
        }

        #endregion

    }
}

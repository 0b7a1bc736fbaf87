/*
 * Computes determinate shear flows along a section's shear paths and records stiffener sectional
 * properties. Branch paths that are not main flow are processed first, element by element, in path
 * order. Each element's start flow is the sum of the end flows of elements ending at its start
 * node, and its end flow comes from m_shearFlowFormula plus a stiffener term from
 * CalcDeterminateForStiffener. Main-flow paths are then reordered to follow m_mainFlowPathElements
 * and computed the same way, after the branch end flows have been set. CalcStiffenerProperties
 * adds each stiffener's area and first and second moments to shared running totals and appends one
 * result row per stiffener to the HG result model.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class ShearFlowProcedure
    {
        /// <summary>
        /// Uses the net area of the matching local scantling stiffener, or 0 when there is no
        /// scantling or no match. For example, a net area of 500 with nonzero Y and a factor of 80
        /// gives 1000, an efficiency area of 800, and with Z = 2000 a first moment of 2000 and a
        /// second moment of 4000.
        /// </summary>
        private void CalcStiffenerProperties(List<Csrs.DataModel.Entities.StiffenerProperty> stiffnrOnElement, Csrs.DataModel.Entities.ShearElement element, double shearEfficiency)
        {
            Csrs.DataModel.Entities.LSStiffener lsStfnrResl = null;
            foreach (Csrs.DataModel.Entities.StiffenerProperty stiffnrProperty in stiffnrOnElement)
            {
                Csrs.DataModel.Entities.HGSStifnrSectionalProperties stiffnrPosition = new Csrs.DataModel.Entities.HGSStifnrSectionalProperties();
                double stifnrArea = 0;
                if (m_localScantling != null)
                {
                    // Matches on StiffenerID, and FirstOrDefault takes the first entry if IDs
                    // repeat.
                    lsStfnrResl = m_localScantling.LSStiffeners.FirstOrDefault(l => l.StiffenerID.Value == stiffnrProperty.StiffenerID.Value);
                    if (lsStfnrResl != null && lsStfnrResl.StiffnrNetSectionalProperties != null)//active does not check intentinally
                    {
                        stifnrArea = lsStfnrResl.StiffnrNetSectionalProperties.m_Area;
                        // Gross area is taken as-is for a centreline element and doubled
                        // otherwise, independently of the net-area doubling below.
                        stiffnrPosition.StiffenerArea.Value = element.IsCLElement ? lsStfnrResl.StiffnrGrossSectionalProperties.m_Area : lsStfnrResl.StiffnrGrossSectionalProperties.m_Area * 2;
                    }
                }
                // A nonzero StiffenerY doubles the net area, for example 500 becomes 1000, while Y
                // = 0 leaves it single.
                stifnrArea = (stiffnrProperty.StiffenerY.Value != 0) ? 2 * stifnrArea : stifnrArea;
                // ShearEfficiencyFactor is a percentage, so 1000 × 80 / 100 gives 800.
                stiffnrPosition.SfEfficincyArea.Value = stifnrArea * stiffnrProperty.ShearEfficiencyFactor.Value / 100;
                // These totals are class fields that this method only adds to and never resets, so
                // calling it again keeps accumulating.
                m_areaOfStiffeners = m_areaOfStiffeners + stifnrArea;
                // Z is scaled by 1/1000 here and squared for the second moment, so Z = 2000 gives
                // 2, which yields 1000 × 2 = 2000 and 1000 × 4 = 4000.
                double stfSMDistance = (stifnrArea * stiffnrProperty.StiffenerZ.Value / 1000);
                double stfMIDistance = (stifnrArea * Math.Pow((stiffnrProperty.StiffenerZ.Value / 1000), 2));
                m_stiffenersMI = m_stiffenersMI + stfMIDistance;
                m_stiffenersSM = m_stiffenersSM + stfSMDistance;
                stiffnrPosition.StiffenerXDistance.Value = stiffnrProperty.StiffenerID.Value;
                stiffnrPosition.StiffenerTotalArea.Value = stifnrArea;
                stiffnrPosition.StiffenerCentroid.Value = stiffnrProperty.StiffenerZ.Value / 1000;
                stiffnrPosition.StiffenerSMDistance.Value = stfSMDistance;
                stiffnrPosition.StiffenerMIDistance.Value = stfMIDistance;

                // The collection is created lazily on the first stiffener, and later rows are
                // appended to it.
                if (m_sectionHGResultModel.ShearSectionalProperties.HgStfnrSectionalPpt == null)
                {
                    m_sectionHGResultModel.ShearSectionalProperties.HgStfnrSectionalPpt = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.HGSStifnrSectionalProperties>();
                }

                m_sectionHGResultModel.ShearSectionalProperties.HgStfnrSectionalPpt.Add(stiffnrPosition);

                Csrs.Common.Logger.logDebugData("Stiffener" + stiffnrProperty.StiffenerID.Value.ToString() + ", " + stiffnrProperty.ShearEfficiencyFactor.Value.ToString() + " ," + stiffnrProperty.StiffenerY.Value.ToString() + ", " + stiffnrProperty.StiffenerZ.Value.ToString() + ", " + stifnrArea.ToString() + ", " + stfMIDistance.ToString() + ", " + stfSMDistance.ToString(), Csrs.Common.CommonEntities.Enumeration.EnumCategory.DebugData, Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
            }
        }

        public void DeterminateShearFlow()
        {
            Csrs.Common.Logger.logDebugData("*******Determinate Shear Flow************", Csrs.Common.CommonEntities.Enumeration.EnumCategory.DebugData, Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
            // Branch paths run first so that their end flows already hold values when the
            // main-flow paths sum incoming flows below.
            var resultPath = this.m_determinatePath.FindAll((p) => { return !p.IsMainFlowPath; });
            if (resultPath != null && resultPath.Count > 0)
            {
                foreach (Csrs.DataModel.Entities.DeterminateShearFlowPath path in resultPath)
                {
                    var elements = path.ShearElements;
                    Csrs.Common.Logger.logDebugData(string.Format("DeterminateId : {0} \n", path.DeterminatePathId.Value), Csrs.Common.CommonEntities.Enumeration.EnumCategory.DebugData, Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
                    Csrs.Common.Logger.logDebugData("ElementId  StartNode  ,EndNode ,StfnrsDFS StartDFS  EndDFS  ", Csrs.Common.CommonEntities.Enumeration.EnumCategory.DebugData, Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
                    foreach (Csrs.DataModel.Entities.ShearElement element in elements)
                    {
                        // A centreline element deducts half its thickness and any other element
                        // deducts the full thickness; the result is scaled by 1/1000 before use.
                        double deductionOfSfh = element.IsCLElement ? element.Thickness.Value/2 : element.Thickness.Value;
                        double _startNodeDSF = 0.0;
                        double stiffnerDSF = CalcDeterminateForStiffener(element);
                        _startNodeDSF = 0.0;
                        // Incoming flow is gathered from every element in m_shearElements whose
                        // EndNode equals this StartNode, not only from this path. Elements not yet
                        // computed in this pass contribute whatever EndNodeDSF they currently
                        // hold, for example incoming 30 and 20 give a start flow of 50.
                        List<Csrs.DataModel.Entities.ShearElement> tempEle = this.m_shearElements.FindAll(e => e.EndNode == element.StartNode);
                        // Elements flagged SharedElementForMainFlow start from zero in the branch
                        // pass instead of summing incoming flows.
                        if (tempEle != null && !element.SharedElementForMainFlow)
                        {
                            tempEle.ForEach(e => { _startNodeDSF = _startNodeDSF + e.EndNodeDSF.Value; });
                        }
                        element.StartNodeDSF.Value = _startNodeDSF;
                        // Length and both node heights are divided by 1000, while neutral axis
                        // height and section MI are passed as stored.
                        element.EndNodeDSF.Value = m_shearFlowFormula.CalcDeterminateShearFlow((element.StartNodeDSF.Value), (deductionOfSfh / 1000), (element.Length.Value / 1000), (element.EndNode.NodeZ.Value / 1000), (element.StartNode.NodeZ.Value / 1000), (m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value), (m_sectionModel.LongShearFlowModel.SectionMI.Value), (stiffnerDSF));
                        Csrs.Common.Logger.logDebugData(element.ElementId.Value.ToString() + "," + element.StartNode.NodeY.Value.ToString() + "," + element.StartNode.NodeZ.Value.ToString() + " ," + element.EndNode.NodeY.Value.ToString() + " ," + element.EndNode.NodeZ.Value.ToString() + " ," + (stiffnerDSF / 1000) + "," + (element.StartNodeDSF.Value / 1000).ToString() + ", " + (element.EndNodeDSF.Value / 1000).ToString(), Csrs.Common.CommonEntities.Enumeration.EnumCategory.DebugData, Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
                    }
                }
            }
            var closedDeterminatePath = this.m_determinatePath.FindAll((p) => { return p.IsMainFlowPath; });

            // Main-flow paths are reordered before computing, so each path's elements see the end
            // flows of the paths placed ahead of it.
            closedDeterminatePath = ArrangeMainFlowDeterminatePath(closedDeterminatePath);
            CalcMainFlowDeterminate(closedDeterminatePath);
        }

        /// <summary>
        /// Orders paths by the first element of m_mainFlowPathElements each one contains and adds
        /// each path only once. A path containing none of those elements is left out of the result
        /// and is therefore never computed.
        /// </summary>
        private List<Csrs.DataModel.Entities.DeterminateShearFlowPath> ArrangeMainFlowDeterminatePath(List<Csrs.DataModel.Entities.DeterminateShearFlowPath> determinateList)
        {
            Csrs.DataModel.Entities.DeterminateShearFlowPath path = null;
            List<Csrs.DataModel.Entities.DeterminateShearFlowPath> arrangedPaths = new List<Csrs.DataModel.Entities.DeterminateShearFlowPath>();
            foreach (Csrs.DataModel.Entities.ShearElement item in m_mainFlowPathElements)
            {
                path = determinateList.Find(p => p.ShearElements.Contains(item));
                if (path != null && !arrangedPaths.Contains(path))
                {
                    // AttachedElements gets the main-flow elements of this path that are not
                    // flagged as shared. If there are none, any earlier value is kept.
                    List<Csrs.DataModel.Entities.ShearElement> pathElementsNotStem = this.m_mainFlowPathElements.FindAll(i => !i.SharedElementForMainFlow && path.ShearElements.Contains(i));
                    if (pathElementsNotStem.Count > 0)
                    {
                        path.AttachedElements = pathElementsNotStem;
                    }
                    arrangedPaths.Add(path);
                }
            }
            return arrangedPaths;
        }

        /// <summary>
        /// Follows the same per-element steps as the branch loop, except that every element sums
        /// its incoming end flows, including shared ones.
        /// </summary>
        private void CalcMainFlowDeterminate(List<Csrs.DataModel.Entities.DeterminateShearFlowPath> mainFlowDtrminatePathLst)
        {
            foreach (var path in mainFlowDtrminatePathLst)
            {
                Csrs.Common.Logger.logDebugData(string.Format("Determinate Id : {0}", path.DeterminatePathId.Value), Csrs.Common.CommonEntities.Enumeration.EnumCategory.DebugData, Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);

                foreach (var element in path.ShearElements)
                {
                    double deductionOfSfh = element.IsCLElement ? element.Thickness.Value / 2 : element.Thickness.Value;
                    double SSD = 0.0;
                    SSD = 0.0;
                    double stifnrDSF = CalcDeterminateForStiffener(element);
                    // For a main-flow element this sum includes the branch end flows computed
                    // earlier in DeterminateShearFlow.
                    List<Csrs.DataModel.Entities.ShearElement> tempEle = this.m_shearElements.FindAll(e => e.EndNode == element.StartNode);
                    if (tempEle != null)
                    {
                        tempEle.ForEach(e => { SSD = SSD + e.EndNodeDSF.Value; });
                    }
                    element.StartNodeDSF.Value = SSD;
                    element.EndNodeDSF.Value = m_shearFlowFormula.CalcDeterminateShearFlow(SSD, (deductionOfSfh / 1000), (element.Length.Value / 1000), (element.EndNode.NodeZ.Value / 1000), (element.StartNode.NodeZ.Value / 1000), (m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value), (m_sectionModel.LongShearFlowModel.SectionMI.Value), stifnrDSF);
                    Csrs.Common.Logger.logDebugData(element.ElementId.Value.ToString() + "," + element.StartNode.NodeY.Value.ToString() + " ," + element.StartNode.NodeZ.Value.ToString() + " ," + element.EndNode.NodeY.Value.ToString() + "," + element.EndNode.NodeZ.Value.ToString() + "," + (element.StartNodeDSF.Value / 1000).ToString() + ", " + (element.EndNodeDSF.Value / 1000).ToString(), Csrs.Common.CommonEntities.Enumeration.EnumCategory.DebugData, Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
                }
            }
        }
    }
}

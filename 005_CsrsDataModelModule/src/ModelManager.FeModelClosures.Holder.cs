/*
 * Holds the predicates and status updates that ModelManager's helper classes pass as delegates to
 * queries over the group tree, the FE models and each model's data. Each class keeps the values it
 * compares against in its own fields (model id lists, a load case id, a compartment, a folder or
 * group name), so those fields must be set before the method runs. Most removal filters test
 * whether a value read from the item through a ServiceLocator delegate is in modelIds, so one
 * filter instance can sweep a whole list in a single pass. The two folder-state classes find one
 * tree node and mark it Defined or NotDefined from the data that backs it.
 */
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Events;
using System;
using Csrs.Common.Validation;
using Microsoft.Practices.Unity;
using System.Linq;
using Csrs.Common;
using System.Collections.Generic;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.SolutionModel;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using System.Collections.Concurrent;
using Csrs.Common.CommonEntities;

namespace Csrs.DataModelModule
{
    public partial class ModelManager
    {
        partial class CompartmentHolder
        {
            /// <summary>
            /// True when the value read from the node equals the value derived in two steps from
            /// the held Compartment; Equals is called on the node's value, so that value must not
            /// be null.
            /// </summary>
            internal bool IsCompartmentNode(GroupNodeModel node)
            {
                return ServiceLocator.SingletonHolder113.Invoke(node).Equals(ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.SingletonHolder0392.Invoke(Compartment)));
            }
        }
        partial class FolderNameCandidate
        {
            /// <summary>
            /// checkName is the receiver of Equals, so it must be set before the predicate runs; a
            /// null checkName throws instead of returning false.
            /// </summary>
            internal bool MatchesCheckName(GroupNodeModel x)
            {
                return checkName.Equals(ServiceLocator.HollowDynamo.Invoke(x));
            }
        }
        partial class FolderDeleteContext
        {
            /// <summary>
            /// Both the name match and the FolderModel type test must hold, so a partition or other
            /// node that shares the folder's name is not taken for the folder.
            /// </summary>
            internal bool IsFolderNode(GroupNodeModel x)
            {
                return ServiceLocator.HollowDynamo.Invoke(x) == ServiceLocator.HollowDynamo.Invoke(folder) && x is FolderModel;
            }
        }
        partial class FolderNameContext
        {
            /// <summary>
            /// Compares with == against folderName, the name held in the context.
            /// </summary>
            internal bool MatchesFolderName(GroupNodeModel x)
            {
                return ServiceLocator.HollowDynamo.Invoke(x) == folderName;
            }
        }
        partial class GroupNameContext
        {
            /// <summary>
            /// Lower-cases both sides before comparing, so "Tank" and "TANK" match; a node whose
            /// value is null would throw in ToLower.
            /// </summary>
            internal bool MatchesGroupNameIgnoreCase(GroupNodeModel c)
            {
                return ServiceLocator.HollowDynamo.Invoke(c).ToLower().Equals(groupName.ToLower());
            }
        }
        partial class ModelErrorClearContext
        {
            /// <summary>
            /// Drops a validation error when the model id read from it is one of the ids being
            /// deleted.
            /// </summary>
            internal bool IsDeletedValidationError(CsrsValidationError x)
            {
                return listOfModelIdsToDelete.Contains(ServiceLocator.InstanceHolder143.Invoke(x));
            }
        }
        partial class DeleteModelContext
        {
            /// <summary>
            /// The HasValue test comes first, so a model without a value on the left side is never
            /// counted as a match, even if the right side also has no value.
            /// </summary>
            internal bool IsDeleteModel(FEDataModel p)
            {
                return ServiceLocator.Sentinel1322.Invoke(ServiceLocator.InstanceHolder0265.Invoke(p)).HasValue
                    && ServiceLocator.Sentinel1322.Invoke(ServiceLocator.InstanceHolder0265.Invoke(p)) == ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.Sentinel144.Invoke(deleteModel));
            }
            /// <summary>
            /// Import records are matched on a model id read from the record through the locator
            /// and tested against the ids being deleted.
            /// </summary>
            internal bool IsDeletedImportInfo(FEModel_ImportInfoModel x)
            {
                return listOfModelIdsToDelete.Contains(ServiceLocator.SingletonHolder070.Invoke(x));
            }
        }
        partial class BoundaryConditionsDeleteContext
        {
            /// <summary>
            /// Same membership test as the other removal filters, with the id read from the
            /// boundary conditions entry.
            /// </summary>
            internal bool IsDeletedBoundaryConditions(BoundaryConditionsDataModel x)
            {
                return modelIds.Contains(ServiceLocator.AmberGantry.Invoke(x));
            }
        }
        partial class FramePropertiesDeleteContext
        {
            /// <summary>
            /// A frame property goes when its model id is in modelIds; ActiveFrameFilter reads that
            /// id through the same delegate.
            /// </summary>
            internal bool IsDeletedFrameProperty(FramePropertyDataModel x)
            {
                return modelIds.Contains(ServiceLocator.SingletonHolder084.Invoke(x));
            }
        }
        partial class ActiveHullGirderTargetsFilter
        {
            /// <summary>
            /// The model id is read from the target in two steps before the membership test against
            /// modelIds.
            /// </summary>
            internal bool IsDeletedHullGirderTarget(ActiveHullGirderTargets x)
            {
                return modelIds.Contains(ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.ReefMarker.Invoke(x)));
            }
        }
        partial class HullGirderLoadItemFilter
        {
            internal bool IsDeletedHullGirderLoad(HullGirderLoadItem x)
            {
                return modelIds.Contains(ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder0274.Invoke(x)));
            }
        }
        partial class SolutionDataFilter
        {
            /// <summary>
            /// Solution data is matched directly on the id returned for it, with no second lookup
            /// step.
            /// </summary>
            internal bool IsDeletedSolutionData(SolutionDataModel x)
            {
                return modelIds.Contains(ServiceLocator.Sentinel0262.Invoke(x));
            }
        }
        partial class PanelDefinitionFilter
        {
            internal bool IsDeletedPanelDefinition(PanelDefinitionItem x)
            {
                return modelIds.Contains(ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder0902.Invoke(x)));
            }
        }
        partial class ColumnBucklingClearFilter
        {
            internal bool IsDeletedColumnBuckling(ColumnBucklingData x)
            {
                return modelIds.Contains(ServiceLocator.DuneHolder.Invoke(x));
            }
        }
        partial class ColumnBucklingFolderState
        {
            /// <summary>
            /// Sets finder.column before the First search, because IsColumnNode reads that field;
            /// First throws when no child of colBkFolder matches, and the as cast yields null for a
            /// node of another type.
            /// </summary>
            internal void UpdateColumnStatus(ColumnDefinition column)
            {
                ColumnNodeFinder finder = ServiceLocator.Sentinel0452.Call();
                finder.column = column;
                ServiceLocator.InstanceHolder0173.Invoke(finder.column);
                ColumnBucklingNodeModel node = ServiceLocator.Sentinel0092.Invoke(colBkFolder).First(finder.IsColumnNode) as ColumnBucklingNodeModel;
                // Defined when the sequence derived from the column has at least one item,
                // otherwise NotDefined.
                ServiceLocator.GiltFerry.Invoke(node, ServiceLocator.Sentinel069.Invoke(finder.column).Any() ? GroupTreeNodeStatus.Defined : GroupTreeNodeStatus.NotDefined);
            }
        }
        partial class ColumnNodeFinder
        {
            /// <summary>
            /// Matches a tree node to the column by comparing the value read from each through its
            /// own delegate.
            /// </summary>
            internal bool IsColumnNode(GroupNodeModel node)
            {
                return ServiceLocator.InstanceHolder1412.Invoke(node).Equals(ServiceLocator.Sentinel093.Invoke(column));
            }
        }
        partial class ColumnBucklingDataFilter
        {
            internal bool IsDeletedColumnBucklingData(ColumnBucklingData x)
            {
                return modelIds.Contains(ServiceLocator.DuneHolder.Invoke(x));
            }
        }
        partial class FineMeshClearFilter
        {
            internal bool IsDeletedScreening(StrengthFineMeshScreening x)
            {
                return modelIds.Contains(ServiceLocator.SingletonHolder0062.Invoke(x));
            }
        }
        partial class FineMeshFolderState
        {
            /// <summary>
            /// Like UpdateColumnStatus: finder.str is set before the First search that reads it,
            /// and First throws when the fine-mesh folder has no matching node.
            /// </summary>
            internal void UpdateSubStructureStatus(StrengthFMSubStructure str)
            {
                SubStructureNodeFinder finder = ServiceLocator.Sentinel079.Call();
                finder.str = str;
                ServiceLocator.Sentinel0242.Invoke(finder.str);
                GroupNodeModel node = ServiceLocator.OpalMarker.Call(fineMeshFolder).First(finder.IsSubStructureNode);
                bool hasData;
                // Which data counts depends on the screening structure type: PrimaryFrame needs
                // both values present, PrimaryIntermediateEnd only the first, and any other type
                // needs at least one item.
                switch (ServiceLocator.InstanceHolder022.Invoke(finder.str))
                {
                    case Enumeration.ScreeningStructureType.PrimaryFrame:
                        // Example: a PrimaryFrame with only the first value set leaves hasData
                        // false, so its node is marked NotDefined.
                        hasData = ServiceLocator.OpalHolder.Invoke(ServiceLocator.Sentinel0882.Invoke(finder.str)).HasValue && ServiceLocator.OpalHolder.Invoke(ServiceLocator.YarnHolder.Invoke(finder.str)).HasValue;
                        break;
                    case Enumeration.ScreeningStructureType.PrimaryIntermediateEnd:
                        hasData = ServiceLocator.OpalHolder.Invoke(ServiceLocator.Sentinel0882.Invoke(finder.str)).HasValue;
                        break;
                    default:
                        hasData = ServiceLocator.SingletonHolder1322.Invoke(finder.str).Any();
                        break;
                }
                ServiceLocator.GiltFerry.Invoke(node, hasData ? GroupTreeNodeStatus.Defined : GroupTreeNodeStatus.NotDefined);
            }
        }
        partial class SubStructureNodeFinder
        {
            internal bool IsSubStructureNode(GroupNodeModel n)
            {
                return ServiceLocator.InstanceHolder1412.Invoke(n).Equals(ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder0855.Invoke(str)));
            }
        }
        partial class FineMeshDeleteFilter
        {
            internal bool IsDeletedScreeningItem(StrengthFineMeshScreening x)
            {
                return modelIds.Contains(ServiceLocator.SingletonHolder0062.Invoke(x));
            }
        }
        partial class ElementAttributesDeleteFilter
        {
            internal bool IsDeletedElementAttributes(ElementAttributesDataModel x)
            {
                return modelIds.Contains(ServiceLocator.InstanceHolder0133.Invoke(x));
            }
        }
        partial class PanelBucklingDeleteFilter
        {
            internal bool IsDeletedPanelBuckling(PanelBucklingDataItem x)
            {
                return modelIds.Contains(ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder045.Invoke(x)));
            }
        }
        partial class OpeningDefinitionFilter
        {
            internal bool IsDeletedOpening(OpeningDefinitionDataItem x)
            {
                return modelIds.Contains(ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.SingletonHolder037.Invoke(x)));
            }
        }
        partial class YieldingDeleteFilter
        {
            internal bool IsDeletedYieldingEvaluation(YieldingEvaluation x)
            {
                return modelIds.Contains(ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.SingletonHolder1242.Invoke(x)));
            }
        }
        partial class ActivatedModelCheck
        {
            /// <summary>
            /// Compares the two-step id of each model with that of activatedmodel, so any other
            /// model instance carrying the same id also counts as active.
            /// </summary>
            internal bool IsActiveModel(FEDataModel x)
            {
                return ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.Sentinel144.Invoke(x)) == ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.Sentinel144.Invoke(activatedmodel));
            }
        }
        partial class BoundaryConditionsQuery
        {
            /// <summary>
            /// Keeps enforced boundary conditions whose value equals the two-step id of the held
            /// model.
            /// </summary>
            internal bool IsEnforcedBoundaryOfModel(EnforcedBoundaryConditionsDataModel x)
            {
                return ServiceLocator.JadeMarker.Invoke(x) == ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.Sentinel144.Invoke(model));
            }
            internal bool IsEnforcedBoundaryOfModelRecheck(EnforcedBoundaryConditionsDataModel x)
            {
                return ServiceLocator.JadeMarker.Invoke(x) == ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.Sentinel144.Invoke(model));
            }
        }
        partial class ActiveFrameFilter
        {
            internal bool IsActiveModelFrame(FramePropertyDataModel x)
            {
                return ServiceLocator.SingletonHolder084.Invoke(x) == ActiveModelID;
            }
        }
        partial class LoadCaseFilter2
        {
            /// <summary>
            /// Picks the load case whose two-step id equals LoadCaseId.
            /// </summary>
            internal bool IsLoadCaseIdMatch(LoadCase x)
            {
                return ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder0215.Invoke(x)) == LoadCaseId;
            }
            /// <summary>
            /// A pattern belongs to CurrentLoadCase when the value read from the pattern equals the
            /// one read from that case; CurrentLoadCase must be set first.
            /// </summary>
            internal bool IsPatternOfLoadCase(LoadPattern x)
            {
                return ServiceLocator.JetsamHolder.Invoke(ServiceLocator.InstanceHolder0293.Invoke(x)) == ServiceLocator.JetsamHolder.Invoke(ServiceLocator.InstanceHolder118.Invoke(CurrentLoadCase));
            }
            /// <summary>
            /// Runs the same comparison as IsPatternOfLoadCase.
            /// </summary>
            internal bool IsSamePatternAsLoadCase(LoadPattern x)
            {
                return ServiceLocator.JetsamHolder.Invoke(ServiceLocator.InstanceHolder0293.Invoke(x)) == ServiceLocator.JetsamHolder.Invoke(ServiceLocator.InstanceHolder118.Invoke(CurrentLoadCase));
            }
        }
        partial class LoadCasePatternFilter
        {
            internal bool IsCaseIdMatch(LoadCase x)
            {
                return ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder0215.Invoke(x)) == LoadCaseId;
            }
            internal bool IsCaseIdMatchAlt(LoadCase x)
            {
                return ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder0215.Invoke(x)) == LoadCaseId;
            }
            internal bool IsPatternOfCase(LoadPattern x)
            {
                return ServiceLocator.JetsamHolder.Invoke(ServiceLocator.InstanceHolder0293.Invoke(x)) == ServiceLocator.JetsamHolder.Invoke(ServiceLocator.InstanceHolder118.Invoke(CurrentLoadCase));
            }
            internal bool IsPatternOfCaseAlt(LoadPattern x)
            {
                return ServiceLocator.JetsamHolder.Invoke(ServiceLocator.InstanceHolder0293.Invoke(x)) == ServiceLocator.JetsamHolder.Invoke(ServiceLocator.InstanceHolder118.Invoke(CurrentLoadCase));
            }
        }
        partial class LoadCaseFilter3
        {
            /// <summary>
            /// Same id test as IsLoadCaseIdMatch, against the field loadCaseID.
            /// </summary>
            internal bool IsLoadCaseIdMatchAlt(LoadCase p)
            {
                return ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder0215.Invoke(p)) == loadCaseID;
            }
        }
        partial class CompartmentContext2
        {
            /// <summary>
            /// A compartment record matches when both of its compartment values equal those of
            /// _comp and its content type is Undefined or Ballast; a Cargo record for the same pair
            /// does not match.
            /// </summary>
            internal bool IsSameCompartmentPair(CompartmentInformation p)
            {
                return ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder1044.Invoke(p)) == ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder1044.Invoke(_comp))
                    && ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder1463.Invoke(p)) == ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder1463.Invoke(_comp))
                    && (ServiceLocator.FrostFerry.Invoke(ServiceLocator.InstanceHolder1004.Invoke(p)) == Enumeration.ContentType.Undefined
                        || ServiceLocator.FrostFerry.Invoke(ServiceLocator.InstanceHolder1004.Invoke(p)) == Enumeration.ContentType.Ballast);
            }
            /// <summary>
            /// The non-empty test keeps two unnamed compartments from matching each other and keeps
            /// Equals from being called on null.
            /// </summary>
            internal bool HasSameCompartmentName(CompartmentInformation p)
            {
                return !string.IsNullOrEmpty(ServiceLocator.JetsamHolder.Invoke(ServiceLocator.InstanceHolder0773.Invoke(p)))
                    && ServiceLocator.JetsamHolder.Invoke(ServiceLocator.InstanceHolder0773.Invoke(p)).Equals(ServiceLocator.JetsamHolder.Invoke(ServiceLocator.InstanceHolder0773.Invoke(OtherCompartment)));
            }
        }
        partial class CompartmentPairFilter
        {
            /// <summary>
            /// Same pair test as IsSameCompartmentPair, but it accepts Undefined or Cargo content
            /// instead of Ballast.
            /// </summary>
            internal bool IsCompartmentPairContent(CompartmentInformation p)
            {
                return ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder1044.Invoke(p)) == ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder1044.Invoke(_comp))
                    && ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder1463.Invoke(p)) == ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder1463.Invoke(_comp))
                    && (ServiceLocator.FrostFerry.Invoke(ServiceLocator.InstanceHolder1004.Invoke(p)) == Enumeration.ContentType.Undefined
                        || ServiceLocator.FrostFerry.Invoke(ServiceLocator.InstanceHolder1004.Invoke(p)) == Enumeration.ContentType.Cargo);
            }
        }
        partial class BulkheadCompartmentFilter
        {
            /// <summary>
            /// Frames are matched against the first compartment value of comp; the
            /// SecondCompartment variants compare with its second value instead.
            /// </summary>
            internal bool IsFrameAtCompartment(FrameLocation x)
            {
                return ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder0732.Invoke(x)) == ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder1044.Invoke(comp));
            }
            internal bool IsFrameAtCompartmentAlt(FrameLocation x)
            {
                return ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder0732.Invoke(x)) == ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder1044.Invoke(comp));
            }
            internal bool IsFrameAtSecondCompartment(FrameLocation x)
            {
                return ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder0732.Invoke(x)) == ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder1463.Invoke(comp));
            }
            internal bool IsFrameAtSecondCompartmentAlt(FrameLocation x)
            {
                return ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder0732.Invoke(x)) == ServiceLocator.SingletonHolder0712.Invoke(ServiceLocator.InstanceHolder1463.Invoke(comp));
            }
        }
    }
}

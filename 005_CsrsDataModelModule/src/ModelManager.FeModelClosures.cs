/*
 * Declares small nested holder types inside ModelManager whose public fields carry state: model-id
 * lists, a model, a folder, names, load-case data, compartment references and delegates. None of
 * them has a constructor, so each list, model and delegate field starts as null and each int field
 * starts as zero until a caller assigns it. BhdFrameQuery is the only type with behaviour, an
 * inclusive frame-number range test.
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
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        internal sealed partial class CompartmentHolder
        {
        }

        internal sealed partial class FolderNameCandidate
        {
            public string checkName;
        }

        internal sealed partial class FolderDeleteContext
        {
            public FolderModel folder;
        }

        internal sealed partial class FolderNameContext
        {
            public string folderName;
        }

        internal sealed partial class GroupNameContext
        {
            public string groupName;
        }

        internal sealed partial class ModelErrorClearContext
        {
            /// <summary>
            /// Stays null until assigned, so anything that enumerates this list without setting it
            /// first throws.
            /// </summary>
            public List<int> listOfModelIdsToDelete;
        }

        internal sealed partial class DeleteModelContext
        {
            public FEDataModel deleteModel;
            /// <summary>
            /// Carries both the model and an id list, each assigned on its own; nothing here ties
            /// the list to the model.
            /// </summary>
            public List<int> listOfModelIdsToDelete;
        }

        internal sealed partial class BoundaryConditionsDeleteContext
        {
            public List<int> modelIds;
        }

        internal sealed partial class FramePropertiesDeleteContext
        {
            public List<int> modelIds;
        }

        internal sealed partial class ActiveHullGirderTargetsFilter
        {
            public List<int> modelIds;
        }

        internal sealed partial class HullGirderLoadItemFilter
        {
            public List<int> modelIds;
        }

        internal sealed partial class SolutionDataFilter
        {
            public List<int> modelIds;
        }

        internal sealed partial class PanelDefinitionFilter
        {
            public List<int> modelIds;
        }

        internal sealed partial class ColumnBucklingClearFilter
        {
            public List<int> modelIds;
        }

        internal sealed partial class ColumnBucklingFolderState
        {
            public GroupNodeModel colBkFolder;
            /// <summary>
            /// The delegate is null until assigned, and invoking it while null throws
            /// NullReferenceException.
            /// </summary>
            public Action<ColumnDefinition> ColumnAction;
        }

        internal sealed partial class ColumnNodeFinder
        {
            public ColumnDefinition column;
        }

        internal sealed partial class ColumnBucklingDataFilter
        {
            public List<int> modelIds;
        }

        internal sealed partial class FineMeshClearFilter
        {
            public List<int> modelIds;
        }

        internal sealed partial class FineMeshFolderState
        {
            public GroupNodeModel fineMeshFolder;
            /// <summary>
            /// As with ColumnAction, this must be set before it is invoked.
            /// </summary>
            public Action<StrengthFMSubStructure> StrengthAction;
        }

        internal sealed partial class SubStructureNodeFinder
        {
            public StrengthFMSubStructure str;
        }

        internal sealed partial class FineMeshDeleteFilter
        {
            public List<int> modelIds;
        }

        internal sealed partial class ElementAttributesDeleteFilter
        {
            public List<int> modelIds;
        }

        internal sealed partial class PanelBucklingDeleteFilter
        {
            public List<int> modelIds;
        }

        internal sealed partial class OpeningDefinitionFilter
        {
            public List<int> modelIds;
        }

        internal sealed partial class YieldingDeleteFilter
        {
            public List<int> modelIds;
        }

        internal sealed partial class ActivatedModelCheck
        {
            /// <summary>
            /// A null value here is indistinguishable from an unset field.
            /// </summary>
            public FEDataModel activatedmodel;
        }

        internal sealed partial class BoundaryConditionsQuery
        {
            public FEDataModel model;
        }

        internal sealed partial class ActiveFrameFilter
        {
            /// <summary>
            /// Defaults to 0 when not set, so an unset filter compares against model id 0.
            /// </summary>
            public int ActiveModelID;
        }

        /// <summary>
        /// Unlike the other holders, it is sealed and not partial, and it holds logic and not only
        /// captured data.
        /// </summary>
        internal sealed class BhdFrameQuery
        {
            /// <summary>
            /// Both bounds are inclusive and default to 0, so an unset query accepts only frame 0.
            /// </summary>
            public int MinFrameNumber;
            public int MaxFrameNumber;

            /// <summary>
            /// With MinFrameNumber 10 and MaxFrameNumber 20, frames 10, 15 and 20 return true and 9
            /// and 21 return false; if Min is greater than Max, every frame returns false.
            /// </summary>
            internal bool IsWithinFrameRange(int frm)
            {
                return frm >= MinFrameNumber && frm <= MaxFrameNumber;
            }
        }

        internal sealed partial class LoadCaseFilter2
        {
            /// <summary>
            /// LoadCaseId and CurrentLoadCase are set separately, and nothing here keeps the id
            /// equal to the load case's own id.
            /// </summary>
            public int LoadCaseId;
            public LoadCase CurrentLoadCase;
        }

        internal sealed partial class LoadCasePatternFilter
        {
            /// <summary>
            /// Has the same two fields as LoadCaseFilter2, with the same lack of any link between
            /// them.
            /// </summary>
            public int LoadCaseId;
            public LoadCase CurrentLoadCase;
        }

        internal sealed partial class LoadCaseFilter3
        {
            /// <summary>
            /// Only the id is held here, with no load case reference, and it defaults to 0.
            /// </summary>
            public int loadCaseID;
        }

        internal sealed partial class CompartmentContext2
        {
            /// <summary>
            /// Nothing here prevents _comp and OtherCompartment from referring to the same
            /// instance.
            /// </summary>
            public CompartmentInformation _comp;
            public CompartmentInformation OtherCompartment;
        }

        internal sealed partial class CompartmentPairFilter
        {
            public CompartmentInformation _comp;
        }

        internal sealed partial class BulkheadCompartmentFilter
        {
            /// <summary>
            /// Holds a single compartment reference, null until assigned.
            /// </summary>
            public CompartmentInformation comp;
        }
    }
}

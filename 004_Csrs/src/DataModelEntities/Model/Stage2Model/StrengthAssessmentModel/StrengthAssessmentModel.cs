using Csrs.Common.Base;
using System;
using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;


namespace Csrs.DataModelEntities.Model.Stage2Model.StrengthAssessmentModel
{
    /// <summary>
    /// This type adds nothing to BaseItem. It supplies a public parameterless constructor and is
    /// marked for binary serialization.
    /// </summary>
    [Serializable]
    public class StrengthAssessmentModel : BaseItem
    {
       
        public StrengthAssessmentModel()
        {
        }

        /// <summary>
        /// The StrengthAssessmentModel of the open project's Root.
        /// </summary>
        public static StrengthAssessmentModel Instance => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").StrengthAssessmentModel;

        /// <summary>
        /// The panel buckling item whose evaluation range (start and end frame) the range dialog edits.
        /// </summary>
        public PanelBucklingDataItem PanelBucklingItem { get; set; } = new PanelBucklingDataItem();

        /// <summary>
        /// The frame numbers of the project's frame table, offered as evaluation range ends
        /// (read from the frame table, so not stored with the model).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<int> FramesDataCollection => FrameTableModel.Instance.FLCollection.Select(f => f.FrameNumber.Value).ToList();

        /// <summary>The opening definitions, one per FE model (by ModelId); made by the opening definition screen.</summary>
        public System.Collections.ObjectModel.ObservableCollection<OpeningDefinitionDataItem> OpeningDefinition { get; set; }



    }
}

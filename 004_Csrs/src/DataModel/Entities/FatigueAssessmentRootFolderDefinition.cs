/*
 * Defines the root folder node of the fatigue assessment tree. It copies itself through the
 * FolderModel copy constructor, has an IsAddNewOpen flag that raises a change notification, and
 * has a FaReady flag that is kept out of JSON.
 */
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;
using Csrs.DataModel.Entities;

namespace Csrs.DataModel.Entities
{
    public class FatigueAssessmentRootFolderDefinition : FolderModel
    {
        bool isAddNewOpen;

        public FatigueAssessmentRootFolderDefinition()
        {
        }
        protected FatigueAssessmentRootFolderDefinition(FatigueAssessmentRootFolderDefinition folder)
            : base(folder)
        {
        }
        /// <summary>
        /// Clone returns the same subtype. Neither IsAddNewOpen nor FaReady is copied, so both
        /// start false in the copy.
        /// </summary>
        public override GroupNodeModel Clone()
        {
            return new FatigueAssessmentRootFolderDefinition(this);
        }
        /// <summary>
        /// used for Imp folder
        /// </summary>
        public bool IsAddNewOpen
        {
            get { return isAddNewOpen; }
            set { isAddNewOpen = value; OnPropertyChanged(this, "IsAddNewOpen"); }
        }

        /// <summary>Whether the fatigue assessment tree is set up.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool FaReady { get; set; }
    }
}

/*
 * Holds the open project's sections and finds them by id for other models. Instance resolves the
 * Root container again on every access. Validation links its FrameNo and Offset keys to fields of
 * the principal particulars and frame table models. Before IsValid runs the base checks, it
 * gathers the sections' last-modified dates into a single date of its own.
 */
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using System;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class LongModelinglModel : BaseItem
    {
        /// <summary>
        /// The LongModelinglModel of the open project's Root.
        /// </summary>
        public static LongModelinglModel Instance => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").LongModelinglModel;

        /// <summary>
        /// The section of the given id, or null.
        /// </summary>
        public SectionModel GetSection(int sectionId) => SectionList?.FirstOrDefault(s => s.SectionID.Value == sectionId);

        public LongModelinglModel()
        {
            m_sectionList = new ObservableCollectionExtention<SectionModel>();
        }

        ObservableCollectionExtention<SectionModel> m_sectionList = null;
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<SectionModel> List => SectionList;
        public ObservableCollectionExtention<SectionModel> SectionList
        {
            get
            {
                return m_sectionList;
            }
            set
            {
                m_sectionList = value;
                NotifyPropertyChanged("SectionList");
            }
        }

        /// <summary>
        /// Add an dependent validation
        /// </summary>
        protected override void AddDependentValidations()
        {

            // register dependent attributes, make sure the attributes extends from BaseItem for proper dependent validation 
            AddDependentValidation(this.GetType().Name + "-" + "FrameNo",
                 typeof(PrincipleParticularsModel).Name + "-" + "RuleLength");

            // Keys take the form "<runtime type name>-<field>". FrameNo therefore depends on both
            // RuleLength and StartFrame, and Offset depends on Spacing.
            AddDependentValidation(this.GetType().Name + "-" + "FrameNo",
                    typeof(FrameTableModel).Name + "-" + "StartFrame");

            AddDependentValidation(this.GetType().Name + "-" + "Offset",
                typeof(FrameTableModel).Name + "-" + "Spacing");
        }

        public override BaseItem GetDependentModel()
        {
            // The Root's PrincipleParticularsModel is returned as the model these dependency keys
            // refer to.
            Root rootModel = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            BaseItem tempItem = null;
            tempItem = rootModel.PrincipleParticularsModel;            
            return tempItem;
        }

        public override bool IsValid()
        {
            // When sections carry different dates, the latest one becomes this model's date; a
            // null or empty list gives DateTime.MinValue. The date is set before base.IsValid
            // runs.
            LastModifiedDate = (SectionList!=null && SectionList.Count>0) ? SectionList.Max((S) => { return S.LastModifiedDate; }) : DateTime.MinValue;
            return base.IsValid();
        }

        /// <summary>The section being edited.</summary>
        public SectionModel ActiveSectionModel { get; set; }
    }
}

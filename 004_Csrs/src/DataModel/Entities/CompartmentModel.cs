/*
 * Holds one compartment of a section: its id, 2D Yg and Zg values, 2D area, a reference tank, a
 * selection flag and one CompartmentInformation. Each scalar is kept as a DataAttribute registered
 * in the constructor. The parent is expected to be a SectionModel, since UniqueID and the error
 * branch of ValidateObject cast Parent to it and read its id and name. ValidateObject turns the
 * message ErrorManager returns for a key into a CsrsValidationError carrying a JSON task id from
 * GetTaskID, then passes it to the base validation. The static Tank lookup reaches a section's
 * compartment list through the Root container object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.DataModelEntities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace Csrs.DataModel.Entities
{
    public class CompartmentModel : BaseItem
    {
        #region Variables
        DataAttribute<int> m_compartmentId;
        DataAttribute<double> m_twoDSpaceYg;
        DataAttribute<double> m_twoDSpaceZg;
        DataAttribute<int> m_refTank;
        /// <summary>
        /// Not registered like the DataAttribute fields, so its setter raises the property change
        /// itself.
        /// </summary>
        CompartmentInformation m_compartmentInfo;
        DataAttribute<double> m_area2D;
        DataAttribute<Boolean> m_isSelected;
        /// <summary>
        /// Starts empty and is filled by whoever builds the compartment.
        /// </summary>
        public List<Point3D> BoundedPointList;
        #endregion

        #region Constructor
        /// <summary>The compartments of the section of the given id.</summary>
        public static List<CompartmentModel> Tank(int sectionId) => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").LongModelinglModel?.GetSection(sectionId)?.CompartmentList ?? new List<CompartmentModel>();
        /// <summary>
        /// Every registered property is validated through ValidateData; RefTank also passes
        /// "Compartment Name" as a third argument.
        /// </summary>
        public CompartmentModel()
        {
            BoundedPointList = new List<Point3D>();
            m_compartmentId = RegisterNewProperty<int>("CompartmentId", ValidateData);
            m_twoDSpaceYg = RegisterNewProperty<double>("TwoDSpaceYg", ValidateData);
            m_twoDSpaceZg = RegisterNewProperty<double>("TwoDSpaceZg", ValidateData);
            m_area2D = RegisterNewProperty<double>("Area2D", ValidateData);
            m_refTank = RegisterNewProperty<int>("RefTank", ValidateData, "Compartment Name");
            m_isSelected = RegisterNewProperty<bool>("IsSelected", ValidateData);
        }
        #endregion

        #region Properties
        public DataAttribute<int> CompartmentId
        {
            get
            {
                return m_compartmentId;
            }
            set
            {
                m_compartmentId = value;
            }
        }

        public DataAttribute<double> TwoDSpaceYg
        {
            get
            {
                return m_twoDSpaceYg;
            }
            set
            {
                m_twoDSpaceYg = value;
            }
        }

        public DataAttribute<double> TwoDSpaceZg
        {
            get
            {
                return m_twoDSpaceZg;
            }
            set
            {
                m_twoDSpaceZg = value;
            }
        }

        public DataAttribute<int> RefTank
        {
            get
            {
                return m_refTank;
            }
            set
            {
                m_refTank = value;
            }
        }

        [CompareIgnore]
        /// <summary>The compartment's division position, as the compartment screen names it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public CompartmentInformation CompartmentTankTopPosition => CompartmentInfo;

        /// <summary>
        /// Needs a non-null value: the field is stored first, then the value's Parent is set to
        /// this compartment, and only then is the change raised.
        /// </summary>
        public CompartmentInformation CompartmentInfo
        {
            get
            {
                return m_compartmentInfo;
            }
            set
            {
                m_compartmentInfo = value;
                value.Parent = this;
                OnPropertyChanged("CompartmentInfo");
            }
        }

        public DataAttribute<double> Area2D
        {
            get
            {
                return m_area2D;
            }
            set
            {
                m_area2D = value;
            }
        }

        public DataAttribute<bool> IsSelected
        {
            get
            {
                return m_isSelected;
            }
            set
            {
                m_isSelected = value;
            }
        }

        /// <summary>
        /// Section id, then "CM", then compartment id; for section 12 and compartment 3 this gives
        /// "12CM3". Needs Parent to be a SectionModel.
        /// </summary>
        /// <summary>
        /// The compartment information rows the compartment carries (its inventory): 1 when its
        /// CompartmentInfo is set, else 0.
        /// </summary>
        [JsonIgnore]
        public int ProductCount
        {
            get { return CompartmentInfo == null ? 0 : 1; }
        }

        public override string UniqueID
        {
            get
            {
                return (Parent as SectionModel).SectionID.Value + "CM" + CompartmentId.Value;
            }
        }

        #endregion

        #region Functions
        /// <summary>
        /// If GetMsg returns "E12,RefTank", the message is "E12" and the key is "RefTank". With one
        /// part or three parts, the key stays as given and the message is the first part, because
        /// Split always returns at least one element. An empty message or "N0000" (any case) builds
        /// no error, and the ErrorInfo passed in goes to the base unchanged. Assigning ErrorInfo
        /// only changes the local parameter, so the new error reaches the base call but not the
        /// caller.
        /// </summary>
        protected override bool ValidateObject(String key, CsrsValidationError ErrorInfo)
        {
            // SetCur falls back to the compartment itself when it has no parent; GetMsg is still
            // given Parent as it is.
            ErrorManager.SetCur(Parent ?? this);

            var sErrorMsg = ErrorManager.GetMsg(Parent, key, this);
            string[] arrErrorMsgs = sErrorMsg.Split(',');
            String sTaskId = String.Empty;
            String sKey = arrErrorMsgs.Count() == 2 ? arrErrorMsgs[1] : key;
            sErrorMsg = arrErrorMsgs.Count() == 0 ? sErrorMsg : arrErrorMsgs[0];

            if (!String.IsNullOrEmpty(sErrorMsg) && string.Compare(sErrorMsg, "N0000", true) != 0)
            {
                // Only reached for a real message, and then Parent must be a SectionModel or the
                // name lookup throws.
                SectionModel section = Parent as SectionModel;
                String qString = "Longitudinal Modeling - ";
                // For section "S1" this gives "Longitudinal Modeling - S1 - CompartmentModel"; a
                // subclass would put its own type name here.
                qString = qString + section.SectionName.Value + " - " + GetType().Name;

                sTaskId = GetTaskID(section.SectionID.Value, 0);
                ErrorInfo = new CsrsValidationError(sKey, "", sErrorMsg, GetType().Name, qString, false, EnumErrorType.Error, EnumErrorCategory.None, null, sTaskId);
            }
            return base.ValidateObject(sKey, ErrorInfo);
        }

        /// <summary>
        /// The section id, the geometry id (0 from ValidateObject) and this compartment's id fill
        /// the first, second and eighth constructor slots, and the rest stay null. The object is
        /// serialized with Newtonsoft's JObject.FromObject, and ToString returns indented JSON
        /// text.
        /// </summary>
        private string GetTaskID(int iSecId, int iGeomId, int iImParentID = 0)
        {
            int? secID = iSecId;
            int? geomId = iGeomId;
            int? compartmentId = CompartmentId.Value;
            CsrsModelingTaskID csrsModelingTaskID = new CsrsModelingTaskID(
                secID,
                geomId,
                null,
                null,
                null,
                null,
                null,
                compartmentId);
            JObject jsonTaskId = JObject.FromObject(csrsModelingTaskID);
            return jsonTaskId.ToString();
        }

        /// <summary>
        /// Registers RefTank as a dependent group for the base validation.
        /// </summary>
        protected override void AddDependentValidations()
        {
            AddGroupOfDependents(new String[] { "RefTank" }); 
        }
        #endregion

        /// <summary>The geometry the compartment was made on, and the frames it spans.</summary>
        public DataAttribute<int> GeometryID { get; set; } = new DataAttribute<int>();
        /// <summary>
        /// Made directly rather than through RegisterNewProperty, so ValidateData is not attached;
        /// the same holds for the frame and height members below.
        /// </summary>
        public List<int> FrameNumbers { get; set; } = new List<int>();
        // Members the modeler reads.
        /// <summary>The frames and height the cross-section sketcher reads off the compartment's space.</summary>
        public DataAttribute<double> StartFrameNumber { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> EndFrameNumber { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> Height { get; set; } = new DataAttribute<double>();
    }
}

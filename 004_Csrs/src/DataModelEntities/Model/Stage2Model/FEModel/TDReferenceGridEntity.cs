/*
 * Holds one reference point of the tank detection model: its coordinates RefX, RefY and RefZ, a
 * boundary element count and the V and T min/max limits, all held as DataAttribute properties that
 * the BaseItem machinery registers and validates. The constructor first hands the properties'
 * display names to AddRules and then replaces each field with the instance returned by
 * RegisterNewProperty. When a property is validated, ValidateObject picks a check by key; each
 * check returns "N0000" for no error or a message, and ValidateField turns a message into a
 * CsrsValidationError. The X and beam limits are read from the current tanking study at validation
 * time, so they follow whatever study is loaded.
 */
using System;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModelEntities.Model.Stage2Model.FEModel
{
    /// <summary>
    /// Only the DataAttribute members are registered with the base class; CompartmentName, SpaceId,
    /// CompartmentID and the Pressurelow values are plain values outside validation.
    /// </summary>
    public class TDReferenceGridEntity :BaseItem
    {
        private string m_CompartmentName;
        private int m_iCompID;
        private int m_SpaceId;
        /// <summary>
        /// The initializer instances only supply DisplayName during construction;
        /// RegisterProperties swaps them for the registered instances.
        /// </summary>
        private DataAttribute<double?> m_RefX = new DataAttribute<double?>(default(double?), "RefX", null);
        /// <summary>
        /// Property for RefY.
        /// </summary>
        private DataAttribute<double?> m_RefY = new DataAttribute<double?>(default(double?), "RefY", null);
        /// <summary>
        /// Property RefZ
        /// </summary>
        private DataAttribute<double?> m_RefZ = new DataAttribute<double?>(default(double?), "RefZ", null);
        private DataAttribute<int> m_NoOfBoundaryElements = new DataAttribute<int>(default(int), "NoOfBoundaryElements", null);
        private DataAttribute<double> m_Vmin = new DataAttribute<double>(default(double), "Vmin", null);
        private DataAttribute<double> m_Vmax = new DataAttribute<double>(default(double), "Vmax", null);
        private DataAttribute<double> m_Tmin = new DataAttribute<double>(default(double), "Tmin", null);
        private DataAttribute<double> m_Tmax = new DataAttribute<double>(default(double), "Tmax", null);

        /// <summary>
        /// Constructor.
        /// </summary>
        public TDReferenceGridEntity()
        {
            AddValidationRules();
            RegisterProperties();
        }

        /// <summary>
        /// CompartmentName and SpaceId also feed UniqueID and the text of every validation message,
        /// so changing them changes both.
        /// </summary>
        public string CompartmentName
        {
            get { return m_CompartmentName; }
            set { m_CompartmentName = value; }
        }
        public int CompartmentID
        {
            get { return m_iCompID; }
            set { m_iCompID = value; }
        }
        public int SpaceId
        {
            get { return m_SpaceId; }
            set { m_SpaceId = value; }
        }
        /// <summary>Other names of the tank's name and the space's number (the tank detection's).</summary>
        public string RefPointName { get => m_CompartmentName; set => m_CompartmentName = value; }
        /// <summary>
        /// Setting Index writes SpaceId, so it changes UniqueID as well.
        /// </summary>
        public int Index { get => m_SpaceId; set => m_SpaceId = value; }

        /// <summary>The batch re-run's names of the point: its x, and its y and z.</summary>
        public double? XRefGridPoint => RefX.Value;
        /// <summary>
        /// Both tuple items are read from the current RefY and RefZ attributes at each call.
        /// </summary>
        public (double? Y, double? Z) Gridlocation => (RefY.Value, RefZ.Value);
        /// <summary>The batch re-run's names: the point's station along the ship (fore and aft alike) and its height.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double?> ForeStation => RefX;
        /// <summary>
        /// ForeStation and AftStation both return RefX itself, so a change through either one is
        /// seen by the other.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double?> AftStation => RefX;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double?> DERef => RefZ;

        public DataAttribute<double?> RefX
        {
            get { return m_RefX; }
            set { m_RefX = value; }
        }

        public DataAttribute<double?> RefY
        {
            get { return m_RefY; }
            set { m_RefY = value; }
        }
        public DataAttribute<double?> RefZ
        {
            get { return m_RefZ; }
            set { m_RefZ = value; }
        }
        public DataAttribute<int> NoOfBoundaryElements
        {
            get { return m_NoOfBoundaryElements; }
            set { m_NoOfBoundaryElements = value; }
        }

        /// <summary>The low pressures at the reference point (both are needed for a complete point).</summary>
        public double? Pressurelow1 { get; set; }
        public double? Pressurelow2 { get; set; }

        public DataAttribute<double> Vmin
        {
            get { return m_Vmin; }
            set { m_Vmin = value; }
        }

        public DataAttribute<double> Vmax
        {
            get { return m_Vmax; }
            set { m_Vmax = value; }
        }

        public DataAttribute<double> Tmin
        {
            get { return m_Tmin; }
            set { m_Tmin = value; }
        }

        public DataAttribute<double> Tmax
        {
            get { return m_Tmax; }
            set { m_Tmax = value; }
        }

        public override string UniqueID
        {
            get
            {
                if (this.Parent != null && this.Parent is TankDefinition)
                {
                    // A TankDefinition parent makes the key parent UID + parent UniqueID + SpaceId
                    // + "TDReferenceGridEntity", so CompartmentID and CompartmentName play no part
                    // there.
                    return ((this.Parent as TankDefinition).UID + (this.Parent as TankDefinition).UniqueID + m_SpaceId.ToString() + this.GetType().Name);
                }
                else
                {
                    // With no parent tank, a CompartmentID of 0 falls back to the name: name "T1"
                    // and space 3 give "T13", while CompartmentID 12 and space 3 give "123".
                    if ((m_iCompID == 0))
                        return m_CompartmentName + m_SpaceId.ToString();
                    else
                        return (m_iCompID.ToString()) + m_SpaceId.ToString();
                }
            }
        }
        /// <summary>
        /// Add Validation Rule.
        /// </summary>
        private void AddValidationRules()
        {
            // Runs before RegisterProperties, so the names come from the initializer instances.
            AddRules(RefX.DisplayName, Vmin.DisplayName, Vmax.DisplayName, Tmin.DisplayName, Tmax.DisplayName, NoOfBoundaryElements.DisplayName, RefY.DisplayName, RefZ.DisplayName);
        }
        /// <summary>
        /// Register properties.
        /// </summary>
        private void RegisterProperties()
        {
            /// Register RefX Property
            m_RefX = RegisterNewProperty<double?>("RefX", ValidateData, RefX.DisplayName, true);
            /// Register RefY Property
            m_RefY = RegisterNewProperty<double?>("RefY", ValidateData, RefY.DisplayName, true);
            /// Register RefZ Property
            m_RefZ = RegisterNewProperty<double?>("RefZ", ValidateData, RefZ.DisplayName, true);
            /// Register No Of Boundary Element
            m_NoOfBoundaryElements = RegisterNewProperty<int>("NoOfBoundaryElements", ValidateData, NoOfBoundaryElements.DisplayName, true, inputType: EnumInputType.Specification);
            /// Register Vmin Property
            m_Vmin = RegisterNewProperty<double>("Vmin", ValidateData, Vmin.DisplayName, true, inputType: EnumInputType.Specification);
            /// Register Vmax Property
            m_Vmax = RegisterNewProperty<double>("Vmax", ValidateData, Vmax.DisplayName, true, inputType: EnumInputType.Specification);
            /// Register Tmin Property 
            m_Tmin = RegisterNewProperty<double>("Tmin", ValidateData, Tmin.DisplayName, true, inputType: EnumInputType.Specification);
            /// Register Tmax Property
            m_Tmax = RegisterNewProperty<double>("Tmax", ValidateData, Tmax.DisplayName, true, inputType: EnumInputType.Specification);
            // Set after registration so that RefY and RefZ, unlike the other six, are marked
            // Optional on the instances the base class now holds.
            m_RefY.InputType = EnumInputType.Optional;
            m_RefZ.InputType = EnumInputType.Optional;
        }

        /// <summary>
        /// Check whether diferent value is negative or not
        /// </summary>
        private string NegativeCheck(object arg)
        {
            if (arg != null && !string.IsNullOrEmpty(arg.ToString()))
            {
                if (System.Convert.ToDouble(arg) < 0)
                {
                    return "The value cannot be Negative";
                }
            }
            // "N0000" is the no-error result that ValidateField checks for.
            return "N0000";
        }

        /// <summary>
        /// Validate that RefX is between Xmin and Xmax.
        /// </summary>
        private string XBetweenMinandMax(object value)
        {
            // Each bound builds the X-axis grid from the current study's settings and takes its
            // largest or smallest value, so the grid is built twice per check.
            double xMax = CsrsFrameworkHelper.CleanFloatingNumber((Stage2DataCache.CurrentTankingStudy.TDetectionModel.BuildXaxisGrid(Stage2DataCache.CurrentTankingStudy.TDetectionModel.TDSetting as TankDetectionModelSettings, false)).Max());
            double xMin = CsrsFrameworkHelper.CleanFloatingNumber((Stage2DataCache.CurrentTankingStudy.TDetectionModel.BuildXaxisGrid(Stage2DataCache.CurrentTankingStudy.TDetectionModel.TDSetting as TankDetectionModelSettings, false)).Min());
            // Compares the field's value and not the argument; a null RefX makes both lifted
            // comparisons false, so it passes. With a grid running from -5 to 120, a RefX of 130
            // fails.
            if ((m_RefX.Value < xMin) || (m_RefX.Value > xMax))
            {
                return "The Value of RefX should be between Xmin and Xmax";
            }
            return "N0000";
        }
        /// <summary>
        /// Common Method to Validate Field.
        /// </summary>
        private CsrsValidationError ValidateField<T>(string error, string modelBasedKey, DataAttribute<T> prop, CsrsValidationError ErrorInfo)
        {
            // Any result other than "N0000" replaces ErrorInfo; otherwise the incoming ErrorInfo,
            // null or not, is returned unchanged.
            if (error != "N0000")
            {
                // The message reads, for example, "For Tank: T1 and Space 3, The value cannot be
                // Negative".
                ErrorInfo = new CsrsValidationError(modelBasedKey
                                                , prop.DisplayName
                                                , string.Format("For Tank: {0} and Space {1}, {2}", m_CompartmentName, m_SpaceId, error)
                                                , this.GetType().Name
                                                , ResourceService.GetValue("TankDetectionModel") + " - " + ResourceService.GetValue("TankDetectionModel"), true,
                                                EnumErrorType.ScreenLevelInBoundError, EnumErrorCategory.ModelError);
            }
            return ErrorInfo;
        }
        /// <summary>
        /// Validate data.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            string modelBaseKey = key + this.CompartmentName + this.SpaceId.ToString() + (Stage2DataCache.CurrentTankingStudy.TankingStudyInput.StepNo).ToString() + (Stage2DataCache.CurrentTankingStudy.Version).ToString();
            // Checks are skipped for study-case studies, but base.ValidateObject is still reached
            // on every path.
            if ((Stage2DataCache.CurrentTankingStudy.TankingStudyInput.TStudyType) != Csrs.Common.CommonEntities.Enumeration.ModelType.StudyCase)
            {
                // The key is matched against each display name with a case-sensitive
                // string.Compare; a key that matches none of them goes straight to the base class.
                if (string.Compare(key, RefX.DisplayName) == 0)
                {
                    ErrorInfo = ValidateField<double?>(XBetweenMinandMax(RefX.Value), key, this.RefX, ErrorInfo);
                }
                if (string.Compare(key, RefY.DisplayName) == 0)
                    ErrorInfo = ValidateField<double?>(RefYAbsValue(RefY.Value), key, this.RefY, ErrorInfo);

                if (string.Compare(key, RefZ.DisplayName) == 0)
                {
                    ErrorInfo = ValidateField<double?>(NegativeCheck(RefZ.Value), key, this.RefZ, ErrorInfo);
                }
            }
            return base.ValidateObject(key, ErrorInfo);
        }
        private string RefYAbsValue(double? val)
        {
            // The limit is half the beam B of the current barge, read from the Root object in the
            // container.
            Root currentTS = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            double b = CsrsFrameworkHelper.CleanFloatingNumber(currentTS.CurrentTankingStudy.TBarges.CurrentTBarge.B);
            if (val.HasValue)
            {
                // With B = 20, RefY values of -10 and 10 pass, while 10.5 fails; a null RefY
                // passes.
                double Yref = Math.Abs(val.Value);
                if (Yref <= (b / 2))
                {
                    return "N0000";
                }
                return "Absolute value should be less than or equal to B/2";
            }
            return "N0000";

        }
    }

}

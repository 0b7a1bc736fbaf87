/*
 * Holds the fatigue results of one check as observable attribute objects, with a plain set and a
 * WithBurr set of damages and lives, plus the surface, design life, a joint flag and the id of a
 * beam element. The constructor registers every attribute field through RegisterNewNullProperty.
 * Each registration uses the same ValidateData callback and a display label. Each property setter
 * swaps the whole attribute object and then raises OnPropertyChanged. The getter-only aliases read
 * the same fields under other names and are kept out of JSON. The plain auto-properties near the
 * end sit outside that registration and raise no change notice.
 */
namespace Csrs.DataModel.Entities {
    /// <summary>
    /// Registration, validation through ValidateData and change notification come from BaseItem;
    /// only the attribute-backed members take part in them.
    /// </summary>
    public class FatigueResultSummary : Csrs.Common.Base.BaseItem {
        /// <summary>
        /// Each field holds an attribute object rather than a raw number; the value sits inside it,
        /// as m_surface.Value below shows, so readers must go through the attribute.
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double> m_FatigueLifeWithBurr;
        private Csrs.Common.Base.NDataAttribute<double> m_DamageRatioWithBurr;
        private Csrs.Common.Base.NDataAttribute<double> m_TotalFatigueDamageWithBurr;
        private Csrs.Common.Base.NDataAttribute<double> m_MinimumFatigueLifeWithoutBurr;
        private Csrs.Common.Base.NDataAttribute<double> m_CombinedDamageHomogenousWithBurr;
        private Csrs.Common.Base.NDataAttribute<double> m_CombinedDamageAlternateWithBurr;
        private Csrs.Common.Base.NDataAttribute<double> m_CombinedDamageNormalBallastWithBurr;
        private Csrs.Common.Base.NDataAttribute<double> m_CombinedDamageHeavyBallastWithBurr;
        /// <summary>
        /// The only attribute typed by an enum; SurfaceLocationDesignation unwraps its value
        /// directly.
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<Csrs.DataModel.Entities.Enums.SurfaceType> m_surface;
        private Csrs.Common.Base.NDataAttribute<double> m_TotalFatigueDamage;
        private Csrs.Common.Base.NDataAttribute<double> m_FatigueLife;
        private Csrs.Common.Base.NDataAttribute<double> m_DesignFatigueLife;
        private Csrs.Common.Base.NDataAttribute<double> m_CombinedDamageHomogenous;
        private Csrs.Common.Base.NDataAttribute<double> m_CombinedDamageAlternate;
        private Csrs.Common.Base.NDataAttribute<double> m_CombinedDamageNormalBallast;
        private Csrs.Common.Base.NDataAttribute<double> m_CombinedDamageHeavyBallast;
        private Csrs.Common.Base.NDataAttribute<bool> m_SimpleCFormOrTJoint;
        /// <summary>
        /// Assigned in RegisterProperties and exposed through the MinimumFatigueLifeBeamElmentId
        /// property.
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<int> m_MinimumFatigueLifeBeamElementId;

        /// <summary>
        /// Registration has to run here before any property is read, because the getters and
        /// aliases only hand back whatever the fields hold.
        /// </summary>
        public FatigueResultSummary() {
            RegisterProperties();
        }

        public Csrs.Common.Base.NDataAttribute<double> FatigueLifeWithBurr {
            get {
                return m_FatigueLifeWithBurr;
            }
            set {
                // Replacing the attribute object means code still holding the old instance keeps
                // seeing the old value; only listeners of the change event learn of the swap.
                m_FatigueLifeWithBurr = value;
                // Raised after the field is assigned, so a handler that reads the property already
                // gets the new attribute.
                OnPropertyChanged("FatigueLifeWithBurr");
            }
        }        

        public Csrs.Common.Base.NDataAttribute<double> DamageRatioWithBurr {
            get {
                return m_DamageRatioWithBurr;
            }
            set {
                m_DamageRatioWithBurr = value;
                OnPropertyChanged("DamageRatioWithBurr");
            }
        }

        public Csrs.Common.Base.NDataAttribute<double> TotalFatigueDamageWithBurr {
            get {
                return m_TotalFatigueDamageWithBurr;
            }
            set {
                m_TotalFatigueDamageWithBurr = value;
                OnPropertyChanged("TotalFatigueDamageWithBurr");
            }
        }

        public Csrs.Common.Base.NDataAttribute<double> MinimumFatigueLifeWithoutBurr {
            get {
                return m_MinimumFatigueLifeWithoutBurr;
            }
            set {
                m_MinimumFatigueLifeWithoutBurr = value;
                OnPropertyChanged("MinimumFatigueLifeWithoutBurr");
            }
        }

        public Csrs.Common.Base.NDataAttribute<double> CombinedDamageHomogenousWithBurr {
            get {
                return m_CombinedDamageHomogenousWithBurr;
            }
            set {
                m_CombinedDamageHomogenousWithBurr = value;
                OnPropertyChanged("CombinedDamageHomogenousWithBurr");
            }
        }

        public Csrs.Common.Base.NDataAttribute<double> CombinedDamageAlternateWithBurr {
            get {
                return m_CombinedDamageAlternateWithBurr;
            }
            set {
                m_CombinedDamageAlternateWithBurr = value;
                OnPropertyChanged("CombinedDamageAlternateWithBurr");
            }
        }

        public Csrs.Common.Base.NDataAttribute<double> CombinedDamageNormalBallastWithBurr {
            get {
                return m_CombinedDamageNormalBallastWithBurr;
            }
            set {
                m_CombinedDamageNormalBallastWithBurr = value;
                OnPropertyChanged("CombinedDamageNormalBallastWithBurr");
            }
        }

        public Csrs.Common.Base.NDataAttribute<double> CombinedDamageHeavyBallastWithBurr {
            get {
                return m_CombinedDamageHeavyBallastWithBurr;
            }
            set {
                m_CombinedDamageHeavyBallastWithBurr = value;
                OnPropertyChanged("CombinedDamageHeavyBallastWithBurr");
            }
        }

        public Csrs.Common.Base.NDataAttribute<Csrs.DataModel.Entities.Enums.SurfaceType> Surface {
            get {
                return m_surface;
            }
            set {
                m_surface = value;
                OnPropertyChanged("Surface");
            }
        }

        public Csrs.Common.Base.NDataAttribute<double> TotalFatigueDamage {
            get {
                return m_TotalFatigueDamage;
            }
            set {
                m_TotalFatigueDamage = value;
                OnPropertyChanged("TotalFatigueDamage");
            }
        }

        /// <summary>
        /// CriticalDetailedResult reads this property, so it follows any attribute swapped in here.
        /// </summary>
        public Csrs.Common.Base.NDataAttribute<double> FatigueLife {
            get {
                return m_FatigueLife;
            }
            set {
                m_FatigueLife = value;
                OnPropertyChanged("FatigueLife");
            }
        }

        /// <summary>
        /// RequiredLife and DetailedResult both lead back to this one field, so a swap made here
        /// shows through all three names.
        /// </summary>
        public Csrs.Common.Base.NDataAttribute<double> DesignFatigueLife {
            get {
                return m_DesignFatigueLife;
            }
            set {
                m_DesignFatigueLife = value;
                OnPropertyChanged("DesignFatigueLife");
            }
        }

        public Csrs.Common.Base.NDataAttribute<double> CombinedDamageHomogenous {
            get {
                return m_CombinedDamageHomogenous;
            }
            set {
                m_CombinedDamageHomogenous = value;
                OnPropertyChanged("CombinedDamageHomogenous");
            }
        }

        public Csrs.Common.Base.NDataAttribute<double> CombinedDamageAlternate {
            get {
                return m_CombinedDamageAlternate;
            }
            set {
                m_CombinedDamageAlternate = value;
                OnPropertyChanged("CombinedDamageAlternate");
            }
        }

        public Csrs.Common.Base.NDataAttribute<double> CombinedDamageNormalBallast {
            get {
                return m_CombinedDamageNormalBallast;
            }
            set {
                m_CombinedDamageNormalBallast = value;
                OnPropertyChanged("CombinedDamageNormalBallast");
            }
        }

        public Csrs.Common.Base.NDataAttribute<double> CombinedDamageHeavyBallast {
            get {
                return m_CombinedDamageHeavyBallast;
            }
            set {
                m_CombinedDamageHeavyBallast = value;
                OnPropertyChanged("CombinedDamageHeavyBallast");
            }
        }

        public Csrs.Common.Base.NDataAttribute<bool> SimpleCFormOrTJoint {
            get {
                return m_SimpleCFormOrTJoint;
            }
            set {
                m_SimpleCFormOrTJoint = value;
                OnPropertyChanged("SimpleCFormOrTJoint");
            }
        }

        public Csrs.Common.Base.NDataAttribute<int> MinimumFatigueLifeBeamElmentId {
            get {
                return m_MinimumFatigueLifeBeamElementId;
            }
            set {
                m_MinimumFatigueLifeBeamElementId = value;
                OnPropertyChanged("MinimumFatigueLifeBeamElementID");
            }
        }

        /// <summary>
        /// The design life under the name the fatigue assessment screen reads it by.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Csrs.Common.Base.NDataAttribute<double> RequiredLife {
            // Reads the field on every call instead of caching it, so it returns whatever
            // DesignFatigueLife holds at that moment.
            get {
                return m_DesignFatigueLife;
            }
        }

        /// <summary>
        /// The surface the result is for.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Csrs.DataModel.Entities.Enums.SurfaceType SurfaceLocationDesignation {
            get {
                // Unwraps the attribute's value, so it throws a NullReferenceException if the
                // Surface attribute has been set to null.
                return m_surface.Value;
            }
        }

        // Further results of one check, as the rule engine hands them back.
        public double RemainingLife { get; set; }
        // The batch re-run's names: the life the hot spot is designed for against the fatigue life found (the node
        // fails when the first reaches the second; of several results, the one of the longest life decides).
        [Newtonsoft.Json.JsonIgnore] public Csrs.Common.Base.NDataAttribute<double> DetailedResult { get { return DesignFatigueLife; } }
        /// <summary>
        /// Like the other aliases, JsonIgnore keeps Newtonsoft.Json from writing this name, so the
        /// value is serialized only under FatigueLife.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public Csrs.Common.Base.NDataAttribute<double> CriticalDetailedResult { get { return FatigueLife; } }
        /// <summary>
        /// Plain auto-properties like this one are not registered attributes: they start at zero,
        /// skip ValidateData and raise no OnPropertyChanged when set.
        /// </summary>
        public double InspectedFatigueLife { get; set; }
        /// <summary>
        /// Stored beside InspectedFatigueLife as a separate figure; nothing in the class derives
        /// one from the other.
        /// </summary>
        public double InspectedFatigueLifeUnSelected { get; set; }
        public int EBPFlag { get; set; }
        public double InservicePenaltyFactor { get; set; }
        /// <summary>
        /// Likewise independent of InservicePenaltyFactor; each is only read and written as set by
        /// callers.
        /// </summary>
        public double InservicePenaltyFactorUnSelected { get; set; }
        public double AdjustedDifferentialDisp { get; set; }
        public double NominalStress { get; set; }

        /// <summary>
        /// Each call passes an internal name, the shared ValidateData callback and a display label.
        /// Adding an attribute therefore means adding a field, a call here and a property whose
        /// setter raises the change event.
        /// </summary>
        private void RegisterProperties() {

            // The labels mostly add spaces to the internal name, for example "Total Fatigue
            // Damage" for TotalFatigueDamage. DesignFatigueLife and
            // MinimumFatigueLifeBeamElementId reuse the internal name as their label.
            m_surface = RegisterNewNullProperty<Csrs.DataModel.Entities.Enums.SurfaceType>("Surface", ValidateData, "Surface");

            m_TotalFatigueDamage = RegisterNewNullProperty<double>("TotalFatigueDamage", ValidateData, "Total Fatigue Damage");
            m_FatigueLife = RegisterNewNullProperty<double>("FatigueLife", ValidateData, "Fatigue Life");
            m_DesignFatigueLife = RegisterNewNullProperty<double>("DesignFatigueLife", ValidateData, "DesignFatigueLife");

            m_CombinedDamageHomogenous = RegisterNewNullProperty<double>("CombinedDamageHomogenous", ValidateData, "Combined Damage Homogenous");
            m_CombinedDamageAlternate = RegisterNewNullProperty<double>("CombinedDamageAlternate ", ValidateData, "Combined Damage Alternate ");
            m_CombinedDamageNormalBallast = RegisterNewNullProperty<double>("CombinedDamageNormalBallast", ValidateData, "Combined Damage Normal Ballast");
            m_CombinedDamageHeavyBallast = RegisterNewNullProperty<double>("CombinedDamageHeavyBallast", ValidateData, "Combined Damage Heavy Ballast");


            // The WithBurr group mirrors the plain total damage and life and adds a damage ratio,
            // which has no plain counterpart; its four combined damages follow at the end.
            m_TotalFatigueDamageWithBurr = RegisterNewNullProperty<double>("TotalFatigueDamageWithBurr", ValidateData, "Total Fatigue Damage With Burr");
            m_FatigueLifeWithBurr = RegisterNewNullProperty<double>("FatigueLifeWithBurr", ValidateData, "Fatigue Life With Burr");
            m_DamageRatioWithBurr = RegisterNewNullProperty<double>("DamageRatioWithBurr", ValidateData, "Damage Ratio With Burr");

            m_MinimumFatigueLifeWithoutBurr = RegisterNewNullProperty<double>("MinimumFatigueLifeWithoutBurr", ValidateData, "Minimum FatigueLife Without Burr");
            // The int and bool attributes use the same generic call as the doubles; only the type
            // argument changes.
            m_MinimumFatigueLifeBeamElementId = RegisterNewNullProperty<int>("MinimumFatigueLifeBeamElementId", ValidateData, "MinimumFatigueLifeBeamElementId");
            m_SimpleCFormOrTJoint = RegisterNewNullProperty<bool>("SimpleCFormOrTJoint", ValidateData, "Simple Cruciform Or T-Joint");

            m_CombinedDamageHomogenousWithBurr = RegisterNewNullProperty<double>("CombinedDamageHomogenousWithBurr", ValidateData, "Combined Damage Homogenous With Burr");
            m_CombinedDamageAlternateWithBurr = RegisterNewNullProperty<double>("CombinedDamageAlternateWithBurr ", ValidateData, "Combined Damage Alternate With Burr ");
            m_CombinedDamageNormalBallastWithBurr = RegisterNewNullProperty<double>("CombinedDamageNormalBallastWithBurr", ValidateData, "Combined Damage Normal Ballast With Burr");
            m_CombinedDamageHeavyBallastWithBurr = RegisterNewNullProperty<double>("CombinedDamageHeavyBallastWithBurr", ValidateData, "Combined Damage Heavy Ballast With Burr");

        }
    }
}

/*
 * Keeps the bending moment inputs and results. Permissible still-water moments and total moments
 * are stored per input type, alongside the ultimate strength rows, per-scenario coefficients and
 * three coefficients registered as always-displayed attributes. InputType selects which per-type
 * row set the validity check and the chart points read, so it has to be set before either is used.
 * Validation runs over every row. The frame-number rule depends on the frame table's start, end
 * and spacing, which it fetches from the container's Root. Chart points turn rows into frame
 * positions and values through the frame table.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Csrs.Common.Services;

namespace Csrs.DataModel.Entities
{
    public class BendingMomentModel : BaseItem
    {
        /// <summary>
        /// Selects the entry of PSWBM that IsValid and WhereSingle read.
        /// </summary>
        private BMInputType m_InputType;

        /// <summary>
        /// Permissible rows are kept under their input type, so switching InputType leaves the rows
        /// entered for other types in place.
        /// </summary>
        private ObservableDictionary<BMInputType, ObservableCollectionExtention<PermissibleBM>> m_permissibleSWBM;
        private ObservableDictionary<BMInputType, ObservableCollectionExtention<TotalBMOutput>> m_totalBM;
        private ObservableCollectionExtention<MaxSWBMForUS> m_sWBMForUSColl;
        private ObservableCollectionExtention<PermissibleBM> m_envColl;
        private ObservableCollectionExtention<MaxSWBMForUS> m_sWBM;

        public BendingMomentModel()
        {
            this.m_permissibleSWBM = null;
            this.m_totalBM = null;
            this.m_sWBMForUSColl = null;           
            // Cw, FnlHog and FnlSag are registered with their labels and unit strings and are
            // always displayed.
            m_cw = RegisterNewProperty<double>("Cw",
                                        this.ValidateData,
                                        "Wave coefficient, Cw",
                                        "m",
                                        Csrs.Common.CommonEntities.Enumeration.EnumInputType.AlwaysDisplay);
            m_fnlHog = RegisterNewProperty<double>("FnlHog",
                                        ValidateData,
                                        "Coefficient, fnl_vh",
                                        "-",
                                        Csrs.Common.CommonEntities.Enumeration.EnumInputType.AlwaysDisplay);
            m_fnlSag = RegisterNewProperty<double>("FnlSag",
                                        ValidateData,
                                        "Coefficient, fnl_vs",
                                        "-",
                                        Csrs.Common.CommonEntities.Enumeration.EnumInputType.AlwaysDisplay);
            m_fpCoefficient = new Dictionary<EnumDesignLoadScenario, double>();
            // Both fields are still null at this point, so both collections are always created new
            // here.
            this.m_envColl = this.m_envColl ?? new ObservableCollectionExtention<PermissibleBM>();
            this.m_sWBM = this.m_sWBM ?? new ObservableCollectionExtention<MaxSWBMForUS>();
            this.CheckNavigation = false;
        }

        public ObservableDictionary<BMInputType, ObservableCollectionExtention<PermissibleBM>> PSWBM
        {
            get
            {
                return this.m_permissibleSWBM;
            }
            set
            {
                this.m_permissibleSWBM = value;
                this.SetParent(value);
            }
        }

        /// <summary>
        /// Left out of comparison by CompareIgnore. Unlike PSWBM and SWBMForUS, its setter does not
        /// call SetParent.
        /// </summary>
        [CompareIgnore]
        public ObservableDictionary<BMInputType, ObservableCollectionExtention<TotalBMOutput>> TotalBM
        {
            get
            {
                return this.m_totalBM;
            }
            set
            {
                this.m_totalBM = value;
            }
        }

        public ObservableCollectionExtention<MaxSWBMForUS> SWBMForUS
        {
            get
            {
                return this.m_sWBMForUSColl;
            }
            set
            {
                this.m_sWBMForUSColl = value;
                this.SetParent<MaxSWBMForUS>(value);
            }
        }        

        public BMInputType InputType
        {
            get
            {
                return this.m_InputType;
            }
            set
            {
                this.m_InputType = value;
            }
        }

        private DateTime _lastUpdateTS;
        public override DateTime LastUpdateTS
        {
            get
            {
                return this._lastUpdateTS;
            }
            set
            {
                _lastUpdateTS = value;
                // A timestamp earlier than now is replaced with the current time unless the date
                // check is switched off. For example, setting yesterday stores now, while setting
                // a time an hour ahead keeps it.
                if (DateTime.Compare(_lastUpdateTS, System.DateTime.Now) < 0 &&
                    !CsrsFrameworkHelper.DisableTSDateCheck())
                {
                    _lastUpdateTS = System.DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Per-scenario coefficients; the constructor starts them as an empty dictionary.
        /// </summary>
        private Dictionary<EnumDesignLoadScenario, double> m_fpCoefficient;
        public Dictionary<EnumDesignLoadScenario, double> FpCoefficient
        {
            get
            {
                return this.m_fpCoefficient;
            }
            set
            {
                this.m_fpCoefficient = value;
            }
        }

        #region Additional Calculation Input

        DataAttribute<double> m_cw;
        DataAttribute<double> m_fnlHog;
        DataAttribute<double> m_fnlSag;

        public DataAttribute<double> Cw
        {
            get { return m_cw; }
            set { m_cw = value; }
        }

        public DataAttribute<double> FnlHog
        {
            get { return m_fnlHog; }
            set { m_fnlHog = value; }
        }

        public DataAttribute<double> FnlSag
        {
            get { return m_fnlSag; }
            set { m_fnlSag = value; }
        }

        public bool CheckNavigation { get; set; }

        /// <summary>The bending moment screen's names: the totals and the ultimate strength rows.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableDictionary<BMInputType, ObservableCollectionExtention<TotalBMOutput>> TBM_CO { get => TotalBM; set => TotalBM = value; }
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<MaxSWBMForUS> MaxSWBMForUS_CO { get => SWBMForUS; set => SWBMForUS = value; }
        /// <summary>Set while empty inputs count as errors ("cannot be blank"); the screen switches it around its checks.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool CheckValidation { get; set; }
        /// <summary>Changed since it was saved: the totals are computed again.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsModified => IsDirty;

        /// <summary>Checks every permissible and ultimate strength row, their errors raised.</summary>
        public void ValidateModel()
        {
            // A null PSWBM, a null row set and a null SWBMForUS are all treated as empty, so a
            // fresh model validates nothing instead of failing.
            foreach (var rows in PSWBM?.Values ?? Enumerable.Empty<ObservableCollectionExtention<PermissibleBM>>())
                foreach (PermissibleBM row in rows ?? new ObservableCollectionExtention<PermissibleBM>())
                    row.EnableValidationAndRaiseErrors(true);
            foreach (MaxSWBMForUS row in SWBMForUS ?? new ObservableCollectionExtention<MaxSWBMForUS>())
                row.EnableValidationAndRaiseErrors(true);
        }

        /// <summary>
        /// Forwards to ValidateModel whatever raiseNow is, so every row is validated on each call.
        /// </summary>
        public void EnableValidationAndRaiseErrors(bool raiseNow) => ValidateModel();

        /// <summary>The rows entered before for the input type stay (PSWBM keeps them per type); the model takes the type the rule engine reads.</summary>
        public void SetSectionRowsFromPreviousEntries(BMInputType inputType)
        {
            // Only the type changes and PSWBM is not touched, so rows already stored under that
            // type come back into use.
            InputType = inputType;
        }
        #endregion

        /// <summary>
        /// The validator of the rows of this model.
        /// </summary>
        public BendingMomentValidator GetBMvalidatorInstance()
        {
            return new BendingMomentValidator(this);
        }

        protected override void AddDependentValidations()
        {
            // Makes the BendingMomentModel-FrameNo key depend on the frame table's StartFrame,
            // EndFrame and Spacing keys. The key names are built from the class names, so renaming
            // either class changes them.
            AddDependentValidation(this.GetType().Name + "-FrameNo", new string[] { 
                    typeof(FrameTableModel).Name + "-StartFrame",
                    typeof(FrameTableModel).Name + "-EndFrame",
                    typeof(FrameTableModel).Name + "-Spacing"
                });
            // Registers DependentPropertyValidator.Validate as the rule for that same key.
            AddRule(this.GetType().Name + "-FrameNo", DependentPropertyValidator.Validate, true);
        }

        public override BaseItem GetDependentModel()
        {
            // The frame table is reached through the Root resolved from the container on each
            // call, not held on this model.
            Root objRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return objRoot.FrameTableModel;
        }

        public override bool IsValid()
        {
            // Acts only when the current input type holds exactly one row; with several rows
            // nothing is changed.
            if (PSWBM != null && PSWBM[InputType] != null && PSWBM[InputType].Count == 1)
            {
                // A lone row whose eight fields are all empty, both moments and frame position, is
                // treated as untouched and receives default values.
                if (!PSWBM[InputType][0].MswHog.Nvalue.HasValue &&
                    !PSWBM[InputType][0].MswSag.Nvalue.HasValue &&
                    !PSWBM[InputType][0].MswPHog.Nvalue.HasValue &&
                    !PSWBM[InputType][0].MswPSag.Nvalue.HasValue &&
                    !PSWBM[InputType][0].MswFHog.Nvalue.HasValue &&
                    !PSWBM[InputType][0].MswFSag.Nvalue.HasValue &&
                    !PSWBM[InputType][0].FrameNo.Nvalue.HasValue &&
                    !PSWBM[InputType][0].Offset.Nvalue.HasValue)
                {
                    PSWBM[InputType][0].SetDefaultValues();
                }
            }
            // The result is always true; the method's only effect is the defaulting above.
            return true;
        }

        private bool CheckNullForDataAttribute(INDataAttribute _obj, int? _row, string _error)
        {
            if (_obj.GetValue == null)
            {
                // The message joins the attribute name, a space, the framework text for code
                // G00093, the caller's text, and "at row " followed by the row number.
                string error = _obj.Name + " " + CsrsFrameworkHelper.GetErrorMessage("G00093") + _error + "at row " + _row;

                CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(_obj.ItemName(),
                                                    null,
                                                    error,
                                                    "BendingMomentModel",
                                                    false,
                                                    EnumErrorType.Error,
                                                    EnumErrorCategory.Calculation,
                                                    null));
                // Besides the entry in the global error list, the attribute itself is flagged, and
                // false tells the caller the value was missing.
                _obj.RaiseError();
                return false;
            }
            return true;
        }
    
        // The report charts' forms: the input type in use, the total moments by input type.
        [JsonIgnore]
        public BMInputType BMInputType => InputType;
        [JsonIgnore]
        public ObservableDictionary<BMInputType, ObservableCollectionExtention<TotalBMOutput>> Outputs => TotalBM;

        /// <summary>
        /// The permissible moments as chart points labelled legend: one at each row's frame, with the
        /// value selected (else the fallback one); points on the wrong side (wrongSide) are left out.
        /// </summary>
        public List<CsrsChartModel> WhereSingle(string legend, Func<PermissibleBM, NDataAttribute<double>> value, Func<PermissibleBM, NDataAttribute<double>> fallback,
            Func<CsrsChartModel, bool> wrongSide, EnumDesignLoadScenario scenario)
        {
            // Uses the rows of the current input type; when the key is missing, null is passed and
            // the result is an empty list.
            return PermissibleChartPoints(PSWBM != null && PSWBM.ContainsKey(InputType) ? PSWBM[InputType] : null, row => row.FrameNo, legend, value, fallback, wrongSide, scenario);
        }

        /// <summary>The chart points of permissible rows (bending moments or shear forces), as WhereSingle describes them.</summary>
        internal static List<CsrsChartModel> PermissibleChartPoints<T>(IEnumerable<T> rows, Func<T, NDataAttribute<int>> frameNo, string legend,
            Func<T, NDataAttribute<double>> value, Func<T, NDataAttribute<double>> fallback, Func<CsrsChartModel, bool> wrongSide, EnumDesignLoadScenario scenario)
        {
            var points = new List<CsrsChartModel>();
            foreach (T row in rows ?? Enumerable.Empty<T>())
            {
                // The primary value is used when it is present, otherwise the fallback; e.g. an
                // empty primary with a fallback of 1200 plots 1200.
                NDataAttribute<double> selected = value(row) != null && value(row).HasValue ? value(row) : fallback(row);
                // A row gets no point when neither value is present or when its frame number is
                // missing.
                if (selected == null || !selected.HasValue || !frameNo(row).HasValue)
                    continue;
                // The x coordinate is the frame's position from the frame table, or 0 when no
                // frame table instance exists; the scenario is stored by its enum name.
                var point = new CsrsChartModel(FrameTableModel.Instance?.FramePosition(frameNo(row).Value) ?? 0, selected.Value, legend) { ScenarioName = scenario.ToString() };
                // wrongSide receives the finished point, so it can test either its position or its
                // value.
                if (!wrongSide(point))
                    points.Add(point);
            }
            return points;
        }
}
}

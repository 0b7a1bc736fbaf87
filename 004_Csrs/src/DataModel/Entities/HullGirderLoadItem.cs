using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.DataModelEntities.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Holds the load cases of one model for the hull girder view, kept as separate strength and
    /// fatigue lists, with LoadCases pointing to whichever set IsStrength selects.
    /// </summary>
    public class HullGirderLoadItem:BaseItem
    {
        private ObservableCollectionExtention<SelectableLoadCase> m_LoadCases;
        private DateTime m_lastUpdateTS;
        private bool m_IsStrength;
        private bool m_IsLoadsAdjusted;
        private int m_MidAftFrNo;
        private int m_MidFwdFrNo;
        private DataAttribute<int> m_ModelId;
        private bool m_IsLMLoadsMapped;
        private List<int> m_selectedLoadCases;

        public HullGirderLoadItem()
        {
            m_LoadCases = new ObservableCollectionExtention<SelectableLoadCase>();
            m_ModelId = RegisterNewProperty<int>(propName: "ModelId",
                                              validate: ValidateData,
                                              displayName: "ModelId",
                                              isMandatory: true,
                                              unit: null,
                                              inputType: EnumInputType.TextBox);
            // Serial numbers of the load cases to pre-check; SetLoadCases reads it, so it must be
            // filled before that call.
            m_selectedLoadCases = new List<int>();
        }

        public DataAttribute<int> ModelId
        {
            get { return this.m_ModelId; }
            set
            {
                this.m_ModelId = value;
                OnPropertyChanged("ModelId");
            }
        }

        /// <summary>
        /// Unlike the other properties, the frame numbers raise no property-changed event, so bound
        /// views do not refresh when they change.
        /// </summary>
        public int MidAftFrNo
        {
            get { return this.m_MidAftFrNo; }
            set
            {
                this.m_MidAftFrNo = value;
            }
        }

        public int MidFwdFrNo
        {
            get { return this.m_MidFwdFrNo; }
            set
            {
                this.m_MidFwdFrNo = value;
            }
        }

        
        public  ObservableCollectionExtention<SelectableLoadCase> LoadCases
        {
            get { return this.m_LoadCases; }
            set
            {
                this.m_LoadCases = value;
                OnPropertyChanged("LoadCases");
            }
        }

        /// <summary>
        /// Only SetLoadCases assigns this, so it stays null until strength load cases have been
        /// set.
        /// </summary>
        public ObservableCollectionExtention<SelectableLoadCase> StrengthLoadCases
        {
            get;
            private set;
        }

        public ObservableCollectionExtention<SelectableLoadCase> FatigueLoadCases
        {
            get;
            private set;
        }

        /// <summary>
        /// Switching only re-points LoadCases to an existing set; if SetLoadCases has not yet run
        /// for that set, LoadCases becomes null.
        /// </summary>
        public bool IsStrength
        {
            get { return this.m_IsStrength; }
            set
            {
                this.m_IsStrength = value;
                if (m_IsStrength)
                {
                    LoadCases = StrengthLoadCases;
                }
                else
                {
                    LoadCases = FatigueLoadCases;
                }
                OnPropertyChanged("IsStrength");
            }
        }

        public bool IsLoadsAdjusted
        {
            get { return this.m_IsLoadsAdjusted; }
            set
            {
                this.m_IsLoadsAdjusted = value;
                OnPropertyChanged("IsLoadsAdjusted");
            }
        }

        /// <summary>
        /// A plain list with no change notification; editing it has no effect on SelectableLoadCase
        /// items already built.
        /// </summary>
        public List<int> SelectedLoadCases
        {
            get { return this.m_selectedLoadCases; }
            set
            {
                this.m_selectedLoadCases = value;
            }
        }

        public bool IsLMLoadsMapped
        {
            get { return this.m_IsLMLoadsMapped; }
            set
            {
                this.m_IsLMLoadsMapped = value;
                OnPropertyChanged("IsLMLoadsMapped");
            }
        }

        /// <summary>
        /// Rebuilds one set (strength or fatigue) from the given load cases, checking those whose
        /// serial number is in SelectedLoadCases. A null or empty input leaves the existing set
        /// untouched. LoadCases is not re-pointed, so callers must set IsStrength again to show the
        /// new set.
        /// </summary>
        /// <summary>The local model has frames loaded by hull girder loads.</summary>
        public bool AreFramespresent { get; set; }

        /// <summary>The hull girder targets of the model are calculated.</summary>
        public bool IsTargetDataCalculated { get; set; }

        public void SetLoadCases(ObservableCollectionExtention<LoadCase> loadcases, bool isStrength)
        {
            if (loadcases != null && loadcases.Count > 0)
            {
                if (isStrength)
                {
                    this.StrengthLoadCases = new ObservableCollectionExtention<SelectableLoadCase>();
                    foreach (var l in loadcases)
                    {
                        this.StrengthLoadCases.Add(new SelectableLoadCase(l.LoadCaseID.Value, this.SelectedLoadCases.Contains(l.LoadCaseID.Value), l.LoadPatternID.Value.ToString(), l.EDW.Value.ToString()));
                    }
                    if (this.StrengthLoadCases.Count > 0)
                    {
                        // At least one case always stays checked: with selection 7 and serials 1,
                        // 2, 3, nothing matches, so serial 1 is checked.
                        if (!this.StrengthLoadCases.ToList<SelectableLoadCase>().Any(p => p.Selected))
                        {
                            this.StrengthLoadCases.FirstOrDefault().Selected = true;
                        }
                    }
                }
                else
                {
                    this.FatigueLoadCases = new ObservableCollectionExtention<SelectableLoadCase>();
                    foreach (var l in loadcases)
                    {
                        this.FatigueLoadCases.Add(new SelectableLoadCase(l.LoadCaseID.Value, this.SelectedLoadCases.Contains(l.LoadCaseID.Value), l.LoadPatternID.Value.ToString(), l.EDW.Value.ToString()));
                    }
                    if (this.FatigueLoadCases.Count > 0)
                    {
                        if (!this.FatigueLoadCases.ToList<SelectableLoadCase>().Any(p => p.Selected))
                        {
                            this.FatigueLoadCases.FirstOrDefault().Selected = true;
                        }
                    }
                }
            }
        }

    
        // The forms the hull girder loads screen writes (written from its calls).
        /// <summary>The id of the loading condition the item is for.</summary>
        public int Id { get; set; }
        /// <summary>The loads are not limited to the mid hold (no strength check is posted for a change of IsStrength then).</summary>
        public bool IsUnrestricted { get; set; }
        /// <summary>The load cases shown (strength or fatigue, as IsStrength chose) under the screen's names; the summaries of bulkhead loads, when there are any.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<SelectableLoadCase> LoadCaseList => LoadCases;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<SelectableLoadCase> LoadSummaryDataList => LoadCases;
        public ObservableCollectionExtention<SelectableLoadCase> BulkheadLoadSummaryDataList { get; set; }

        public void SetLoadsData(ObservableCollectionExtention<LoadCase> loadcases, bool isStrength)
        {
            SetLoadCases(loadcases, isStrength);
        }

        /// <summary>The load cases being compared (their cells are the ones enabled).</summary>
        public void EnabledDisabledCellData(List<int> loadCaseIds)
        {
            SelectedLoadCases = new List<int>(loadCaseIds);
        }

        /// <summary>The report charts' names: the kind of loads (0 strength, 1 fatigue) and whether the item is reported.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int LoadType => IsStrength ? 0 : 1;
        public bool IsSelected { get; set; } = true;
}
}

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    using System.Windows;

    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.Helpers;
    using Csrs.DataModel.Entities;
    using Csrs.DataModel.Entities.Enums;
    using Csrs.Stage2.Common.ViewInterfaces;

    using Infragistics.Documents.Excel;

    using Microsoft.Win32;

    /// <summary>
    /// View model for FatigueAssessmentView class
    /// </summary>
    /// <seealso cref="Csrs.Stage2.Common.ViewInterfaces.IFatigueAsmentGTinteractions" />
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region IFatigueAsmentInteractions Interface

        /// <summary>
        /// Structural variable setter of interface
        /// Gets or sets the WldJntIndex.
        /// </summary>
        /// <value>
        /// The WldJntIndex.
        /// </value>
        public int WldJntIndex
        {
            get
            {
                return m_wldjntIndex;
            }

            set
            {
                m_wldjntIndex = value;
                OnPropertyChanged("WldJntIndex");
                // The detail update is keyed by SelectedWeldJointIndex, not by the value just
                // stored, and is skipped when no main element is selected or that index is -1; the
                // property change above is still raised either way.
                if (SelectedMainElement != null && SelectedWeldJointIndex != -1)
                {
                    SelectedMainElement.DetailSummary.SetMainElementIndex(WJElem[SelectedWeldJointIndex].Key);
                    // Only the "T-Joint" and "Cruciform" labels, matched exactly and
                    // case-sensitively, show the toe dropdown; every other label passes true to
                    // the final output instead.
                    if (WJElem[SelectedWeldJointIndex].Value.Equals("T-Joint")
                            || WJElem[SelectedWeldJointIndex].Value.Equals("Cruciform"))
                    {
                        SelectedMainElement.DetailFinalOutput.SetMainElementIndex(false);
                        IsWeldJtCruciTjoint = true;
                    }
                    else
                    {
                        SelectedMainElement.DetailFinalOutput.SetMainElementIndex(true);
                        // For types other than "TypeA" the toe dropdown keeps whatever visibility
                        // it already had.
                        if (m_type == "TypeA")
                        {
                            IsWeldJtCruciTjoint = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the selection - used when leg2 details element is selected
        /// </summary>
        /// <value>
        /// The index of the selection.
        /// </value>
        public int WldJntIndexLeg2
        {
            get
            {
                return m_wldjntIndexLeg2;
            }

            set
            {
                m_wldjntIndexLeg2 = value;
                OnPropertyChanged("WldJntIndexLeg2");
                if (SelectedMainElement != null && SelectedWeldJointLeg2Index != -1)
                {
                    // Unlike the main weld joint, a leg 2 selection updates only the leg 2 summary
                    // and never changes toe visibility.
                    SelectedMainElement.DetailSummaryLeg2.SetMainElementIndex(WJElem[SelectedWeldJointLeg2Index].Key);
                }
            }
        }

        /// <summary>
        /// Selection change indicator for Cruciform joint - used to set visibility of toe dropdown in details page
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is weld jt cruci tjoint]; otherwise, <c>false</c>.
        /// </value>
        public bool IsWeldJtCruciTjoint
        {
            get
            {
                return m_IsWeldJtCruciTjoint;
            }

            set
            {
                m_IsWeldJtCruciTjoint = value;
                OnPropertyChanged("IsWeldJtCruciTjoint");
            }
        }

        /// <summary>
        /// Gets or sets the index of the WJ for Backing Bar Toe.
        /// </summary>
        /// <value>
        /// The index of the selection.
        /// </value>
        public int WldJntIndexBktToe
        {
            get
            {
                return m_wldjntIndexBktToe;
            }

            set
            {
                m_wldjntIndexBktToe = value;
                OnPropertyChanged("WldJntIndexBktToe");
                // -1 means no backing bar toe joint is selected, so the bracket toe summary is
                // left unchanged.
                if (SelectedMainElement != null && m_wldjntIndexBktToe != -1)
                {
                    SelectedMainElement.DetailSummaryBktToe.SetMainElementIndex(WJElem[SelectedWeldJointBktToeIndex].Key);

                    // The category checked here is the one the bracket toe summary holds after the
                    // index has been applied above, so these two steps must stay in this order.
                    if (SelectedMainElement.DetailSummaryBktToe.WeldJointCategory.Equals(WeldJointCategory.FabricatedBket) ||
                        SelectedMainElement.DetailSummaryBktToe.WeldJointCategory.Equals(WeldJointCategory.FabricatedBut))
                    {
                        IsWeldJtCruciTjoint = true;
                        // "TypeB" details skip this initialisation even when the toe dropdown is
                        // shown.
                        if (SelectedMainElement.StructuralDetail.DetailType != "TypeB")
                        {
                            InitializeForTypeBandType(true);
                        }
                    }
                    else
                    {
                        IsWeldJtCruciTjoint = false;
                        // For any type other than "TypeA" or "CruciformFlange", the dropdown stays
                        // hidden with no further initialisation.
                        if (m_type == "TypeA")
                        {
                            InitializeForTypeBandType(false);
                        }
                        else if (m_type == "CruciformFlange")
                        {
                            // "CruciformFlange" details keep the toe dropdown visible whatever the
                            // weld joint category.
                            IsWeldJtCruciTjoint = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the structural detail.
        /// </summary>
        /// <value>
        /// The index of the selection.
        /// </value>
        public int StrIndex
        {
            get
            {
                return m_strdtl;
            }

            set
            {
                m_strdtl = value;
                OnPropertyChanged("StrIndex");
                if (SelectedMainElement != null && SelectedStructuralDetailIndex != -1)
                {
                    // The key of the chosen structural detail pair is applied; -1 means nothing is
                    // chosen, so no update happens.
                    SelectedMainElement.DetailStructureTypeData.SetMainElementIndex(StrElem[SelectedStructuralDetailIndex].Key);
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the hot spot location.
        /// </summary>
        /// <value>
        /// The index of the selection.
        /// </value>
        public int HsIndex
        {
            get
            {
                return m_hsloc;
            }

            set
            {
                m_hsloc = value;
                OnPropertyChanged("HsIndex");
                if (SelectedMainElement != null && SelectedHotSpotLocationIndex != -1)
                {
                    // The key of the chosen hot-spot pair goes to the stress concentration data,
                    // and its value becomes the element's normal stress range.
                    SelectedMainElement.DetailStressConcenSN.SetMainElementIndex(HSElem[SelectedHotSpotLocationIndex].Key);
                    SelectedMainElement.NormalStressRange = HSElem[SelectedHotSpotLocationIndex].Value;
                }
            }
        }

        /// <summary>
        /// Gets or sets HSToe's Distance.
        /// </summary>
        /// <value>
        /// The double.
        /// </value>
        public double? HSToeDist
        {
            get
            {
                return m_HSToeDist;
            }

            set
            {
                // Null is accepted and stored without any range check.
                m_HSToeDist = value;
                OnPropertyChanged("HSToeDist");
            }
        }

        /// <summary>
        /// Gets or sets the index of the selection.
        /// </summary>
        /// <value>
        /// The index of the selection.
        /// </value>
        public int ElemSelectedIndex
        {
            get
            {
                return m_elemselected;
            }

            set
            {
                m_elemselected = value;
                OnPropertyChanged("ElemSelectedIndex");
            }
        }

        #endregion IFatigueAsmentInteractions Interface
    }
}

/*
 * Holds the bindable options and the ruler drawing for the hull girder loads curve view. The
 * scalar flags and axis values only store a value and raise change notification. Each curve check
 * box stores its state, notifies, then calls SetRulerCombinationsSelection with a value type
 * (Before, After or Target) and one or more component names. ShowMidHold and ShowBhdLocations call
 * it with three nulls. DrawRuler reads the first balancing DTO's frames and the frame table
 * singleton, sets the multiruler's frame range and frame segments, sets XMin, XMax and the plot
 * stations, and forces a redraw, so Multiruler must be assigned before it runs.
 */
#region Using Directives

using Csrs.Common.Base;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Logging;
using Csrs.Stage2.Common;
using Csrs.DataModelEntities.Model;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Unity;
using Csrs.CustomControls;
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;

#endregion // Using Directives

namespace Csrs.LoadsModule.ViewModels
{
    public partial class HullGirderLoadsViewModel : BaseViewModel
    {
        /// <summary>
        /// Unlike ShowMidHold and ShowBhdLocations, this and the other plain flags raise
        /// PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsMidOfMidHoldEnabled
        {
            get
            {
                return m_IsMidOfMidHoldEnabled;
            }
            set
            {
                m_IsMidOfMidHoldEnabled = value;
                OnPropertyChanged("IsMidOfMidHoldEnabled");
            }
        }
        public bool IsFatigueSelected
        {
            get
            {
                return m_IsFatigueSelected;
            }
            set
            {
                m_IsFatigueSelected = value;
                OnPropertyChanged("IsFatigueSelected");
            }
        }
        /// <summary>
        /// MinValue and MaxValue are stored independently; nothing here checks that MinValue stays
        /// at or below MaxValue.
        /// </summary>
        public double MinValue
        {
            get
            {
                return m_MinValue;
            }
            set
            {
                m_MinValue = value;
                OnPropertyChanged("MinValue");
            }
        }
        public double MaxValue
        {
            get
            {
                return m_MaxValue;
            }
            set
            {
                m_MaxValue = value;
                OnPropertyChanged("MaxValue");
            }
        }

        public bool AreRulesCalculated
        {
            get
            {
                return m_AreRulesCalculated;
            }
            set
            {
                m_AreRulesCalculated = value;
                OnPropertyChanged("AreRulesCalculated");
            }
        }

        /// <summary>
        /// Auto-property without change notification, so bound controls are not told when a
        /// different item is assigned.
        /// </summary>
        public HullGirderLoadItem ActiveHullGirderLoadItem { get; set; }

        public LoadCaseControlModel LoadCaseControlModel
        {
            // Read-only and returns the shared singleton on each get, so every view model sees the
            // same load case control state.
            get { return LoadCaseControlModel.Instance; }
        }

        public bool IsFatigueEnabled
        {
            get
            {
                return m_IsFatigueEnabled;
            }
            set
            {
                m_IsFatigueEnabled = value;
                OnPropertyChanged("IsFatigueEnabled");
            }
        }

        public bool IsStrengthEnabled
        {
            get
            {
                return m_IsStrengthEnabled;
            }
            set
            {
                m_IsStrengthEnabled = value;
                OnPropertyChanged("IsStrengthEnabled");
            }
        }

        public bool IsButtonEnabled
        {
            get 
            {
                return m_IsButtonEnabled;
            }
            set
            {
                m_IsButtonEnabled = value;
                OnPropertyChanged("IsButtonEnabled");
            }
        }

        /// <summary>
        /// AsEnumerable returns the underlying list typed as a sequence, so readers see later
        /// changes to its contents, but no notification is raised from here when the fields are
        /// replaced.
        /// </summary>
        public IEnumerable<BalancingDTO> BalancingDTOsBeforeAdj { get { return m_BlancingDTOs.AsEnumerable<BalancingDTO>(); } }
        public IEnumerable<BalancingDTO> BalancingDTOsAfterAdj { get { return m_BalancingDTOsAdj.AsEnumerable<BalancingDTO>(); } }

        /// <summary>
        /// The setter does not raise PropertyChanged.
        /// </summary>
        public IUnityContainer Container
        {
            get
            {
                return m_Container;
            }
            set
            {
                m_Container = value;
            }
        }
        public bool IsVBMBeforeChecked
        {
            get
            {
                return m_IsVBMBeforeChecked;

            }
            set
            {
                m_IsVBMBeforeChecked = value;
                OnPropertyChanged("IsVBMBeforeChecked");

                // The order is store, notify, then push the new state into the ruler combinations,
                // so listeners of the property already see the new value when the selection is
                // updated.
                SetRulerCombinationsSelection(ComponentValueType.Before, ComponentNames.VBM, value);
            }
        }

        public bool IsVBMAfterChecked
        {
            get
            {
                return m_IsVBMAfterChecked;
            }
            set
            {
                m_IsVBMAfterChecked = value;
                OnPropertyChanged("IsVBMAfterChecked");

                SetRulerCombinationsSelection(ComponentValueType.After, ComponentNames.VBM, value);
            }
        }

        public bool IsVBMTargetChecked
        {
            get
            {
                return m_IsVBMTargetChecked;
            }
            set
            {
                m_IsVBMTargetChecked = value;
                OnPropertyChanged("IsVBMTargetChecked");

                SetRulerCombinationsSelection(ComponentValueType.Target, ComponentNames.VBM, value);
            }
        }
        public bool IsHBMBeforeChecked
        {
            get
            {
                return m_IsHBMBeforeChecked;
            }
            set
            {
                m_IsHBMBeforeChecked = value;
                OnPropertyChanged("IsHBMBeforeChecked");

                SetRulerCombinationsSelection(ComponentValueType.Before, ComponentNames.HBM, value);
            }
        }
        public bool IsHBMAfterChecked
        {
            get
            {
                return m_IsHBMAfterChecked;
            }
            set
            {
                m_IsHBMAfterChecked = value;
                OnPropertyChanged("IsHBMAfterChecked");

                SetRulerCombinationsSelection(ComponentValueType.After, ComponentNames.HBM, value);
            }
        }

        public bool IsHBMTargetChecked
        {
            get
            {
                return m_IsHBMTargetChecked;
            }
            set
            {
                m_IsHBMTargetChecked = value;
                OnPropertyChanged("IsHBMTargetChecked");

                SetRulerCombinationsSelection(ComponentValueType.Target, ComponentNames.HBM, value);
            }
        }
        public bool IsVSFBeforeChecked
        {
            get
            {
                return m_IsVSFBeforeChecked;
            }
            set
            {
                m_IsVSFBeforeChecked = value;
                OnPropertyChanged("IsVSFBeforeChecked");

                SetRulerCombinationsSelection(ComponentValueType.Before, ComponentNames.VSF, value);
            }
        }
        public bool IsVSFAfterChecked
        {
            get
            {
                return m_IsVSFAfterChecked;
            }
            set
            {
                m_IsVSFAfterChecked = value;
                OnPropertyChanged("IsVSFAfterChecked");

                SetRulerCombinationsSelection(ComponentValueType.After, ComponentNames.VSF, value);
            }
        }
        public bool IsVSFTargetChecked
        {
            get
            {
                return m_IsVSFTargetChecked;
            }
            set
            {
                m_IsVSFTargetChecked = value;
                OnPropertyChanged("IsVSFTargetChecked");
                // The VSF target check box drives two components, VSFPlus and VSFMinus, with the
                // same value, while its Before and After boxes use the single VSF name.
                SetRulerCombinationsSelection(ComponentValueType.Target, ComponentNames.VSFPlus, value);
                SetRulerCombinationsSelection(ComponentValueType.Target, ComponentNames.VSFMinus, value);
            }
        }
        /// <summary>
        /// VL, HSF and HL have no Target box here, and HL and AF have only a Before box.
        /// </summary>
        public bool IsVLBeforeChecked
        {
            get
            {
                return m_IsVLBeforeChecked;
            }
            set
            {
                m_IsVLBeforeChecked = value;
                OnPropertyChanged("IsVLBeforeChecked");

                SetRulerCombinationsSelection(ComponentValueType.Before, ComponentNames.VL, value);
            }
        }
        public bool IsVLAfterChecked
        {
            get
            {
                return m_IsVLAfterChecked;
            }
            set
            {
                m_IsVLAfterChecked = value;
                OnPropertyChanged("IsVLAfterChecked");

                SetRulerCombinationsSelection(ComponentValueType.After, ComponentNames.VL, value);
            }

        }
        public bool IsHSFBeforeChecked
        {
            get
            {
                return m_IsHSFBeforeChecked;
            }
            set
            {
                m_IsHSFBeforeChecked = value;
                OnPropertyChanged("IsHSFBeforeChecked");

                SetRulerCombinationsSelection(ComponentValueType.Before, ComponentNames.HSF, value);
            }
        }

        public bool IsHSFAfterChecked
        {
            get
            {
                return m_IsHSFAfterChecked;
            }
            set
            {
                m_IsHSFAfterChecked = value;
                OnPropertyChanged("IsHSFAfterChecked");

                SetRulerCombinationsSelection(ComponentValueType.After, ComponentNames.HSF, value);
            }
        }

        public bool IsHLBeforeChecked
        {
            get
            {
                return m_IsHLBeforeChecked;
            }
            set
            {
                m_IsHLBeforeChecked = value;
                OnPropertyChanged("IsHLBeforeChecked");

                SetRulerCombinationsSelection(ComponentValueType.Before, ComponentNames.HL, value);
            }

        }
        public bool IsTMBeforeChecked
        {
            get
            {
                return m_IsTMBeforeChecked;
            }
            set
            {
                m_IsTMBeforeChecked = value;
                OnPropertyChanged("IsTMBeforeChecked");

                SetRulerCombinationsSelection(ComponentValueType.Before, ComponentNames.TM, value);
            }
        }
        public bool IsTMAfterChecked
        {
            get
            {
                return m_IsTMAfterChecked;
            }
            set
            {
                m_IsTMAfterChecked = value;
                OnPropertyChanged("IsTMAfterChecked");

                SetRulerCombinationsSelection(ComponentValueType.After, ComponentNames.TM, value);
            }

        }
        public bool IsTMTargetChecked
        {
            get
            {
                return m_IsTMTargetChecked;
            }
            set
            {
                m_IsTMTargetChecked = value;
                OnPropertyChanged("IsTMTargetChecked");

                SetRulerCombinationsSelection(ComponentValueType.Target, ComponentNames.TM, value);
            }
        }
        public bool IsAFBeforeChecked
        {
            get
            {
                return m_IsAFBeforeChecked;
            }
            set
            {
                m_IsAFBeforeChecked = value;
                OnPropertyChanged("IsAFBeforeChecked");

                // The AF check box maps to the component named AFT.
                SetRulerCombinationsSelection(ComponentValueType.Before, ComponentNames.AFT, value);
            }

        }

        public bool CanPlot
        {
            get
            {
                return m_CanPlot;
            }
            set
            {
                m_CanPlot = value;
                OnPropertyChanged("CanPlot");
            }
        }

        public bool ShowMidHold
        {
            get
            {
                return m_ShowMidHold;
            }
            set
            {
                // Returning on an unchanged value skips the full selection refresh that the call
                // with three nulls performs.
                if ( value == m_ShowMidHold ) return;
                m_ShowMidHold = value;
                SetRulerCombinationsSelection(null, null, null);
                OnPropertyChanged("ShowMidHold");
            }
        }

        /// <summary>
        /// DrawRuler dereferences this without a null check once balancing DTOs exist, so it must
        /// be set before the ruler is drawn.
        /// </summary>
        public CsrsMultiRuler Multiruler { get; set; }

        public bool ShowBhdLocations
        {
            get { return m_ShowBhdLocations; }
            set
            {
                if ( value == m_ShowBhdLocations ) return;
                m_ShowBhdLocations = value;
                SetRulerCombinationsSelection(null, null, null);
                OnPropertyChanged( "ShowBhdLocations" );
            }
        }
        #region Ruler
        /// <summary>
        /// This method is used to put the frame locations on the ruler
        /// after getting them from FrameTable
        /// </summary>
        public void DrawRuler()
        {
            m_logger.Log( "Drawing Ruler in HullGirderLoadsViewModel started", Category.Debug, Priority.Medium );
            // With no balancing DTOs, nothing on the ruler is changed and only the two log lines
            // are written.
            if ( m_BlancingDTOs != null && m_BlancingDTOs.Count > 0 )
            {
                // Only the first DTO's Frames list is used. Its first and last entries are read
                // without a check, so it must hold at least one frame.
                var find = new
                {
                    nos = m_BlancingDTOs[ 0 ].Frames
                };

                PrincipleParticularsModel ppModel = PrincipleParticularsModel.Instance;
                FrameTableModel model = FrameTableModel.Instance;

                int Count = 0;
                int newFramesCount = 0;

                CsrsMultiRuler multiruler = Multiruler;
                ppModel = PrincipleParticularsModel.Instance;
                Count = model.Count;

                // An empty frame table returns here, before the closing log message is written.
                if ( Count <= 0 )
                    return;

                // When an FM frame region exists, XMin comes from the first FM region's minimum
                // and the ruler starts one frame before the first DTO frame. For example, DTO
                // frames 10 to 50 give xMin 9. The extra frame is counted in newFramesCount.
                if ( model.Any( x => x.Location == FrameLocations.FM ) )
                {
                    XMin = ( from frames in model
                             where frames.Location == FrameLocations.FM
                             select frames.Region.Min ).First();

                    multiruler.xMin = find.nos[ 0 ] - 1;
                    newFramesCount++;
                }
                else
                {
                    // Without FM, the first region with location A supplies XMin. First throws if
                    // no such region exists, so the frame table must contain an A or FM entry.
                    XMin = ( from frames in model
                             where frames.Location == FrameLocations.A
                             select frames.Region.Min ).First();
                    multiruler.xMin = find.nos[ 0 ];
                }

                // The forward end mirrors the aft end: with an F2 region, XMax takes that region's
                // minimum and the ruler ends one frame after the last DTO frame, for example 51
                // for frames 10 to 50.
                if ( model.Any( x => x.Location == FrameLocations.F2 ) )
                {
                    XMax = ( from frames in model
                             where frames.Location == FrameLocations.F2
                             select frames.Region.Min ).First();
                    multiruler.xMax = find.nos[ find.nos.Count - 1 ] + 1;
                    newFramesCount++;
                }
                else
                {
                    // Without F2, the first region with location F supplies XMax, and First
                    // requires such a region.
                    XMax = ( from frames in model
                             where frames.Location == FrameLocations.F
                             select frames.Region.Min ).First();
                    multiruler.xMax = find.nos[ find.nos.Count - 1 ];
                }

                // The capacity is only a size hint; the loop may add fewer segments than Count
                // plus newFramesCount.
                multiruler.listFramesToBePainted = new List<Frames>( Count + newFramesCount );

                // Set when the segment containing xMax has been added, so the loop stops on the
                // next row and no segments beyond the ruler's end are added.
                bool flag = false;
                foreach ( FrameSpacing spacing in model )
                {
                    double length = spacing.ToFramePosition.Value;
                    int refNo = spacing.ReferenceNo.Value;
                    int refno2 = spacing.FrameNo.Value;


                    if ( flag == true )
                        break;

                    // Rows lying wholly below xMin are skipped. With xMin 9, a row spanning frames
                    // 0 to 5 is skipped and a row spanning 5 to 20 is clipped to 9 to 20.
                    if ( multiruler.xMin > refNo && multiruler.xMin > refno2 )
                        continue;
                    else
                    {
                        if ( multiruler.xMin >= refNo && multiruler.xMin <= refno2 )
                        {
                            refNo = multiruler.xMin;

                        }
                        // With xMax 51, a row spanning 40 to 60 is clipped to 40 to 51 and ends
                        // the loop. Rows between the first and last segment are added unclipped.
                        if ( multiruler.xMax >= refNo && multiruler.xMax <= refno2 )
                        {
                            refno2 = multiruler.xMax;
                            flag = true;
                        }

                        // The segment keeps the row's ToFramePosition as its length even when its
                        // frame numbers were clipped.
                        multiruler.listFramesToBePainted.Add( new Frames( refNo, refno2, length ) );
                    }

                }

                // Rounding to three decimals happens after the segment list is built, so only the
                // published XMin and XMax are rounded.
                XMin = Math.Round( XMin, 3 );
                XMax = Math.Round( XMax, 3 );

                // The plot stations come from the aft and fore perpendiculars of the principal
                // particulars, independent of the frame range set above.
                multiruler.PlotMinStation = Convert.ToDouble( ppModel.AftPerpendicular );
                multiruler.PlotMaxStation = Convert.ToDouble( ppModel.ForePerpendicular );

                // Forcing redraw.
                multiruler.InvalidateVisual();
                // InvalidateVisual only schedules a render, so UpdateLayout follows it to run the
                // layout pass at once with the new range and segments.
                multiruler.UpdateLayout();
            }

            // Reached after a full draw or when there are no balancing DTOs, but not after the
            // empty frame table return.
            m_logger.Log( "Drawing Ruler in HullGirderLoadsViewModel ended", Category.Debug, Priority.Medium );

        }
        #endregion
    }
}

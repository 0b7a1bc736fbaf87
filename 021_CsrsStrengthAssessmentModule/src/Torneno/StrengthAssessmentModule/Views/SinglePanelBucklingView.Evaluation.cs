/*
 * Runs a quick buckling evaluation for panels edited in a WPF window and writes the results back
 * into the view model's panel collection. Evaluate_Click sets the shared ProcessName field and
 * starts two threads. BgforEval puts the buttons and loading label into a busy state. RunEvaluate
 * sends the modified panels through ManagedPanelBuckling and copies each result onto every panel
 * with the same PanelID. Reset validates the current selections and attaches a collection change
 * handler, and the remaining helpers map stiffener profile codes and check stiffener dimensions.
 */
using Csrs.Common.StructuralObjects;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.StrengthAssessmentModule.Views
{
    /// <summary>
    /// Interaction logic for SinglePanelBucklingView.xaml
    /// </summary>
    public partial class SinglePanelBucklingView : Window
    {
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var data = this.DataContext as ViewModels.SinglePanelBucklingViewModel;
        }

        /// <summary>
        /// Sets ProcessName to "Evaluate" before starting BgforEval, because that method picks its
        /// busy-state branch from this value. Both started threads run their work through
        /// Dispatcher.Invoke, so it executes on the UI thread, but the code does not fix which of
        /// the two gets there first. The catch only covers creating and starting the threads; an
        /// exception raised inside either thread does not reach it.
        /// </summary>
        private void Evaluate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ProcessName = "Evaluate";
                EvalBg = new Thread(BgforEval);
                EvalBg.Start();

                Teval = new Thread(RunEvaluate);
                Teval.Start();

            }
            catch (Exception ex)
            {
                MessageBox.Show("Problem While Evaluating Panel Attributes ", "Quick Buckling - Evaluate Panel Attributes", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Put the window into a busy state on the UI thread, because WPF controls may only be
        /// touched from the dispatcher thread. Any ProcessName other than "Evaluate" takes the
        /// update branch, which disables both Update and Reset instead of Evaluate.
        /// </summary>
        private void BgforEval()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (ProcessName == "Evaluate")
                {
                    BtnEvaluate.Content = "Processing ..";
                    BtnEvaluate.IsEnabled = false;
                    LblLoading.Visibility = Visibility.Visible;
                    LblLoading.Content = "Evaluating process in progress.....";
                }
                else
                {
                    BtnUpdate.Content = "Processing ..";
                    BtnUpdate.IsEnabled = false;
                    BtnReset.IsEnabled = false;
                    LblLoading.Visibility = Visibility.Visible;
                    LblLoading.Content = "Update panel attribute  process in progress.....";
                }
            }));
        }
        /// <summary>
        /// The whole evaluation runs inside Dispatcher.Invoke, so the rule engine call and all
        /// result copying happen on the UI thread.
        /// </summary>
        private void RunEvaluate()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                ManagedPanelBuckling QPE = new ManagedPanelBuckling();
                // Configures the engine with flag 1 and the selected model as the load case before
                // any panel data is given to it.
                QPE.setFlag(1);
                QPE.setloadcase((DataContext as SinglePanelBucklingViewModel).SelModel);
                ModifiedPnlList = new List<QuickBucklingModel>();
                // Only panels whose IsModified is true are evaluated, so panels left unchanged
                // since the last evaluation are skipped.
                ModifiedPnlList = (DataContext as SinglePanelBucklingViewModel).QuickBucklingColl.Where(lt => lt.IsModified == true).ToList();
                if ((DataContext as SinglePanelBucklingViewModel).QuickBucklingColl != null && ModifiedPnlList.Count > 0)
                {
                    // Data in, execute, then results out. getResults receives the same list, and
                    // the loop below reads the outputs from those same list items.
                    QPE.setPanelData(ModifiedPnlList,false);
                    QPE.Execute();
                    QPE.getResults(ModifiedPnlList);
                    foreach (var evpnl in ModifiedPnlList)
                    {
                        // Results go to every panel in the collection that shares the evaluated
                        // panel's PanelID, not only the instance that was flagged. This keeps
                        // duplicate rows for one panel consistent.
                        foreach (var panel in (DataContext as SinglePanelBucklingViewModel).QuickBucklingColl.Where(x => x.Panel.PanelID == evpnl.Panel.PanelID).ToList())
                        {
                            panel.CriticalBucklingStressAxial = evpnl.CriticalBucklingStressAxial;
                            panel.MinAxialBucklingStress = evpnl.MinAxialBucklingStress;
                            panel.BucklingStressAxialAdj = evpnl.BucklingStressAxialAdj;
                            panel.ReqMOI = evpnl.ReqMOI;
                            panel.ReqStiffWebDepth = evpnl.ReqStiffWebDepth;
                            panel.ReqStiffWebDepthBending = evpnl.ReqStiffWebDepthBending;
                            panel.ReqStiffFlangeWidthBending = evpnl.ReqStiffFlangeWidthBending;
                            panel.BucklingStressAxialBendingCombined = evpnl.BucklingStressAxialBendingCombined;
                            panel.CriticalBucklingStressBending = evpnl.CriticalBucklingStressBending;
                            panel.MinAxialCombBucklingStress = evpnl.MinAxialCombBucklingStress;
                            panel.ExcessPressureCapBending = evpnl.ExcessPressureCapBending;
                            panel.ReqAddedInertia = evpnl.ReqAddedInertia;
                            panel.ReqThickNessWeb = evpnl.ReqThickNessWeb;
                            // For these selected results a zero from the engine is stored as null,
                            // while a nonzero value is copied as is. For example,
                            // ReqSectionModulus 0 becomes null and 12.5 stays 12.5. The other
                            // properties copy zero through unchanged.
                            if (evpnl.AreaRequiredStfdFromCr == 0)
                                panel.AreaRequiredStfdFromCr = null;
                            else
                                panel.AreaRequiredStfdFromCr = evpnl.AreaRequiredStfdFromCr;
                            if (evpnl.ReqSectionModulus == 0)
                                panel.ReqSectionModulus = null;
                            else
                                panel.ReqSectionModulus = evpnl.ReqSectionModulus;
                            if (evpnl.ReqSectionModulusBending == 0)
                                panel.ReqSectionModulusBending = null;
                            else
                                panel.ReqSectionModulusBending = evpnl.ReqSectionModulusBending;
                            panel.ReqThickNessFlange = evpnl.ReqThickNessFlange;
                            panel.ReqAStiffenerBend = evpnl.ReqAStiffenerBend;
                            panel.ReqAStiffenerBendB = evpnl.ReqAStiffenerBendB;
                            panel.BucklingStressAxialBendingAdj = evpnl.BucklingStressAxialBendingAdj;
                            panel.Cr = evpnl.Cr;
                            panel.Pmin = evpnl.Pmin;
                            panel.PmaCr = evpnl.PmaCr;
                            panel.MsReq = evpnl.MsReq;
                            panel.MsReqHWmm2 = evpnl.MsReqHWmm2;
                            panel.MsReqBFmm2 = evpnl.MsReqBFmm2;
                            if (evpnl.ReqAreaForStfBending == 0)
                                panel.ReqAreaForStfBending = null;
                            else
                                panel.ReqAreaForStfBending = evpnl.ReqAreaForStfBending;
                            if (evpnl.BucklingStressAxialBendingAdjB == 0)
                                panel.BucklingStressAxialBendingAdjB = null;
                            else
                                panel.BucklingStressAxialBendingAdjB = evpnl.BucklingStressAxialBendingAdjB;
                            if (evpnl.ExcessPressureCap == 0)
                                panel.ExcessPressureCap = null;
                            else
                                panel.ExcessPressureCap = evpnl.ExcessPressureCap;
                            panel.ReqAddedInertiaB = evpnl.ReqAddedInertiaB;
                            panel.PmaCrPb = evpnl.PmaCrPb;
                            panel.CrPb = evpnl.CrPb;
                            panel.PminAdjusted = evpnl.PminAdjusted;
                            panel.pressureCap = evpnl.pressureCap;
                            panel.VIReq = evpnl.VIReq;
                            // Clearing the flag means a later Evaluate skips this panel unless it
                            // is edited again.
                            panel.IsModified = false;
                        }
                    }
                }

                Teval.Abort();
                // Update and Reset are only enabled when at least one panel was evaluated. With an
                // empty selection they keep whatever state they had.
                if (ModifiedPnlList.Count > 0)
                {
                    BtnUpdate.IsEnabled = true;
                    BtnReset.IsEnabled = true;
                }
            }));
        }

        /// <summary>
        /// Passes the selected model, cold formed steel property and thickness method to
        /// CommandValidation.Validation. If that call throws, the catch shows the error box, and
        /// Reset is neither disabled nor is the item changed handler attached.
        /// </summary>
        private void ResetButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CommandValidation.Validation((DataContext as SinglePanelBucklingViewModel).SelModel, (DataContext as SinglePanelBucklingViewModel).SelColdFormedSteelProperty, (DataContext as SinglePanelBucklingViewModel).SelThickMethod);
                BtnReset.IsEnabled = false;
                (DataContext as SinglePanelBucklingViewModel).QuickBucklingColl.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(QuickBucklingColl_ItemChanged);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problem While Reset Panel Attributes ", "Quick Buckling - Reset Panel Attributes", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }


        /// <summary>
        /// Maps a four letter profile code to a display name, for example "HOLB" gives "Bulb
        /// Profile". Any code not listed, including null, falls to the default case and returns an
        /// empty string.
        /// </summary>
        string GetProfileType(string _Type)
        {
            string Type = "";
            switch (_Type)
            {
                case "FLAT":
                    Type = "Flat Bar";
                    break;
                case "BTEE":
                    Type = "Built Up Balanced Tee";
                    break;
                case "EANG":
                    Type = "Inverted Equal Angle";
                    break;
                case "LANG":
                    Type = "Inverted Unequal Angle";
                    break;
                case "HOLB":
                    Type = "Bulb Profile";
                    break;
                case "JBLB":
                    Type = "Jumbo Bulb";
                    break;
                case "AOTE":
                    Type = "JBuilt Up Angled TEE";
                    break;
                case "NTEE":
                    Type = "Built Up offset Face";
                    break;
                case "UTEE":
                    Type = "Built Up UnBalanced Tee";
                    break;
                default:
                    break;
            }


            return Type;
        }

        /// <summary>
        /// Maps a short profile code to a StiffenerProfileType. Codes not listed return None.
        /// </summary>
        Common.CommonEntities.Enumeration.StiffenerProfileType GetProfileTypeEnum(string _Type, double hw, double bf)
        {
            Common.CommonEntities.Enumeration.StiffenerProfileType _profileType = Common.CommonEntities.Enumeration.StiffenerProfileType.None;
            switch (_Type)
            {
                case "FB":
                    _profileType = Common.CommonEntities.Enumeration.StiffenerProfileType.FlatPlate;
                    break;
                case "L":
                    // The angle type is chosen by exact equality of web height and flange width.
                    // hw 100 with bf 100 gives EqualAngle, while hw 150 with bf 90 gives
                    // InvertedUnequalAngle.
                    if (hw == bf)
                        _profileType = Common.CommonEntities.Enumeration.StiffenerProfileType.EqualAngle;
                    else
                        _profileType = Common.CommonEntities.Enumeration.StiffenerProfileType.InvertedUnequalAngle;
                    break;
                case "T":
                    _profileType = Common.CommonEntities.Enumeration.StiffenerProfileType.UBalancedTee;
                    break;
                case "L2":
                    _profileType = Common.CommonEntities.Enumeration.StiffenerProfileType.UnequalAngle;
                    break;
                case "Bulb":
                    _profileType = Common.CommonEntities.Enumeration.StiffenerProfileType.HolBulb;
                    break;
                default:
                    break;
            }

            return _profileType;
        }

        private bool CheckNA(double _Value)
        {
            if (_Value.ToString() == "NA")
                return true;
            else
                return false;
        }



        /// <summary>
        /// Checks the required stiffener dimensions for each profile code. T and L need hw, tw, bf
        /// and tf to be nonzero, L2 also needs b1, and Bulb and FB need only hw and tw. Any other
        /// code always passes.
        /// </summary>
        private bool ValidateStiffnerParameter(string _StfType, double hw, double tw, double bf, double tf, double b1, string _panelID)
        {
            bool retVal = true;

            //T profile
            if (_StfType == "T")
            {
                // Only an exact zero fails the check. For example, a T profile with tf 0 fails,
                // while every nonzero value passes.
                if (hw == 0 || tw == 0 || bf == 0 || tf == 0)
                    retVal = false;
            }

            //L profile
            if (_StfType == "L")
            {
                if (hw == 0 || tw == 0 || bf == 0 || tf == 0)
                    retVal = false;
            }

            //Angled Tee
            if (_StfType == "L2")
            {
                if (hw == 0 || tw == 0 || bf == 0 || tf == 0 || b1 == 0)
                    retVal = false;
            }

            //Bulb profile
            if (_StfType == "Bulb")
            {
                if (hw == 0 || tw == 0)
                    retVal = false;
            }

            //Flatbar
            if (_StfType == "FB")
            {
                if (hw == 0 || tw == 0)
                    retVal = false;
            }


            // The message is shown here, once per failing panel, so callers only need to test the
            // returned value. Because MessageBox.Show blocks, this method must run on a thread
            // that can show UI.
            if (retVal == false)
            {
                MessageBox.Show("Stiffener Parameters values must be greater than zero for Panel ID # " + _panelID, "Quick Buckling - Evaluating", MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }

            return retVal;
        }
    }
}

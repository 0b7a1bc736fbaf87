/*
 * Keeps a compartment's editable list of corner points consistent as the user edits it. Each edit
 * to a point's coordinate arrives at one handler, which finds the compartment that owns the edited
 * collection and then works in order: it may add a blank row, clears the input flag on the edited
 * value, and handles each coordinate on its own. For X it reclassifies the first four points
 * against two named frame locations and recomputes a position relative to the model's BrowPos. For
 * Z it refreshes the compartment's vertical extent.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using Csrs.DataModel.Entities;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.BasicDataModule.ViewModels
{


    public partial class CompartmentInformationViewModel : BaseViewModel, INotifyPropertyChanged
    {

        #region Eventhandler

        /// <summary>
        /// Runs for each X, Y or Z edit on a Point3D held in a ThreeDPoints collection; e.Index is
        /// the row that was edited.
        /// </summary>
        void ThreeDPoints_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            double? frland = null;
            double? frweb = null;

            ObservableCollectionExtention<Point3D> TDColl = sender as ObservableCollectionExtention<Point3D>;
            // The compartment whose ThreeDPoints is this same collection, so
            // compoldvalues.ThreeDPoints and TDColl are one list.
            var compoldvalues = m_compartmentInformationModel.CompInfoColl.SingleOrDefault(p => p.ThreeDPoints == TDColl);

            // While a paste or insert is running, no blank row is added.
            if (PasteInProgress != "Paste" && PasteInProgress != "Insert")
            {
                // Entering Z on the last row adds a blank row, up to 22 rows; for example, a Z
                // edit on row 20 of 21 rows makes a 22nd.
                if ((e.Index == TDColl.Count - 1) && TDColl.Count < 22 && ((PropertyChangedEventArgs)e).PropertyName == "Z")
                {
                    Point3D tdtemp = new Point3D();
                    TDColl.Add(tdtemp);

                }
            }

            // X is only cleared for rows above 3, because the X of rows 0 to 3 is classified again
            // below.
            if (e.PropertyName == "X" && e.Index > 3 && TDColl[e.Index].X.UserInput != EnumInputType.None)
            {
                TDColl[e.Index].X.UserInput = EnumInputType.None;
            }
            else if (e.PropertyName == "Y" && TDColl[e.Index].Y.UserInput != EnumInputType.None)
            {
                TDColl[e.Index].Y.UserInput = EnumInputType.None;
            }
            else if (e.PropertyName == "Z" && TDColl[e.Index].Z.UserInput != EnumInputType.None)
            {
                TDColl[e.Index].Z.UserInput = EnumInputType.None;
            }


            #region Validation Red Box

            if (((PropertyChangedEventArgs)e).PropertyName == "X")
            {
                // Rows 0 and 1 are matched against the FRAMELANDING location, and rows 2 and 3
                // against the FRAMEWEB location.
                if (e.Index <= 3)
                {
                    #region Old user input check
                    if (this.Structure != null && this.Structure.Frames != null && this.Structure.Frames.Count > 0)
                    {

                        // Both frames must exist, or neither value is taken.
                        if (this.Structure.Frames.SingleOrDefault(o => o.FrameNumber.ToUpper() == "FRAMELANDING") != null && this.Structure.Frames.SingleOrDefault(o => o.FrameNumber.ToUpper() == "FRAMEWEB") != null)
                        {

                            frland = this.Structure.Frames.SingleOrDefault(o => o.FrameNumber.ToUpper() == "FRAMELANDING").FrameLocationAdjusted.Value;
                            frweb = this.Structure.Frames.SingleOrDefault(o => o.FrameNumber.ToUpper() == "FRAMEWEB").FrameLocationAdjusted.Value;

                        }
                    }

                    // Rounds to three decimals. Convert.ToDecimal of a null gives 0, so after
                    // these lines both values are non-null.
                    frland = Convert.ToDouble(Math.Round(Convert.ToDecimal(frland), 3));
                    frweb = Convert.ToDouble(Math.Round(Convert.ToDecimal(frweb), 3));

                    if (frland != null)
                    {
                        // The classification only runs when StartFrame has a value.
                        int? nooftankbhd = compoldvalues.StartFrame.ModuleValue;
                        if (nooftankbhd != null)
                        {
                            // The checks go in order: a match gives Default, an empty X is filled
                            // with the frame value and marked Default, and any other value is
                            // UserDefined. For example, with frland 12.345, an X of 12.345 is
                            // Default and 13 is UserDefined.
                            if (e.Index == 0 && TDColl[e.Index].X.ModuleValue == frland)
                            {
                                compoldvalues.ThreeDPoints[0].X.UserInput = EnumInputType.Default;
                            }
                            else if (e.Index == 1 && TDColl[e.Index].X.ModuleValue == frland)
                            {
                                compoldvalues.ThreeDPoints[1].X.UserInput = EnumInputType.Default;
                            }
                            else if (e.Index == 0 && TDColl[e.Index].X.ModuleValue == null)
                            {
                                // Fills the empty X with the landing frame location.
                                compoldvalues.ThreeDPoints[0].X.ModuleValue = frland;
                                compoldvalues.ThreeDPoints[0].X.UserInput = EnumInputType.Default;
                            }
                            else if (e.Index == 1 && TDColl[e.Index].X.ModuleValue == null)
                            {
                                compoldvalues.ThreeDPoints[1].X.ModuleValue = frland;
                                compoldvalues.ThreeDPoints[1].X.UserInput = EnumInputType.Default;
                            }
                            else if (e.Index == 0 && TDColl[e.Index].X.ModuleValue != frland)
                            {
                                compoldvalues.ThreeDPoints[0].X.UserInput = EnumInputType.UserDefined;
                            }
                            else if (e.Index == 1 && TDColl[e.Index].X.ModuleValue != frland)
                            {
                                compoldvalues.ThreeDPoints[1].X.UserInput = EnumInputType.UserDefined;
                            }
                        }
                    }

                    if (frweb != null)
                    {
                        // The web rows are only classified when NoOfTWebFrames has a value.
                        int? nofframes = compoldvalues.NoOfTWebFrames.ModuleValue;
                        if (nofframes != null)
                        {
                            if (e.Index == 2 && TDColl[e.Index].X.ModuleValue == frweb)
                            {
                                compoldvalues.ThreeDPoints[2].X.UserInput = EnumInputType.Default;
                            }
                            else if (e.Index == 3 && TDColl[e.Index].X.ModuleValue == frweb)
                            {
                                compoldvalues.ThreeDPoints[3].X.UserInput = EnumInputType.Default;
                            }
                            else if (e.Index == 2 && TDColl[e.Index].X.ModuleValue == null)
                            {
                                // Fills the empty X of row 2 with the web frame location.
                                compoldvalues.ThreeDPoints[2].X.ModuleValue = frweb;
                                compoldvalues.ThreeDPoints[2].X.UserInput = EnumInputType.Default;
                            }
                            else if (e.Index == 3 && TDColl[e.Index].X.ModuleValue == null)
                            {
                                compoldvalues.ThreeDPoints[3].X.ModuleValue = frweb;
                                compoldvalues.ThreeDPoints[3].X.UserInput = EnumInputType.Default;
                            }
                            else if (e.Index == 2 && TDColl[e.Index].X.ModuleValue != frweb)
                            {
                                compoldvalues.ThreeDPoints[2].X.UserInput = EnumInputType.UserDefined;
                            }
                            else if (e.Index == 3 && TDColl[e.Index].X.ModuleValue != frweb)
                            {
                                compoldvalues.ThreeDPoints[3].X.UserInput = EnumInputType.UserDefined;
                            }

                        }
                    }
                    #endregion
                }

                NDataAttribute<double> browPosPoint1 = TDColl[e.Index].BrowPosX;
                // Stores X minus BrowPos for every row, for example 50 - 2 = 48. An empty X gives
                // an empty result.
                double? ppaft = TDColl[e.Index].X.ModuleValue - m_PrincipleParticularsModel.BrowPos.Value;
                browPosPoint1.ModuleValue = ppaft;
            }

            // Warns when Z is entered on the last row of a full list. A row added above moves the
            // last index, so the edit that creates the 22nd row gives no warning.
            if (e.Index == TDColl.Count - 1 && TDColl.Count >= 22 && ((PropertyChangedEventArgs)e).PropertyName == "Z")
            {

                MessageBox.Show("Maximum Range Reached");
            }
            #endregion


            if (((PropertyChangedEventArgs)e).PropertyName == "Z")
            {
                #region Summation of Each Compartment Z position
                compoldvalues.VerticalExtentOfCompartment.Value = Convert.ToDouble(TDColl.Max(p => p.Z.Value));
                // Passes the new extent on after it is stored on the compartment.
                UpdateMaxZ(compoldvalues.VerticalExtentOfCompartment.Value);
                #endregion
            }

        }
        #endregion
    }
}

/*
 * Rebuilds the stiffener sketch from the first row of StiffenerOutput and a set of PMA items
 * picked according to m_sender, then reads the computed dimensions back into output rows.
 * PmaPropertiesInActualShape first clears existing stiffeners and pushes the overall size and PMA
 * values to InternalApplication. It then adds a base stiffener from SelectedStiffener and one
 * section per qualifying PMA item, and lays out the rib plane with the row's spacing.
 * GetStiffenerOutput takes a 14-value result array from InternalApplication and splits it into an
 * actual-shape row and a PMA row.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Helpers;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Resources;
using Csrs.Interfaces;
using Csrs.Modeler.Sketcher;
using Csrs.BasicDataModule.Views;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;


namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// Class Name : StiffenersViewModel.
    /// </summary>
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public void PmaPropertiesInActualShape()
        {
            try
            {
                // These values come from the first output row; if StiffenerOutput is empty the
                // indexing throws and control goes to the catch below.
                double d = StiffenerOutput[0].StiffWidth.Value;
                double w = StiffenerOutput[0].StiffDepth.Value;
                double s = StiffenerOutput[0].Spacing.Value;
                double cw = StiffenerOutput[0].CenterWeb.Value;
                double tf = StiffenerOutput[0].TopFlangeThickness.Value;
                double lw = StiffenerOutput[0].LongWeb.Value;
                ClearAllStiffeners(true);
                m_StiffMode = false;
                isStiffenerModelled = true;
                InternalApplication.UpdateStiffenerSize(d, w);
                InternalApplication.UpdateStiffenerPMA(tf, cw, lw);
                ObservableCollectionExtention<StiffenerModelPMA> lt_litpmaList = new ObservableCollectionExtention<StiffenerModelPMA>();

                StiffenersModel model = null;
                // PMAList.Last() is cast both to StiffenersModel and to PMA, so the last entry
                // must be both types; an empty list or a failed cast is caught below.
                if (m_sender == "Master")
                {
                    model = (StiffenersModel)PMAList.Last();
                    PMA pma = (PMA)PMAList.Last();
                    lt_litpmaList.AddRange(pma.ListOfPMA);
                    GetStiffenerOutput(pma);
                    m_viewport.HideSpecificProfiles(false, StiffenerProfileType.RectHollowBHP);
                }
                else
                {
                    // Non-Master senders keep only items with a positive web and a real
                    // designation; the loop below applies the same filter, so Master items are
                    // filtered there too.
                    lt_litpmaList.AddRange(m_pmaList.Where(p => p.Web.Value > 0d && p.StiffDesignation.Value != "No Stiffener"));
                    if (m_sender == "Project")
                    {
                        model = (StiffenersModel)StiffenersList.Last();
                        this.stiffenersControl = m_unityContainer.Resolve<StiffenerGraphicsView>();
                    }
                    else if (m_sender == "UsrDefined")
                    {
                        // Any sender other than Master and Project leaves model null, and
                        // InsertStiffenerGeometricParameters receives that null.
                        model = null;
                    }
                    m_viewport.HideSpecificProfiles(true, StiffenerProfileType.RectHollowBHP);
                }
                // The base stiffener takes its dimensions from SelectedStiffener before the
                // individual sections are added on it.
                InternalApplication.AddStiffener(SelectedStiffener.Depth.Value,
                    SelectedStiffener.Width.Value,
                    SelectedStiffener.Height.Value, SelectedStiffener.Thickness.Value, SelectedStiffener.CornerRadius.Value, 0d);
                foreach (StiffenerModelPMA li_pmaItem in lt_litpmaList.Where(p => p.Web.Value > 0d && p.StiffDesignation.Value != "No Stiffener"))
                {
                    PmaItemMatcher li_matcher = new PmaItemMatcher();
                    li_matcher.item = li_pmaItem;
                    // SingleOrDefault throws if two project stiffeners match. A null result falls
                    // back to a name match in MasterStiffeners. If both lookups miss, the null
                    // dereference on the next line lands in the catch.
                    StiffenersModel li_Smodel = ProjectStiffeners.SingleOrDefault(li_matcher.IsSameAsPmaItem);

                    if (li_Smodel == null)
                    {
                        li_Smodel = MasterStiffeners.SingleOrDefault(li_matcher.IsSameAsPmaItemByName);
                    }

                    Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType li_ProfileType = (li_Smodel.StifProfileType).ToEnum<Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType>();

                    double[] linktlPosition = null;
                    int ai_DefaultRotate = 90;

                    if (li_pmaItem.IsStiffenerRotated.Value)
                    {
                        li_Smodel.IsStiffenerRotated.Value = true;
                    }
                    else
                    {
                        li_Smodel.IsStiffenerRotated.Value = false;
                    }
                    // Vertical items rotate 270 and sit below centre, and horizontal items sit
                    // above it. With Depth 100 and tf 10, the z offsets are -45 and +45, and y is
                    // the item's web value. Any other orientation keeps rotation 90 and a null
                    // position.
                    if (li_pmaItem.Orientation.ToEnum<EnumOrientation>() == EnumOrientation.Vertical)
                    {
                        ai_DefaultRotate = 270;
                        li_Smodel.IsStiffenerRotated.Value = true;
                        linktlPosition = new double[3] { 0, li_pmaItem.Web.Value, -(SelectedStiffener.Depth.Value / 2d) + tf / 2d };
                    }
                    else if (li_pmaItem.Orientation.ToEnum<EnumOrientation>() == EnumOrientation.Horizontal)
                    {
                        linktlPosition = new double[3] { 0, li_pmaItem.Web.Value, SelectedStiffener.Depth.Value / 2d - tf / 2d };
                    }
                    // For vertical items this overrides the true set above: the stored flag
                    // becomes the inverse of the item's flag, so a rotated item yields false.
                    // Horizontal items keep the copied flag.
                    if (li_pmaItem.Orientation.ToEnum<EnumOrientation>() == EnumOrientation.Vertical && li_pmaItem.IsStiffenerRotated.Value)
                    {
                        li_Smodel.IsStiffenerRotated.Value = (false);
                    }
                    else if (li_pmaItem.Orientation.ToEnum<EnumOrientation>() == EnumOrientation.Vertical && !li_pmaItem.IsStiffenerRotated.Value)
                    {
                        li_Smodel.IsStiffenerRotated.Value = (true);
                    }
                    InternalApplication.AddStiffenerSection(li_ProfileType, li_Smodel.Depth.Value, li_Smodel.Width.Value, li_Smodel.DW.Value, li_Smodel.TW.Value, li_Smodel.LeftThickness.Value, li_Smodel.RightThickness.Value, li_Smodel.TopThickness.Value, li_Smodel.CornerRadius.Value, li_Smodel.BottomThickness.Value, ai_DefaultRotate, li_Smodel.IsStiffenerRotated.Value, false, linktlPosition);
                }

                // Spacing s from the first output row drives the uniform rib list laid out next.
                InternalApplication.SetStiffenerProperties(s, false, false);
                // The rib plane starts half the long web below the origin; for example, lw 200
                // gives z = -100.
                double[] ld_location = new double[] { 0, 0, -lw / 2d };
                double ld_Size = s;

                InternalApplication.NewRibPlaneSpacedUniformList(ld_location);

                InternalApplication.SizeStiffenerSketchPlane();
                InsertStiffenersGraphicsView();

                Dictionary<string, object> d_Parameters = new Dictionary<string, object>();
                // The empty dictionary created above is replaced by the returned one.
                d_Parameters = InternalApplication.GetStiffenerGeometricParameters();
                InsertStiffenerGeometricParameters(model, ld_location, ld_Size, d_Parameters);

            }
            catch (Exception _ex)
            {
                // Any failure in the sequence above stops the remaining steps and is reported with
                // a single status key before being logged.
                ReportStatus("PMAException");
                Logger.Log(_ex, EnumCategory.Application, EnumPriority.Medium);


            }
        }

        /// <summary>
        /// Method to Get Stiffener Output
        /// </summary>
        private void GetStiffenerOutput()
        {
            double d = StiffenerOutput[0].StiffWidth.Value;
            double w = StiffenerOutput[0].StiffDepth.Value;
            double s = StiffenerOutput[0].Spacing.Value;
            double cw = StiffenerOutput[0].CenterWeb.Value;
            double tf = StiffenerOutput[0].TopFlangeThickness.Value;
            double lw = StiffenerOutput[0].LongWeb.Value;
            // Indices 0–5 and 12 describe the actual shape, and indices 6–11 and 13 describe the
            // PMA shape.
            double[] m_result = new double[14];
            InternalApplication.GetStiffenerOutput(ref m_result, null);
            StiffenerOutput stiffenerOutput = new StiffenerOutput();
            stiffenerOutput.StiffWidth = Math.Round(m_result[0], 2);
            stiffenerOutput.StiffDepth =( Math.Round(m_result[1], 2));
            var d1 = stiffenerOutput.StiffDepth.Value;
            // Weight shows the rounded depth value in N2 format, so 12.3456 becomes "12.35". It is
            // "NA" when the last project stiffener is a Slab or RectHollowBHP profile.
            if (StiffenersList.Count > 0)
            {
                var li_StiffenerModel = StiffenersList.Last() as StiffenersModel;

                if (li_StiffenerModel.StifProfileType.ToEnum<StiffenerProfileType>() != StiffenerProfileType.Slab && li_StiffenerModel.StifProfileType.ToEnum<StiffenerProfileType>() != StiffenerProfileType.RectHollowBHP)
                {
                    stiffenerOutput.Weight = d1.ToString("N2");
                }
                else
                {
                    stiffenerOutput.Weight =  "NA";
                }
            }
            // For Master or Import senders the numeric weight replaces any "NA" set just above.
            if (m_sender == "Master" || m_sender == "Import")
            {
                stiffenerOutput.Weight = d1.ToString("N2");
            }
            // Spacing, long web and flange thickness round to one decimal here, while the other
            // values round to two.
            stiffenerOutput.Spacing = Math.Round(m_result[2], 1);
            stiffenerOutput.CenterWeb = Math.Round(m_result[3], 2);
            stiffenerOutput.LongWeb = (Math.Round(m_result[4], 1));
            stiffenerOutput.TopFlangeThickness = Math.Round(m_result[5], 1);
            stiffenerOutput.EffectiveDepth = Math.Round(m_result[12], 2);
            // ActualStiffenerShapeOutput is reset to an empty collection, while the new row is
            // appended to StiffenerOutputs, so earlier rows there stay.
            ActualStiffenerShapeOutput = new ObservableCollection<StiffenerOutput>();
            StiffenerOutputs.Add(stiffenerOutput);

            // The PMA row uses the second half of the array, rounds every value to two decimals
            // and leaves Weight unset.
            StiffenerOutput stiffenerOutput2 = new StiffenerOutput();
            stiffenerOutput2.StiffWidth = Math.Round(m_result[6], 2);
            stiffenerOutput2.StiffDepth = Math.Round(m_result[7], 2);
            stiffenerOutput2.Spacing = Math.Round(m_result[8], 2);
            stiffenerOutput2.CenterWeb = Math.Round(m_result[9], 2);
            stiffenerOutput2.LongWeb = Math.Round(m_result[10], 2);
            stiffenerOutput2.TopFlangeThickness =( Math.Round(m_result[11], 2));
            stiffenerOutput2.EffectiveDepth = Math.Round(m_result[13], 2);
            // PMAStiffenerShapeOutput is reset the same way, while the row is appended to
            // PMAStiffenerOutputs.
            PMAStiffenerShapeOutput = new ObservableCollection<StiffenerOutput>();
            PMAStiffenerOutputs.Add(stiffenerOutput2);
        }
    }
}

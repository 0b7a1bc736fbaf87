/*
 * Saves user-edited stiffener profiles from the window's modified panel list into the shared Root
 * stiffener library and the SQLite store, then sends the panels to the rule-engine panel buckling
 * command. A nested context class holds the owning window and a validation flag. UpdateStiffeners
 * walks each panel and checks and registers up to two stiffener profiles. It swaps "Original"
 * placeholders for the selected types, marks undefined ring and radius values as -1, and saves the
 * project. After the loop it runs the command only if validation passed, then disables Update and
 * Reset and calls Abort on Teval.
 */
using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelModule;
using Ctrls= TORNENO.RuleEngineWrapper.RuleEngineCommand;

namespace Csrs.StrengthAssessmentModule.Views
{
    public partial class SinglePanelBucklingView : Window, INotifyPropertyChanged
    {
        #region Quick_Buckling

        /// <summary>
        /// Carries the state UpdateStiffeners needs: the window whose panels, buttons and Teval it
        /// uses, plus the result of the last stiffener check.
        /// </summary>
        internal sealed class UpdateStiffenersContext
        {
            public SinglePanelBucklingView Owner;
            /// <summary>
            /// Starts false and keeps its value between calls. If no panel has a stiffener to
            /// check, the command step depends on what an earlier call left here.
            /// </summary>
            public bool stfvalidate;

            internal void UpdateStiffeners()
            {
                StiffenersModel m_SelectedStiffener = null;
                Root idmroot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

                // Reused for each serialized profile; only the bytes of the profile being written
                // are used.
                byte[] filebytecollection = null;
                foreach (QuickBucklingModel item in Owner.ModifiedPnlList)
                {
                    // Only a real type is registered. The string must not be "Original", blank or
                    // "0".
                    if (item.StiffenerType1.ToString() != "Original" && item.StiffenerType1.ToString().Trim().Length > 0 && item.StiffenerType1.ToString() != "0")
                    {

                        // A failed check breaks out of the whole loop. The current panel's
                        // placeholder swap and save are skipped, so are all later panels, and with
                        // stfvalidate false the buckling command is not run.
                        stfvalidate = StiffResourceValidation(Owner, item.StiffenerType1.ToString(),item.DimH1,item.DimB1,item.DimTfl1,item.DimTft1,item.DimTw1,item.DimLength1.ToString());
                        if (!stfvalidate)
                            break;

                        m_SelectedStiffener = new StiffenersModel();
                        // The profile type comes from the type string, height and plate thickness,
                        // and it feeds both the name and the description below.
                        var stifprofiletype = GetStiffDetailsType(Owner, item.StiffenerType1.ToString(),item.DimH1,item.DimTft1);
                        m_SelectedStiffener.ProfileType = stifprofiletype;
                        m_SelectedStiffener.ProfileHeight = item.DimH1;
                        m_SelectedStiffener.ProfileFlangeWidth = item.DimB1;
                        m_SelectedStiffener.ProfileFlangeThk = item.DimTfl1;

                        m_SelectedStiffener.ProfileThk = item.DimTw1;
                        m_SelectedStiffener.ProfilePlateThk = item.DimTft1;
                        // The generated name is the duplicate key used below, so two panels with
                        // the same dimensions and type share one library entry.
                        m_SelectedStiffener.ProfileName = GetStiffProfileName(Owner, item.DimH1, item.DimB1, item.DimTft1, item.DimTfl1, stifprofiletype, "");

                        m_SelectedStiffener.ResourceType = Csrs.Common.CommonEntities.Enumeration.ResourceType.PickListLibrary;
                        m_SelectedStiffener.ProfileDatabaseName = "User Defined";
                        m_SelectedStiffener.ProfileDescription = GetDescriptionValue(Owner, stifprofiletype.ToString());
                        m_SelectedStiffener.Country = Csrs.Common.CommonEntities.Enumeration.EnumCountry.International;
                        // Only new profile names are added to the in-memory list and written to
                        // SQLite. A repeat is neither added nor written again.
                        if(!idmroot.StiffenerList.Any(x => x.ProfileName == m_SelectedStiffener.ProfileName))
                        {
                            idmroot.StiffenerList.Add(m_SelectedStiffener);

                            var sqlitedbmgr = DataModelHelper.GetSqliteDBManager();
                            filebytecollection = sqlitedbmgr.FileToByteArray(m_SelectedStiffener);
                            // IsResourceUpdating is true only around the SQLite write of the new
                            // stiffener, marking that a resource update is running.
                            AppGlobal.IsResourceUpdating = true;
                            sqlitedbmgr.UpdateRootData(filebytecollection, typeof(StiffenersModel));
                            AppGlobal.IsResourceUpdating = false;
                        }
                    }
                    // "Original" skips registration above and is replaced here by the panel's
                    // chosen type, so the panel data sent to the command holds that type rather
                    // than the placeholder.
                    if (item.StiffenerType1.ToString() == "Original")
                    {
                        item.StiffenerType1 = item.SelectedStiffenerType11;
                    }

                    // Undefined geometry is stored as -1 for OuterDia, NoRingFrOD, RingFrSurround
                    // and Radius.
                    if (IsUndefinedValue(Owner, item.OuterDia))
                    {
                        item.OuterDia = -1;
                    }

                    if (IsUndefinedValue(Owner, item.NoRingFrOD))
                    {
                        item.NoRingFrOD = -1;
                    }
                    if (IsUndefinedValue(Owner, item.RingFrSurround))
                    {
                        item.RingFrSurround = -1;
                    }
                    if (IsUndefinedValue(Owner, item.Radius))
                    {
                        item.Radius = -1;
                    }
                    // The second stiffener slot gets the same check, registration and placeholder
                    // handling as the first, using its own dimension fields.
                    if (item.StiffenerType2.ToString() != "Original" && item.StiffenerType2.ToString().Trim().Length > 0 && item.StiffenerType2.ToString() != "0")
                    {

                        stfvalidate = StiffResourceValidation(Owner, item.StiffenerType2.ToString(),item.DimH2,item.DimB2,item.DimTfl2,item.DimTft2,item.DimTw2,item.DimLength2.ToString());
                        if (!stfvalidate)
                            break;

                        m_SelectedStiffener = new StiffenersModel();
                        var stifprofiletype = GetStiffDetailsType(Owner, item.StiffenerType2.ToString(),item.DimH2,item.DimTft2);
                        m_SelectedStiffener.ProfileType = stifprofiletype;
                        m_SelectedStiffener.ProfileHeight = item.DimH2;
                        m_SelectedStiffener.ProfileFlangeWidth = item.DimB2;
                        m_SelectedStiffener.ProfileFlangeThk = item.DimTfl2;

                        m_SelectedStiffener.ProfileThk = item.DimTw2;
                        m_SelectedStiffener.ProfilePlateThk = item.DimTft2;
                        m_SelectedStiffener.ProfileName = GetStiffProfileName(Owner, item.DimH2, item.DimB2, item.DimTft2, item.DimTfl2, stifprofiletype, "");

                        m_SelectedStiffener.ResourceType = Csrs.Common.CommonEntities.Enumeration.ResourceType.PickListLibrary;
                        m_SelectedStiffener.ProfileDatabaseName = "User Defined";
                        m_SelectedStiffener.ProfileDescription = GetDescriptionValue(Owner, stifprofiletype.ToString());
                        m_SelectedStiffener.Country = Csrs.Common.CommonEntities.Enumeration.EnumCountry.International;
                        if (!idmroot.StiffenerList.Any(x => x.ProfileName == m_SelectedStiffener.ProfileName))
                        {
                            idmroot.StiffenerList.Add(m_SelectedStiffener);

                            var sqlitedbmgr = DataModelHelper.GetSqliteDBManager();
                            filebytecollection = sqlitedbmgr.FileToByteArray(m_SelectedStiffener);
                            AppGlobal.IsResourceUpdating = true;
                            sqlitedbmgr.UpdateRootData(filebytecollection, typeof(StiffenersModel));
                            AppGlobal.IsResourceUpdating = false;
                        }
                    }
                    if (item.StiffenerType2.ToString() == "Original")
                    {
                        item.StiffenerType2 = item.SelectedStiffenerType22;
                    }
                    // The project and the stiffener resource are saved once per panel inside the
                    // loop, so panels done before a failed check stay saved.
                    ProjectHelper.Save(AppGlobal.CurrentProject.Name.ToString());
                    string projectname = idmroot.Project.Name.ToString();
                    // The resource file path is the project path, a backslash, the project name
                    // and ".csrh1".
                    ProjectHelper.SaveResource(idmroot.Project.Path.ToString() + "\\" + projectname + ".csrh1", "StiffenerResource");
                }

                // This holds the result of the last check made, which is true only if every check
                // in the loop passed, because a failure breaks out at once.
                if (stfvalidate)
                {
                    Ctrls.ManagedPanelBuckling CommandObj = new Ctrls.ManagedPanelBuckling();

                    CommandObj.setFlag(1);
                    CommandObj.setloadcase(GetLoadCaseName(Owner));
                    CommandObj.setProjStiffeners(GetProjStiffeners());
                    // The whole modified list is passed, including panels that had no stiffener
                    // change.
                    CommandObj.setPanelData(Owner.ModifiedPnlList, true);

                    System.Windows.MessageBox.Show("Panel Attributes Updated successfully to Panel DB", "Quick Buckling - Update Attributes", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                }

                // Runs whether or not the update succeeded, so the user cannot resubmit the same
                // edits and any Teval work is stopped.
                Owner.BtnUpdate.IsEnabled = false;
                Owner.BtnReset.IsEnabled = false;
                Owner.Teval.Abort();
            }
        }
        #endregion
    }
}

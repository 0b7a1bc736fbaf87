/*
 * Builds the actual-shape geometry for a multi-stiffener panel in the internal modeling
 * application and passes the generated model on to the result step. The single method reads plate
 * data from the first editor output entry and picks its source models according to m_sender. It
 * then adds longitudinals in two passes, builds the surface and takes the plate bearing point
 * before handing everything to StiffPlateResultProperties. Any exception ends the run by setting
 * an error property value and logging it.
 */
using Csrs.BasicDataModule.Views;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Resources;
using Csrs.Modeler.Sketcher;
using Csrs.StiffenerLibrary;
using Csrs.StiffenerLibrary.Enumerations;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using StiffenerProfileType = Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType;

namespace Csrs.BasicDataModule.ViewModels
{
	public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region ****  MultistiffenerPropertiesInActualShape ****

        /// <summary>
        /// Relies on StiffenerEditorStructureOutput holding at least one entry and on the source
        /// for the current sender already being set; an empty list or a missing source throws and
        /// lands in the catch block.
        /// </summary>
        public void MultistiffenerPropertiesInActualShape()
        {
            try
            {
                IsDialogOpen(true);
                m_StiffMode = false;
                DisableDockableView(true);


                InternalApplication.CreateNewModel();

                #region Common Parameters

                // Only the first output entry is read; any further entries are ignored by this
                // method.
                double modelId = StiffenerEditorStructureOutput[0].ModelId.Value;
                double revisionNumber = StiffenerEditorStructureOutput[0].RevisionNumber.Value;
                double historyId = StiffenerEditorStructureOutput[0].HistoryId.Value;

                double plateLength = StiffenerEditorStructureOutput[0].PlateLength.Value;
                double plateWidth = StiffenerEditorStructureOutput[0].PlateWidth.Value;
                double plateThickness = StiffenerEditorStructureOutput[0].PlateThickness.Value;

                // Only length and width go into the plate outline here; the thickness is applied
                // later through CreateSurfaceGeometry.
                InternalApplication.CreatePlateGeometry(plateLength, plateWidth);

                #endregion Common Parameters

                MultiStiffenerModel multiStiffModels = null;
                StiffenersModel stiffenersModel = null;

                // "Master" draws both models from the last stage-2 entry and hides the navigation
                // pane. "Project" uses MsModel plus the last stiffener of FullModel. Any other
                // sender uses MsModel with no stiffener model, and both of these show the pane.
                if (m_sender == "Master")
                {
                    // The same last stage-2 entry is cast to both types, so it has to be both a
                    // MultiStiffenerModel and a StiffenersModel; otherwise the cast throws and the
                    // catch block handles it.
                    multiStiffModels = (MultiStiffenerModel)Stage2ResourceMSModels.Last();
                    stiffenersModel = (StiffenersModel)Stage2ResourceMSModels.Last();
                    m_viewport.ShowNavigationPane(false, Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType.Custom);
                }
                else
                {
                    if (m_sender == "Project")
                    {
                        multiStiffModels = MsModel;
                        stiffenersModel = FullModel.Stiffeners.Last();
                        MultistiffenerGraphicsView = m_unityContainer.Resolve<StiffenerGraphicsView>();
                    }
                    else
                    {
                        multiStiffModels = MsModel;
                        // A null stiffener model is passed unchanged to StiffPlateResultProperties
                        // at the end.
                        stiffenersModel = null;
                    }

                    m_viewport.ShowNavigationPane(true, Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType.Custom);
                }

                // First pass: each parent stiffener with nonzero width and total height is added
                // as a FLAT profile with its own dimensions and custom-shape flag, so an entry
                // with width 0 is skipped. Its spacing array is ordered 0, pitch length, lateral
                // spacing.
                foreach (var parentStiffModel in multiStiffModels.Stiffeners.Where(p => p.Width != 0 && p.TotalHeight != 0))
                {
                    StiffenersModel stiffeners = Model.Stiffeners.SingleOrDefault(p => p.StiffenerID == parentStiffModel.StiffenerID);
                    StiffenerProfileType stiffenerProfile = parentStiffModel.Stiffeners.ToStiffenerProfileType();
                    InternalApplication.AddCustomLongitudinal(Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType.FLAT,
                                             parentStiffModel.Width,
                                             parentStiffModel.TotalHeight,
                                             parentStiffModel.WebHeight,
                                             parentStiffModel.WebThickness,
                                             parentStiffModel.TopflangeWidth,
                                             parentStiffModel.TopflangeThickness,
                                             parentStiffModel.BottomflangeWidth,
                                             parentStiffModel.BottomflangeThickness,
                                             parentStiffModel.TflangeWidth,
                                             parentStiffModel.TflangeThickness,
                                             parentStiffModel.HasTop,
                                             parentStiffModel.IsCustomShape,
                                             new double[] { 0, parentStiffModel.PitchLength, parentStiffModel.LateralSpacing });
                }

                // Second pass: entries with a stiffener selection are matched to Model.Stiffeners
                // by StiffenerID. SingleOrDefault throws if two share an ID, which ends up in the
                // catch block, while unmatched entries are skipped.
                foreach (var item in multiStiffModels.StiffenersMS.Where(p => p.Stiffeners.Value != null))
                {
                    StiffenersModel stiffeners = Model.Stiffeners.SingleOrDefault(p => p.StiffenerID == item.StiffenerID);

                    if (stiffeners != null)
                    {
                        StiffenerProfileType stiffenerProfile = stiffeners.Stiffeners.ToStiffenerProfileType();
                        // The entry's HasTop is copied onto the matched model stiffener, so the
                        // flag passed below follows the entry.
                        if (item.HasTop)
                        {
                            stiffeners.HasTop.Value = true;
                        }
                        else
                        {
                            stiffeners.HasTop.Value = false;
                        }
                        // Dimensions come from the model stiffener except the T-flange thickness,
                        // which comes from the entry. The custom-shape flag is fixed at false, and
                        // the spacing array is ordered 0, lateral spacing, pitch length.
                        InternalApplication.AddCustomLongitudinal(stiffenerProfile,
                                             stiffeners.Width,
                                             stiffeners.TotalHeight,
                                             stiffeners.WebHeight,
                                             stiffeners.WebThickness,
                                             stiffeners.TopflangeWidth,
                                             stiffeners.TopflangeThickness,
                                             stiffeners.BottomflangeWidth,
                                             stiffeners.BottomflangeThickness,
                                             stiffeners.TflangeWidth,
                                             item.TflangeThickness,
                                             stiffeners.HasTop,
                                             false,
                                             new double[] { 0, item.LateralSpacing, item.PitchLength });
                    }
                }

                InternalApplication.CreateSurfaceGeometry(plateThickness, false, false);

                // Filled in place by GetPlateBearingOnPoint as three coordinates.
                double[] plateBearingOnXYZ = new double[3];

                double plateBearingOn = plateThickness;
                InternalApplication.GetPlateBearingOnPoint(plateBearingOnXYZ);

                // Bsor, SetCommonProperties and the save-model fetch run only after all geometry
                // is built. The dictionary returned by GetSaveGeneratedModel is what
                // StiffPlateResultProperties receives.
                InternalApplication.Bsor();
                SetCommonProperties();
                Dictionary<string, object> saveModel = new Dictionary<string, object>();
                saveModel = InternalApplication.GetSaveGeneratedModel();

                StiffPlateResultProperties(stiffenersModel, plateBearingOnXYZ, plateBearingOn, saveModel);
            }
            catch (Exception ex)
            {
                // On any failure the exception key is set as a property value and the error is
                // logged at high priority. Nothing is rethrown, so callers see no exception.
                SetPropertyValue("MSTFException");
                ExceptionHandler.LogException(ex, EnumCategory.HandledException, EnumPriority.High);
            }
        }

        #endregion
    }
}

/*
 * Tracks web stiffener usage counts, returns to the calling stiffener profile view, chooses the
 * profile drawing control and edits user-defined stiffener rows. Row edits arrive through
 * UserDefinedCollection_ItemChanged. It rebuilds the edited row's description through
 * SetDescription and recomputes per-dimension error messages over the whole collection.
 * SetDescription stamps a row with the currently selected profile type and a user-defined origin
 * before it builds text. Rows added by AddUserDefinedEmptyRow and edited rows therefore follow the
 * selected type. The Description InputType flag separates text the user typed from generated text.
 */
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Controls;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.BasicDataModule.Views;
using Csrs.StiffenerLibrary;
using Infragistics.Windows.DataPresenter;
using Csrs.Common.StructuralObjects;
using System.Windows;
using Csrs.Common.Base;
using Csrs.Common;
using Common = Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.Common.Services;
using Csrs.Common.Interfaces;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region User control removal      
        /// <summary>
        /// Decrements StiffenerCount on the first web stiffener entry whose ResourceID matches. If
        /// no entry matches, nothing changes.
        /// </summary>
        private void RemoveResourceInfoUsinginWebStiff(int iResourceKeyID)
        {

            // The Count check guards the FirstOrDefault below, so webStiff is non-null when it is
            // dereferenced.
            if (WebStiffenersModelEntites.Where(r => r.ResourceID == iResourceKeyID).Count() > 0)
            {
                StiffenersModel webStiff = WebStiffenersModelEntites.Where(r => r.ResourceID == iResourceKeyID).FirstOrDefault();
                int stiffenerCount = webStiff.StiffenerCount;
                webStiff.StiffenerCount = stiffenerCount - 1;
            }
        }
        /// <summary>
        /// Unwraps the attribute's Value and delegates, so callers can pass a model's ResourceID
        /// attribute directly.
        /// </summary>
        private void RemoveWebStiffenerUsage(DataAttribute<int> ResourceID)
        {
            RemoveResourceInfoUsinginWebStiff(ResourceID.Value);
        }

        #endregion User control removal

        #region User control loading
        /// <summary>
        /// Loading counterpart of RemoveWebStiffenerUsage: unwraps the ResourceID value and hands
        /// it to SetResourceInfoUsinginWebStiff.
        /// </summary>
        private void SetWebStiffenerUsage(DataAttribute<int> ResourceID)
        {
            SetResourceInfoUsinginWebStiff(ResourceID.Value);
        }
        #endregion User control loading

        #region Go back to Stiffener Profile
        /// <summary>
        /// Returns to the calling view. If the navigation parameters carry StiffenerProfileValue,
        /// the first element of that list replaces the list in the parameters. That element is also
        /// passed, labelled "Stiffener Profile", to the StiffenerProfile callback before
        /// navigating. Without a navigation context the command does nothing.
        /// </summary>
        private void ExecuteReturnCommand(object param)
        {
            if (m_currentNavContext != null)
            {
                if (m_currentNavContext.Parameters.ContainsKey("StiffenerProfileValue"))
                {
                    // The stored value must be a non-empty List<object>. First throws on an empty
                    // list, and a value of any other type becomes null here and throws on the next
                    // line.
                    var stiffenerProfileValue = m_currentNavContext.Parameters["StiffenerProfileValue"] as List<object>;
                    m_currentNavContext.Parameters["StiffenerProfileValue"] = stiffenerProfileValue.First();
                    // StiffenerProfile must be present and hold an Action<object, object>, because
                    // it is invoked with no null check.
                    var actionCaller = m_currentNavContext.Parameters["StiffenerProfile"] as Action<object, object>;
                    actionCaller("Stiffener Profile", stiffenerProfileValue.First());
                }
                IsActive = false;
                // Navigates back into the caller's region with a new context built from this
                // module and view name and the updated parameters.
                NavigationUtil.NavigateToView(
                                m_navMediator,
                                m_currentNavContext.Caller,
                                m_currentNavContext.RegionName,
                                new CsrsNavigationContext("BasicDataModule", "StiffenersView", m_currentNavContext.Parameters));
            }
        }
        #endregion

        #region Show User Control

        /// <summary>
        /// Resets DMVal to 1.00, then resolves the profile's drawing control from the Unity
        /// container into UserControl. HOLB and UANG share the UANG control. UserDefined, and any
        /// type without a case, leaves UserControl holding whatever control it already had.
        /// </summary>
        private void ResolveUserControl(Common.CommonEntities.Enumeration.StiffenerProfileType sType, string Mode)
        {
            DMVal = 1.00;

            switch (sType)
            {
                case StiffenerProfileType.EANG:
                    UserControl = m_unityContainer.Resolve<InvertedEqualAngle.UserControl1>();
                    break;
                case StiffenerProfileType.UTEE:
                    UserControl = m_unityContainer.Resolve<UTEE>();
                    break;
                case StiffenerProfileType.BTEE:
                    UserControl = m_unityContainer.Resolve<BTEE>();
                    break;
                case StiffenerProfileType.Flat:
                    UserControl = m_unityContainer.Resolve<FlatBar>();
                    break;
                case StiffenerProfileType.HOLB:
                case StiffenerProfileType.UANG:
                    UserControl = m_unityContainer.Resolve<UANG>();
                    break;
                case StiffenerProfileType.JBLB:
                    UserControl = m_unityContainer.Resolve<Csrs.BasicDataModule.Views.BulbProfile>();
                    break;
                case StiffenerProfileType.PMA:
                    UserControl = m_unityContainer.Resolve<PMAView>();
                    break;
                case StiffenerProfileType.NTEE:
                    UserControl = m_unityContainer.Resolve<NTEEView>();
                    break;
                case StiffenerProfileType.AOTE:
                    UserControl = m_unityContainer.Resolve<AOTE_View>();
                    break;
                case StiffenerProfileType.AOFB:
                    UserControl = m_unityContainer.Resolve<AOFBView>();
                    break;
                case StiffenerProfileType.UserDefined:
                    break;
                case StiffenerProfileType.MSTF:
                    UserControl = m_unityContainer.Resolve<MultiStiffernerImage>();
                    break;
                default:
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Handles a property change in a stiffener row. The completeness check reads the last row
        /// of StiffenersModelEntites, while description and InputType updates act on the row at
        /// e.Index. A change to DW, TW, BF or TF rebuilds that row's description and recomputes the
        /// matching error message over every row.
        /// </summary>
        private void UserDefinedCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            StiffenersModel changedItemFromCollection = StiffenersModelEntites.Last();

            StiffenersModel changedItem = StiffenersModelEntites[e.Index];
            // A Flat row counts as complete when DW and TW are above zero. A BTEE row also needs
            // TF and BF above zero. Either case refreshes the file description.
            bool isTFChanged = changedItemFromCollection.StiffenerProfileTypeEnum.Value == Common.CommonEntities.Enumeration.StiffenerProfileType.Flat && changedItemFromCollection.DW.Value > 0 && changedItemFromCollection.TW.Value > 0;
            bool isT2flangebThickness = changedItemFromCollection.StiffenerProfileTypeEnum.Value == Common.CommonEntities.Enumeration.StiffenerProfileType.BTEE && changedItemFromCollection.DW.Value > 0 && changedItemFromCollection.TW.Value > 0 && changedItemFromCollection.TF.Value > 0 && changedItemFromCollection.BF.Value > 0;


            if (isTFChanged || isT2flangebThickness)
            {
                UpdateFileDescription();
            }


            if (e.PropertyName == "DW")
            {
               


                SetDescription(changedItem);

                // Each pass overwrites DWErrorMsg, so the message left after the loop reflects
                // only the last row. For example, rows with DW 150, 0, 200 end with null.
                foreach (StiffenersModel stiffenerModel in StiffenersModelEntites)
                {
                    if (stiffenerModel.DW.Value == 0)
                    {
                        DWErrorMsg = CsrsFrameworkHelper.GetErrorMessage("GE00240");
                    }
                    else
                    {
                        DWErrorMsg = null;
                    }
                }
            }

            if (e.PropertyName == "TW")
            {

                SetDescription(changedItem);

                // As with DW, only the last row decides TWErrorMsg. The BF and TF blocks below
                // follow the same pattern with their own message codes and properties.
                foreach (StiffenersModel stiffenerModel in StiffenersModelEntites)
                {
                    if (stiffenerModel.TW.Value == 0)
                    {
                        TWErrorMsg = CsrsFrameworkHelper.GetErrorMessage("GE00241");
                    }
                    else
                    {
                        TWErrorMsg = null;
                    }
                }

            }

            if (e.PropertyName == "BF")
            {

                SetDescription(changedItem);
                foreach (StiffenersModel stiffenerModel in StiffenersModelEntites)
                {
                    if (stiffenerModel.BF.Value == 0)
                    {
                        B1aErrorMsg = CsrsFrameworkHelper.GetErrorMessage("GE00242");
                    }
                    else
                    {
                        B1aErrorMsg = null;
                    }
                }

            }

            if (e.PropertyName == "TF")
            {

                SetDescription(changedItem);

                foreach (StiffenersModel stiffenerModel in StiffenersModelEntites)
                {
                    if (stiffenerModel.TF.Value == 0)
                    {
                        T1ErrorMsg = CsrsFrameworkHelper.GetErrorMessage("GE00243");
                    }
                    else
                    {
                        T1ErrorMsg = null;
                    }
                }
            }


            // A description edit decides whether the text counts as user input or as the generated
            // default.
            if (e.PropertyName == "Description")
            {

                if (changedItem.StiffenerProfileTypeEnum.Value == StiffenerProfileType.MSTF)
                {
                    // An MSTF row with no description shows the GE00244 message as its display
                    // value, and no text is generated.
                    if (changedItem.Description.Value == null)
                    {
                        changedItem.Description.DisplayValue = CsrsFrameworkHelper.GetErrorMessage("GE00244");
                    }
                    else
                    {
                        _ = changedItem.Description.DisplayValue;
                    }
                }
                else
                {
                    // For other types, clearing the description resets InputType to Default and
                    // regenerates the text through SetDescription.
                    if (changedItem.Description.Value == null)
                    {
                       changedItem.Description.InputType = EnumInputType.Default;
                        SetDescription(changedItem);
                    }

                    if (changedItem.StiffenerProfileTypeEnum.Value == StiffenerProfileType.Flat)
                    {
                        // Compares against the generated Flat form: DW 150 and TW 12 give "150x12
                        // FB". Any other text marks the description as UserInput, and an exact
                        // match restores Default.
                        if (changedItem.Description.Value != Convert.ToString(changedItem.DW.Value) + "x" + Convert.ToString(changedItem.TW.Value) + " FB")
                            changedItem.Description.InputType = EnumInputType.UserInput;
                        else
                            changedItem.Description.InputType = EnumInputType.Default;
                    }

                    if (changedItem.StiffenerProfileTypeEnum.Value == StiffenerProfileType.BTEE)
                    {
                        // The BTEE form is DWxTW+BFxTF followed by " T". For example, 200, 10, 100
                        // and 15 give "200x10+100x15 T". A mismatch sets UserInput, while a match
                        // leaves InputType as it was.
                        if (changedItem.Description.Value != Convert.ToString(changedItem.DW.Value) + "x" + Convert.ToString(changedItem.TW.Value) + "+" + Convert.ToString(changedItem.BF.Value) + "x" + Convert.ToString(changedItem.TF.Value) + " T")
                            changedItem.Description.InputType = EnumInputType.UserInput;
                    }
                }
            }
        }

        /// <summary>
        /// Writes a PMA description into _Stiff in the form DWxTW+BFxTF PMA plus the extra text.
        /// The dimensions come from CurrentStiffenersModel, not from _Stiff itself. InputType is
        /// marked Default so the text counts as generated.
        /// </summary>
        private void SetDescriptionPMA(StiffenersModel _Stiff, string _ExtraDescription)
        {
            _Stiff.Description.Value = CurrentStiffenersModel.DW.Value.ToString() + "x" + CurrentStiffenersModel.TW.Value.ToString() + "+" + CurrentStiffenersModel.BF.Value.ToString() + "x" + CurrentStiffenersModel.TF.Value.ToString() + " PMA" + _ExtraDescription;

            _Stiff.Description.InputType = EnumInputType.Default;
        }

        /// <summary>
        /// Stamps the row with the selected profile type and a user-defined origin. It then calls
        /// GenerateDescription only for a Flat row with nonzero DW and TW, or a BTEE row with all
        /// four dimensions nonzero. Rows of other types keep their current description.
        /// </summary>
        private void SetDescription(StiffenersModel _stiff)
        {
            // Because the selected type is assigned here, the type comparison in the first
            // condition below is always true, and the Flat and dimension checks decide.
            _stiff.StiffenerProfileTypeEnum.Value = SelectedStiffenerProfileType;

            _stiff.CountryOfOrigin.Value = EnumCountry.UserDefined;

            if (_stiff.StiffenerProfileTypeEnum.Value == SelectedStiffenerProfileType && _stiff.DW.Value != 0 && _stiff.TW.Value != 0 && _stiff.StiffenerProfileTypeEnum.Value == StiffenerProfileType.Flat)
            {
                GenerateDescription(_stiff);
            }

            if (_stiff.DW.Value !=0 && _stiff.TW.Value !=0 && _stiff.BF.Value != 0 && _stiff.TF.Value!= 0 && _stiff.StiffenerProfileTypeEnum.Value == StiffenerProfileType.BTEE)
            {
                GenerateDescription(_stiff);
            }
        }

        #region Methods

        /// <summary>
        /// Appends a blank row for the currently selected profile type. Its origin, resource type
        /// and resource type name are all set to user defined, and ProfileTypeName comes from the
        /// enum member's name. Its dimensions keep whatever a new StiffenersModel starts with.
        /// </summary>
        public void AddUserDefinedEmptyRow()
        {
            StiffenersModel aStiff = new StiffenersModel();
            aStiff.CountryOfOrigin.Value = EnumCountry.UserDefined;
            aStiff.StiffenerProfileTypeEnum.Value = SelectedStiffenerProfileType;

            aStiff.ResourceType.Value = ResourceType.UserDefined;
            aStiff.ProfileTypeName.Value = SelectedStiffenerProfileType.ToString();
            aStiff.ResourceTypeName.Value = "User Defined";

            StiffenersModelEntites.Add(aStiff); 
        }

        #endregion
    }
}

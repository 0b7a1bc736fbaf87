using Csrs.Common.Interfaces;
using Csrs.DataModel;
using Csrs.Common.Base;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;
using System;
using Microsoft.Practices.Prism.Events;
using System.ComponentModel;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class PrincipleParticularsViewModel : BaseViewModel
    {
        public void OnBCNotationChanged()
        {
            // Raised first so dependent bindings refresh even though the coefficient is set
            // afterwards.
            notify_PropertyChanged(this, new PropertyChangedEventArgs("LengthEuqalToOrLessThan150m"));

            // Only this notation gets a grab coefficient of 1. Every other notation, including
            // unset, gets 3.
            if ((this.CurrentBasicDataModel.BasicDataGET_Rec.ClassNotation) == EnumClassNotation.IS_AND_SHIP_TYPE_BULKER)
                this.CurrentBasicDataModel.BasicDataGET_Rec.GrabCoefficient = 1;
            else
                this.CurrentBasicDataModel.BasicDataGET_Rec.GrabCoefficient = 3;
        }

        public void OnUnladenGrabWeightChanged()
        {
            OnPropertyChanged("GrabWeight");
            // Raising the error state and then the no-error state forces both transitions, so
            // listeners refresh even when the state was already "no error". Swapping or dropping
            // either call can leave the grab-weight check stale.
            this.CurrentBasicDataModel.BasicDataGET_Rec.OnFormLoadingOrTypeOfShipCom(EnumInputType.There_Is_An_Error);
            this.CurrentBasicDataModel.BasicDataGET_Rec.OnFormLoadingOrTypeOfShipCom(EnumInputType.There_Is_No_Error);
        }

        public override void ConfirmNavigationRequest(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            int? textBoxable = navigationContext.Uri.OriginalString.TryParseToInt();
            int? viewModel = this.CurrentBasicDataModel.GetType().Name.TryParseToInt();

            // A target with no number in its URI, or a number below this model's, counts as a
            // backward move. It is allowed at once and skips the base confirmation.
            if (!textBoxable.HasValue || textBoxable < viewModel)
            {
                this.CurrentBasicDataModel.PropertyChanged += new PropertyChangedEventHandler(notify_PropertyChanged);
                continuationCallback(true);
                return;
            }
            this.CurrentBasicDataModel.IsDisable = false;
            // The handler is added only when IsCancel is 0. Adding it again on repeat
            // confirmations would run each decision-table action once per extra subscription.
            if (IsCancel == 0)
            {
                this.CurrentBasicDataModel.PropertyChanged += new PropertyChangedEventHandler(notify_PropertyChanged);
            }
            base.ConfirmNavigationRequest(navigationContext, continuationCallback);
        }

        public override void OnNavigatedFrom(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            this.CurrentBasicDataModel.BasicGET_IPdata.PropertyChanged -= new PropertyChangedEventHandler(EmBalLoading_PropertyChanged);
            this.CurrentBasicDataModel.BasicDataGET_Rec.PropertyChanged -= new PropertyChangedEventHandler(MaxDensity_PropertyChanged);
            base.OnNavigatedFrom(navigationContext);
        }

        public override void OnNavigatedTo(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            // Data below version 10 reads UnladenGrabWeight from BasicDataGET_Rec and runs the 150
            // m check on BasicGET_IPdata. Later versions swap the two records, so the branches
            // must stay paired.
            if ((int)DataModelManager.Instance.GetVersion() < 10)
            {
                // A zero weight is treated as not entered, so no check runs.
                if (this.CurrentBasicDataModel.BasicDataGET_Rec.UnladenGrabWeight != 0)
                {
                    this.CheckUnladenGrabWeight();
                }
                this.CurrentBasicDataModel.BasicGET_IPdata.NotationAndClassEqualOrLessThan150m();
            }
            else
            {
                if (this.CurrentBasicDataModel.BasicGET_IPdata.UnladenGrabWeight != 0)
                {
                    this.CheckUnladenGrabWeight();
                }
                this.CurrentBasicDataModel.BasicDataGET_Rec.NotationAndClassEqualOrLessThan150m();
            }
            // This runs after the version-specific checks so the form loads with their results
            // already applied.
            this.OnFormLoadingOrTypeOfShipCom();
        }

        public override string this[string columnName]
        {
            get
            {
                var prop = this.CurrentBasicDataModel.GetType().GetProperty(columnName);

                if (prop != null)
                {
                    // A property that does not implement IDataErrorInfo, or is null, reports no
                    // error for this column.
                    var value = prop.GetValue(this.CurrentBasicDataModel, null) as IDataErrorInfo;
                    return value != null ? value.Error : null;
                }

                return null;
            }
            set
            {
                base[columnName] = value;
            }
        }

        private void notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Properties without an entry in the decision table are ignored, so unrelated changes
            // cost only a lookup.
            if (this.m_DecisionTable.ContainsKey(e.PropertyName))
            {
                this.m_DecisionTable[e.PropertyName]();
            }
        }

        private void SetLocalizeResource(string _EnumFile)
        {
            this.m_ResourceProvider = Container.Resolve<IResourceProvider>();
            this.m_ResourceProvider.ResourceSetType = _EnumFile;
        }

        private string GetLocalizeDescription(string _Key)
        {
            // Before SetLocalizeResource has run, descriptions come back empty instead of
            // throwing.
            if (this.m_ResourceProvider != null)
            {
                return this.m_ResourceProvider.ResourceGetString(_Key).ToString();
            }
            return string.Empty;
        }

        private void GetImageSourceForShipandHullType(ShipType sType, HullType hType)
        {
            // Combinations not listed here leave Image unchanged. Bulker_Corrugated ignores the
            // hull type.
            if (sType == ShipType.General && hType == HullType.Single_Side_Skin)
            {
                Image = "/Csrs.BasicDataModule;component/Csrs.Images/BulkCarrier-SingleSkin.png";
            }
            else if (sType == ShipType.General && hType == HullType.Double_Side_Skin)
            {
                Image = "/Csrs.BasicDataModule;component/Csrs.Images/BulkCarrier-DoubleSkin.png";
            }
            else if (sType == ShipType.Bulker_Corrugated)
            {
                Image = "/Csrs.BasicDataModule;component/Csrs.Images/OilTankerwithCorrugatedBulkhead.png";
            }
            else if (sType == ShipType.Tanker_Without_Corrugated && hType == HullType.Two_Longitudinal_Bulkheads)
            {
                Image = "/Csrs.BasicDataModule;component/Csrs.Images/OilTankerwithoutCorrugatedBHD-withtwolongitudinalbhds.png";
            }
            else if (sType == ShipType.Tanker_Without_Corrugated && hType == HullType.Centerline_Bulkhead)
            {
                Image = "/Csrs.BasicDataModule;component/Csrs.Images/OilTankerwithoutCorrugatedBHD-withcenterlinebhd.png";
            }
        }
    }
}

/*
 * Handles navigation, validation lookup, localization and the ship illustration for the principal
 * particulars view model. Property changes raised by the model go through notify_PropertyChanged
 * into m_DecisionTable, so handlers such as OnBCNotationChanged run by property name. That
 * subscription is attached when navigation is confirmed. The indexer reads validation errors from
 * the named model property through reflection. Localized strings need SetLocalizeResource to have
 * resolved a provider first.
 */
using Csrs.Common.Interfaces;
using Csrs.DataModel;
using Csrs.Common;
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
            // Sends a change for LengthEuqalToOrLessThan150m through the decision table, so
            // whatever is registered for that name runs again when the notation changes.
            notify_PropertyChanged(this, new PropertyChangedEventArgs("LengthEuqalToOrLessThan150m"));

            // GRAB notation gives a coefficient of 1, and any other notation value gives 3.
            if (PrincipleParticularModel.BCNotation.Value == EnumClassNotation.GRAB)
                GrabCoefficient = 1;
            else
                GrabCoefficient = 3;
        }

        public void OnUnladenGrabWeightChanged()
        {
            OnPropertyChanged("GrabWeight");
            PrincipleParticularModel.GrabWeight.SetError(PrincipleParticularModel.GrabWeight.Name);
            PrincipleParticularModel.GrabWeight.RemoveError();
        }

        public override void ConfirmNavigationRequest(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            // The workflow positions of the target view and of this model decide whether leaving
            // needs the base confirmation. For example, a target at 2 with the model at 3
            // continues at once, and so does a target with no position.
            int? textBoxable = CsrsManageDependency.GetWorkflowByView(navigationContext.Uri.OriginalString);
            int? viewModel = CsrsManageDependency.GetWorkflowByModel(PrincipleParticularModel.GetType().Name);

            // If the model has no position, the lifted comparison is false. A target that does
            // have a position then goes on to the base confirmation.
            if (!textBoxable.HasValue || textBoxable < viewModel)
            {
                ((INotifyPropertyChanged)PrincipleParticularModel).PropertyChanged += new PropertyChangedEventHandler(notify_PropertyChanged);
                continuationCallback(true);
                return;
            }
            // Subscribes again only when IsCancel is 0, then hands the decision to the base class.
            if (IsCancel == 0)
            {
                ((INotifyPropertyChanged)PrincipleParticularModel).PropertyChanged += new PropertyChangedEventHandler(notify_PropertyChanged);
            }
            base.ConfirmNavigationRequest(navigationContext, continuationCallback);
        }

        public override void OnNavigatedFrom(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            PrincipleParticularModel.EmBalLoading.PropertyChanged -= new PropertyChangedEventHandler(EmBalLoading_PropertyChanged);
            PrincipleParticularModel.MaxDensity.PropertyChanged -= new PropertyChangedEventHandler(MaxDensity_PropertyChanged);
            base.OnNavigatedFrom(navigationContext);
        }

        public override void OnNavigatedTo(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            // The unladen grab weight check is skipped while the weight is still 0.
            if (PrincipleParticularModel.GrabWeight.Value != 0)
            {
                this.CheckUnladenGrabWeight();
            }
            this.OnFormLoadingOrTypeOfShipCom();
        }

        public override string this[string columnName]
        {
            get
            {
                // columnName is looked up as a public property of the model. Unknown names, and
                // values that do not implement IDataErrorInfo, return null, which means no error.
                var prop = PrincipleParticularModel.GetType().GetProperty(columnName);

                if (prop != null)
                {
                    var value = prop.GetValue(PrincipleParticularModel, null) as IDataErrorInfo;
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
            // Names with no entry in m_DecisionTable are ignored, so only registered properties
            // trigger work.
            if (this.m_DecisionTable.ContainsKey(e.PropertyName))
            {
                this.m_DecisionTable[e.PropertyName]();
            }
        }

        private void SetLocalizeResource(string _EnumFile)
        {
            // GetLocalizeDescription returns an empty string until this has run. Each call
            // resolves the provider again and initializes it with the given enum file.
            this.m_ResourceProvider = Container.Resolve<IResourceProvider>();
            this.m_ResourceProvider.Initialize(_EnumFile);
        }

        private string GetLocalizeDescription(string _Key)
        {
            if (this.m_ResourceProvider != null)
            {
                return this.m_ResourceProvider.GetString(_Key).ToString();
            }
            return string.Empty;
        }

        private void GetImageSourceForShipandHullType(ShipType sType, HullType hType)
        {
            // Combinations not listed here leave Image unchanged. The corrugated tanker ignores the
            // hull type.
            if (sType == ShipType.BulkCarrier && hType == HullType.SingleSkin)
            {
                // Paths use the pack-style form /Assembly;component/path, so they resolve to
                // resources inside the Csrs.BasicDataModule assembly.
                Image = "/Csrs.BasicDataModule;component/Csrs.Images/BulkCarrier-SingleSkin.png";
            }
            else if (sType == ShipType.BulkCarrier && hType == HullType.DoubleSkin)
            {
                Image = "/Csrs.BasicDataModule;component/Csrs.Images/BulkCarrier-DoubleSkin.png";
            }
            else if (sType == ShipType.DHOTWithCorr)
            {
                Image = "/Csrs.BasicDataModule;component/Csrs.Images/OilTankerwithCorrugatedBulkhead.png";
            }
            else if (sType == ShipType.DHOTWithoutCorr && hType == HullType.WithTwoLongBHDs)
            {
                Image = "/Csrs.BasicDataModule;component/Csrs.Images/OilTankerwithoutCorrugatedBHD-withtwolongitudinalbhds.png";
            }
            else if (sType == ShipType.DHOTWithoutCorr && hType == HullType.WithCenterlinePlaneBHD)
            {
                Image = "/Csrs.BasicDataModule;component/Csrs.Images/OilTankerwithoutCorrugatedBHD-withcenterlinebhd.png";
            }
        }
    }
}

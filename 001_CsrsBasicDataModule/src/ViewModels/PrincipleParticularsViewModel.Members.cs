using System.Windows;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.DataModelModule;
using Microsoft.Practices.Unity;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// Members of the principal particulars view model that its pieces and the task view model call
    /// and none declares: the drawings marked for redrawing, the screen's texts, the ship and hull
    /// picture, the grab weight and the input types kept in step.
    /// </summary>
    public partial class PrincipleParticularsViewModel
    {
        private string m_image;

        /// <summary>
        /// Incremented while a navigation away is being cancelled.
        /// </summary>
        private int IsCancel;

        /// <summary>
        /// Coefficient of the unladen grab weight: 1 for the GRAB notation, 3 otherwise.
        /// </summary>
        public double GrabCoefficient { get; set; }

        /// <summary>
        /// Picture of the midship section for the ship and hull type.
        /// </summary>
        public string Image
        {
            get { return m_image; }
            set
            {
                m_image = value;
                RaisePropertyChanged("Image");
            }
        }

        /// <summary>
        /// A change of propertyName is shown: the profile, plan and frame drawings are redrawn
        /// from the principal particulars the next time the graphics draw the ship.
        /// </summary>
        private void NotifyProfileMethodProcess(string propertyName)
        {
            _isPrincipleParticularsProfileViewDirty = true;
            _isPrincipleParticularsPlaneViewDirty = true;
            _isPrincipleParticularsFSDirty = true;
            RaisePropertyChanged(propertyName);
        }

        private void SetPrincipleParticularResource(string resourceFile)
        {
            m_ResourceProvider = Container.Resolve<IResourceProvider>();
            m_ResourceProvider.Initialize(resourceFile);
        }

        /// <summary>
        /// The screen's text of key goes to the running application's resources, where its XAML
        /// reads it. No application runs in the tests: the merge is a method of its own, kept out
        /// of line, so that a run without WPF's resource types never compiles it.
        /// </summary>
        private void MergePrincipleParticularResource(string key)
        {
            if (Application.Current != null)
            {
                AddToApplicationResources(key);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddToApplicationResources(string key)
        {
            Application.Current.Resources.MergedDictionaries.Add(GetPrincipleParticularResource(key));
        }

        /// <summary>
        /// The screen's text of key, as a resource dictionary its XAML reads.
        /// </summary>
        private ResourceDictionary GetPrincipleParticularResource(string key)
        {
            var resources = new ResourceDictionary();
            resources[key] = m_ResourceProvider.GetString(key);
            return resources;
        }

        /// <summary>
        /// The picture of the ship and hull type, and for a bulk carrier with the additional class
        /// notation its unladen grab weight.
        /// </summary>
        private void SetGrabWeight(ShipType shipType, HullType hullType)
        {
            GetImageSourceForShipandHullType(shipType, hullType);
            if (shipType == ShipType.BulkCarrier && PrincipleParticularModel.AdditionalCN.Value)
            {
                UnladenGrabWeightValue();
            }
        }

        private void CheckUnladenGrabWeight()
        {
            OnUnladenGrabWeightChanged();
        }

        /// <summary>
        /// On opening the screen, or when the ship type changes, the picture and the grab weight
        /// follow the project's ship and hull type.
        /// </summary>
        private void OnFormLoadingOrTypeOfShipCom()
        {
            HullType hullType = HullType.None;
            if (ModelManager.GetProjectModel() != null && ModelManager.GetProjectModel().HullType.Value.HasValue)
            {
                hullType = ModelManager.GetProjectModel().HullType.Value.Value;
            }
            SetGrabWeight(Csrs.Common.AppContext.Current.ShipType, hullType);
        }

        private void AdditionalClassNotationVisibilityChange(bool isVisible)
        {
            m_UnladenGrabWeightEnabled = isVisible;
            RaisePropertyChanged("UnladenGrabWeightEnabled");
        }

        /// <summary>
        /// The values that follow the rule length: the distance from AE to AP and the block
        /// coefficient.
        /// </summary>
        private void RecalculateDependentValues()
        {
            DistanceFromAEtoAPCalculation();
            BlockCoefficientCalculation();
        }

        /// <summary>
        /// With the block coefficient entered, the moulded displacement is the derived one.
        /// </summary>
        private void CalculateBorMDInputType()
        {
            if (PrincipleParticularModel.BlockCoeff.InputType == EnumInputType.Input && PrincipleParticularModel.MouldedDisp.InputType != EnumInputType.Input)
            {
                PrincipleParticularModel.MouldedDisp.InputType = EnumInputType.Calculated;
            }
        }

        /// <summary>
        /// Takes the project's principal particulars again before the screen is shown.
        /// </summary>
        public void RefreshParameters()
        {
            PrincipleParticularModel = ModelManager.GetPrincipleParticularsModel() ?? PrincipleParticularModel;
            RaisePropertyChanged("PrincipleParticularModel");
        }
    }
}

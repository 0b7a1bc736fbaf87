using Csrs.Common.Base;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// The element attributes screen (registered as "ElementAttributesViewModel"): whether its
    /// add-new area (the element list the user types) is open.
    /// </summary>
    public class ElementAttributesViewModel : BaseViewModel
    {
        private bool m_isAddNewOpen;

        public ElementAttributesViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
            Header = "Element Attributes";
        }

        public bool IsAddNewOpen
        {
            get { return m_isAddNewOpen; }
            set { m_isAddNewOpen = value; RaisePropertyChanged("IsAddNewOpen"); }
        }
    }
}

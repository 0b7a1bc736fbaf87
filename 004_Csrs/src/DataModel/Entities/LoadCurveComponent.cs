/*
 * Describes one component of a load curve: its name, value type, units and list of values, plus a
 * Selected flag whose setter raises change notification so bound views can follow it.
 */
using Csrs.Common;
using Csrs.Common.Base;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    public class LoadCurveComponent : BaseItem
    {
        private bool m_Selected;


        public bool Selected
        {
            get
            {
                return m_Selected;
            }
            set
            {
                m_Selected = value;
                OnPropertyChanged("Selected");
            }

        }

        public ComponentNames Name { get; set;}

        public ComponentValueType Type { get; set;}

        public UnitTypes Units { get; set;}

        public ObservableCollection<double> values { get; set; }

        public LoadCurveComponent()
        {
        }
    }

}

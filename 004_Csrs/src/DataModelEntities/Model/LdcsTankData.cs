/*
 * Carries one tank's cargo and ballast data for a load case, as stored under an integer key in
 * LoadCaseData's ldcsTankDataMap. Every setter stores its value and then raises a change
 * notification under the property's own name, even when the value is unchanged. The class does no
 * validation and keeps no rule between its flags, so a tank may be marked cargo, ballast, slop and
 * fore peak at once.
 */
using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model
{
    public class LdcsTankData : BaseItem
    {
        /// <summary>
        /// The tank's id; the class does not check it against the key it is stored under in
        /// ldcsTankDataMap.
        /// </summary>
        private int tank_id;
        /// <summary>
        /// Mass and density are single-precision floats with no unit or range check; zero or
        /// negative values are stored as given.
        /// </summary>
        private float cargoMass;
        private float cargoDensity;
        private bool isCargo;
        private bool isCargoBallast;
        /// <summary>
        /// An integer status id rather than an enum, so any value is accepted.
        /// </summary>
        private int cargoLoadStatus;
        private bool isBallast;
        private bool isForePeak;
        private bool isSlop;
        /// <summary>
        /// Kept apart from isBallast: a tank can be flagged ballast and ballast-empty together,
        /// since nothing ties the two.
        /// </summary>
        private bool isBallastEmpty;

        /*
        * gets the tank ID.
        */
        public int TankId
        {
            get
            {
                return tank_id;
            }
            set
            {
                tank_id = value;
                // The name passed must match the property name exactly, or listeners keyed on
                // TankId will not see the change.
                NotifyPropertyChanged("TankId");
            }
        }

        /*
        * gets the tank cargo mass.
        */
        public float CargoMass
        {
            get
            {
                return cargoMass;
            }
            set
            {
                cargoMass = value;
                NotifyPropertyChanged("CargoMass");
            }
        }

        /*
        * gets the tank cargo density.
        */
        public float CargoDensity
        {
            get
            {
                return cargoDensity;
            }

            set
            {
                cargoDensity = value;
                NotifyPropertyChanged("CargoDensity");
            }
        }

        /*
        * get is cargo flag.
        */
        public bool IsCargo
        {
            get
            {
                return isCargo;
            }
            set
            {
                isCargo = value;
                NotifyPropertyChanged("IsCargo");
            }
        }

        /*
        * get is cargoBallast flag.
        */
        public bool IsCargoBallast
        {
            get
            {
                return isCargoBallast;
            }
            set
            {
                isCargoBallast = value;
                NotifyPropertyChanged("IsCargoBallast");
            }
        }

        /*
        * get is ballast flag.
        */
        public bool IsBallast
        {
            get
            {
                return isBallast;
            }
            set
            {
                isBallast = value;
                NotifyPropertyChanged("IsBallast");
            }
        }

        /*
        * get is forepeak flag.
        */
        public bool IsForePeak
        {
            get
            {
                return isForePeak;
            }
            set
            {
                isForePeak = value;
                NotifyPropertyChanged("IsForePeak");
            }
        }

        /*
        * get is slop flag.
        */
        public bool IsSlop
        {
            get
            {
                return isSlop;
            }
            set
            {
                isSlop = value;
                NotifyPropertyChanged("IsSlop");
            }
        }


        /*
        * get is ballast empty flag.
        */
        public bool IsBallastEmpty
        {
            get
            {
                return isBallastEmpty;
            }
            set
            {
                isBallastEmpty = value;
                NotifyPropertyChanged("IsBallastEmpty");
            }
        }

        /*
        * get the cargo load status id.
        */

        public int CargoLoadStatus
        {
            get
            {
                return cargoLoadStatus;
            }
            set
            {
                cargoLoadStatus = value;
                NotifyPropertyChanged("CargoLoadStatus");
            }
        }

    }
}

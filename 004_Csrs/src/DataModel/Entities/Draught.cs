/*
 * Holds a set of draught values, each as a DataAttribute<double> registered on the BaseItem with a
 * name, the shared ValidateData callback and the DraughtLong unit constant. The ballast, heavy
 * ballast, normal ballast and scantling draughts come from the caller through the constructor, are
 * exposed read-only and are left out of JSON. The full load, part load, harbour testing, HomoLoad
 * and AltLoad draughts are settable and serialized. A rule calculator reaches the object through
 * Accept, which hands it to the calculator's Calculate overload for Draught.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
using System;
using Newtonsoft.Json;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// [Serializable] concerns the CLR serializer, while JSON output is shaped separately by the
    /// JsonIgnore attributes on the read-only properties.
    /// </summary>
    [Serializable]
    public class Draught : BaseItem
    {
        private DataAttribute<double> m_tsc;
        private DataAttribute<double> m_tscFullLoad;
        private DataAttribute<double> m_tscPartLoad;
        private DataAttribute<double> m_tbal;  //Ballast
        private DataAttribute<double> m_tscFp; //Harbour Testing DraftLine
        private DataAttribute<double> m_tscHomoLoad;//Homo Load DraughtLine

        private DataAttribute<double> m_tscAltLoad;//Alt Load DraughtLine
        private DataAttribute<double> m_tbalh;
        private DataAttribute<double> m_tbaln;

        /// <summary>
        /// Registration comes first, with the calculated draughts marked EnumInputType.Calculation
        /// and the others using the default input type; the assignments at the end then set the
        /// four constructor-supplied fields.
        /// </summary>
        public Draught(DataAttribute<double> tbal, DataAttribute<double> tbalh, DataAttribute<double> tbaln, DataAttribute<double> tsc)
        {
            m_tbal = this.RegisterNewProperty<double>("BallastDraught",
                ValidateData, MetricConstant.DraughtLong, inputType: EnumInputType.Calculation);
            m_tbalh = this.RegisterNewProperty<double>("HeavyBallastLoadDraught",
                            ValidateData, MetricConstant.DraughtLong, inputType: EnumInputType.Calculation);
            m_tbalh = this.RegisterNewProperty<double>("NormalBallastLoadDraught",
                            ValidateData, MetricConstant.DraughtLong, inputType: EnumInputType.Calculation);
            m_tsc = this.RegisterNewProperty<double>("ScantlingDraught",
                ValidateData, MetricConstant.DraughtLong, inputType: EnumInputType.Calculation);

            m_tscFullLoad = this.RegisterNewProperty<double>("FullLoadDraught",
                ValidateData, MetricConstant.DraughtLong);
            m_tscPartLoad = this.RegisterNewProperty<double>("PartLoadDraught",
                ValidateData, MetricConstant.DraughtLong);
            m_tscFp = this.RegisterNewProperty<double>("HarbourTestingDraught",
                ValidateData, MetricConstant.DraughtLong);
            m_tscAltLoad = this.RegisterNewProperty<double>("AltLoadDraught",
               ValidateData, MetricConstant.DraughtLong);
            m_tscHomoLoad = this.RegisterNewProperty<double>("HomoLoadDraught",
                ValidateData, MetricConstant.DraughtLong);


            // The passed-in attributes replace the field values, so the getters return the
            // caller's objects, and a null argument makes the matching property null.
            m_tbal = tbal;
            m_tbalh = tbalh;
            m_tsc = tsc;
            m_tbaln= tbaln;
        }

        /// <summary>
        /// Read-only and kept out of JSON because its value is supplied through the constructor.
        /// </summary>
        [JsonIgnore]
        public DataAttribute<double> ScantlingDraught { get { return m_tsc; } }
        /// <summary>
        /// The setter takes any value, including null, and replaces the attribute registered in the
        /// constructor.
        /// </summary>
        public DataAttribute<double> FullLoadDraught
        {
            get
            {
                return m_tscFullLoad;
            }
            set
            {
                m_tscFullLoad = value;
            }
        }

        public DataAttribute<double> PartLoadDraught
        {
            get
            {
                return m_tscPartLoad;
            }
            set
            {
                m_tscPartLoad = value;
            }
        }
        [JsonIgnore]
        public DataAttribute<double> BallastDraught { get { return m_tbal; } }
        public DataAttribute<double> HarbourTestingDraught
        {
            get
            {
                return m_tscFp;
            }
            set
            {
                m_tscFp = value;
            }
        }

        public DataAttribute<double> HomoLoadDraught 
        { 
            get
            {
                return m_tscHomoLoad;
            }
            set
            {
                m_tscHomoLoad = value;
            }
        }

        public DataAttribute<double> AltLoadDraught
        {
            get
            {
                return m_tscAltLoad;
            }
            set
            {
                m_tscAltLoad = value;
            }
        }
        /// <summary>
        /// Like BallastDraught, this is constructor-supplied, read-only and not serialized to JSON.
        /// </summary>
        [JsonIgnore]
        public DataAttribute<double> HeavyBallastLoadDraught { get { return m_tbalh; } }

        [JsonIgnore]
        public DataAttribute<double> NormalBallastLoadDraught { get {return m_tbaln; } }
        /// <summary>
        /// Lets a calculator run its Calculate overload for Draught on this instance, so the
        /// calculation logic stays in the calculator and not here.
        /// </summary>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.Calculate(this);
        }
    }
}

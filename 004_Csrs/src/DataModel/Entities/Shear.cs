/*
 * Gathers a section's hull girder shear data: shear information per ShearDistributionType, the
 * L/B/H input model, shear capacity per design load scenario, shear sectional properties and a
 * shear force tree component. After construction only the input model exists; the other four
 * members are null until a caller assigns them.
 */
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    public class Shear : BaseItem
    {
        /// <summary>
        /// Each distribution type maps to one observable collection of ShearInformation entries.
        /// </summary>
        private Dictionary<ShearDistributionType, ObservableCollectionExtention<ShearInformation>> m_shearInfo;

        public Dictionary<ShearDistributionType, ObservableCollectionExtention<ShearInformation>> ShearInfo
        {
            get { return m_shearInfo; }
            set { m_shearInfo = value; }
        }

        private LBHInputInformationModel m_lbhInputInfo;

        /// <summary>
        /// The setter only stores the reference and does not call SetParent, so a model assigned
        /// here later is not parented by this class as the constructor's is.
        /// </summary>
        public LBHInputInformationModel LbhInputInfo
        {
            get { return m_lbhInputInfo; }
            set { m_lbhInputInfo = value; }
        }

        /// <summary>
        /// Keyed by EnumDesignLoadScenario, with one capacity model per scenario.
        /// </summary>
        private ObservableDictionary<EnumDesignLoadScenario, ShearCapacityModel> m_sectionShearCapacity;

        public ObservableDictionary<EnumDesignLoadScenario, ShearCapacityModel> SectionShearCapacity
        {
            get { return m_sectionShearCapacity; }
            set { m_sectionShearCapacity = value; }
        }

        private HGShearSectionalProperties m_shearSectionalPpt;

        public HGShearSectionalProperties ShearSectionalPpt
        {
            get { return m_shearSectionalPpt; }
            set { m_shearSectionalPpt = value; }
        }

        private TreeComponent m_shearForce;

        public TreeComponent ShearForce
        {
            get { return m_shearForce; }
            set { m_shearForce = value; }
        }

        public Shear()
        {
            m_shearInfo = null;
            // The L/B/H input model is built eagerly, with this instance as its owner (parent).
            // Its inputs start empty: the add-in settings file (GeomPropShear) it was read from
            // is no part of this program.
            m_lbhInputInfo = new LBHInputInformationModel();
            SetParent(m_lbhInputInfo);
            m_sectionShearCapacity = null;
            m_shearSectionalPpt = null;
        }
    }
}

namespace Csrs.DataModel.Entities
{
    using System;
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.StructuralObjects;
 
    /// <summary>
    /// Class to store ExternalTank Model and its properties.
    /// </summary>
    public class ExternalTankModel : BaseItem
    {
        /// <summary>
        /// Constructor of ExternalTankModel
        /// </summary>
        public ExternalTankModel()
        {
        }

        /// <summary>
        /// Member variable to store the last update timestamp.
        /// </summary>
        private DateTime m_lastUpdateTS;

        /// <summary>
        /// Member variable to store externaltank records
        /// </summary>
        private ObservableCollectionExtention<ExternalTankInformation> m_externalTankCollection;

        /// <summary>
        /// Gets or sets externaltank record to load from database
        /// </summary>
        public ObservableCollectionExtention<ExternalTankInformation> ExternalTankCollection
        {
            get
            {
                return m_externalTankCollection;
            }
            set
            {
                // Unlike the element attributes model, the new collection is not registered for
                // dependent validation.
                m_externalTankCollection = value;
            }
        }


        /// <summary>
        /// Overriding last update timestamp of the model so that a timestamp
        /// earlier than now is replaced by the current time while the container is available.
        /// </summary>
        public override DateTime LastUpdateTS
        {
            get
            {
                return m_lastUpdateTS;
            }
            set
            {
                m_lastUpdateTS = value;
                // A future timestamp is kept as given; one earlier than now becomes the current
                // time only while the container exists, so loading before setup keeps stored
                // values.
                if (DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0 && !CsrsFrameworkHelper.IsUnityContainerIsNull())
                {
                    m_lastUpdateTS = DateTime.Now;
                }
            }
        }

    }// End of the class ExternalTankModel
} // End of the namespace Csrs.DataModel.Entities

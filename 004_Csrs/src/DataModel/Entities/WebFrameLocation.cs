/*
 * Records where one web frame sits: the web frame space it belongs to, its web frame and frame
 * numbers, an offset and its X distance from AE. The constructor marks the item as the MODS model
 * type and registers all five values with the base class, each checked by ValidateData. The
 * property setters only swap the attribute objects and raise no change notification.
 */
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    public class WebFrameLocation : BaseItem
    {

        private DataAttribute<int> m_webFrameSpaceID;
        private DataAttribute<int> m_webFrameNumber;
        private DataAttribute<int> m_frameNumber;
        private DataAttribute<double> m_offset;
        private DataAttribute<double> m_xDistanceFromAE;
        /// <summary>
        /// Apart from the model type, a new location holds each value exactly as
        /// RegisterNewProperty creates it.
        /// </summary>
        public WebFrameLocation()
        {
            base.ModelType = EnumModelType.MODS;
            // This is the only one of the five registered with a null display label.
            m_webFrameSpaceID = base.RegisterNewProperty<int>("WebFrameSpaceID", this.ValidateData, null);
            m_webFrameNumber = base.RegisterNewProperty<int>("WebFrameNumber", this.ValidateData, "Web Frame Number");
            m_frameNumber = base.RegisterNewProperty<int>("FrameNumber", this.ValidateData, "Frame Number");
            m_offset = base.RegisterNewProperty<double>("Offset", this.ValidateData, "Offset");
            m_xDistanceFromAE = base.RegisterNewProperty<double>("XDistanceFromAE", this.ValidateData, "X Distance From AE");
        }

        /// <summary>How many spacing rows bounding this location were deleted.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int DeleteCount { get; set; }

        /// <summary>
        /// The setter stores the new object without raising a notification, so anything holding the
        /// previous attribute keeps seeing the old one.
        /// </summary>
        public DataAttribute<int> WebFrameSpaceID
        {
            get { return m_webFrameSpaceID; }
            set { m_webFrameSpaceID = value; }
        }

        /// <summary>
        /// Get or Set the Web frame number
        /// </summary>
        public DataAttribute<int> WebFrameNumber
        {
            get { return m_webFrameNumber; }
            set { m_webFrameNumber = value; }
        }
        /// <summary>
        /// Get or Set the Frame number
        /// </summary>
        public DataAttribute<int> FrameNumber
        {
            get { return m_frameNumber; }
            set { m_frameNumber = value; }
        }
        /// <summary>
        /// Get or Set the Offset
        /// </summary>
        public DataAttribute<double> Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }
        /// <summary>
        /// Get or Set the XDistance From AE.
        /// </summary>
        public DataAttribute<double> XDistanceFromAE
        {
            get { return m_xDistanceFromAE; }
            set { m_xDistanceFromAE = value; }
        }
    }
}

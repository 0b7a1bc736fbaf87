using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Entity for a stiffener profile section, with its id and name each registered as a validated
    /// data attribute.
    /// </summary>
    public class StiffenerProfile : BaseItem
    {
        private DataAttribute<Int32> m_profileID;
        private DataAttribute<String> m_profileName;

        public StiffenerProfile() : base()
        {
            // Both properties are registered with an empty display label, unlike the labelled
            // dimensions of the end-connection detail.
            m_profileID = RegisterNewProperty<Int32>(nameof(ProfileID), ValidateData, "");
            m_profileName = RegisterNewProperty<String>(nameof(ProfileName), ValidateData, "");
        }

        /// <summary>
        /// Profile section id.
        /// </summary>
        public DataAttribute<Int32> ProfileID
        {
            get => m_profileID;
            // Replacing the attribute swaps out the registered instance, so the new object is not
            // the one created in the constructor.
            set => m_profileID = value;
        }

        /// <summary>
        /// Profile section name.
        /// </summary>
        public DataAttribute<String> ProfileName
        {
            get => m_profileName;
            set => m_profileName = value;
        }
    
        // The class and root offsets of the profile the modeler reads and writes.
        public EnumInputType StiffenerClassType { get; set; }
        public int XDist { get; set; }
        public int YDist { get; set; }
        public int ZDist { get; set; }
        // Members the modeler reads.
        public FrameType? RejectedLProfileFrame { get; private set; }
        public void Reject_L_Profile(FrameType frameSpacing) => RejectedLProfileFrame = frameSpacing;
    }
}

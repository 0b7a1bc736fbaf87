using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Resource key (or plain label) of an enum member; combo boxes and ToLocalize read it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class LocalizeAttribute : Attribute
    {
        public LocalizeAttribute(string description)
        {
            Description = description;
        }

        /// <summary>
        /// A member offered only for one ship type.
        /// </summary>
        public LocalizeAttribute(string description, ShipType shipType)
            : this(description)
        {
            ShipType = shipType;
        }

        /// <summary>
        /// The ship type the member belongs to, or null for every type.
        /// </summary>
        public ShipType? ShipType { get; private set; }

        /// <summary>
        /// The key or label given to the enum member.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>The text under the name the yielding screen reads it by.</summary>
        public string Key => Description;
        public string Value => Description;
        public string text => Description;

        public static implicit operator string(LocalizeAttribute attribute)
        {
            return attribute == null ? null : attribute.Description;
        }
    }
}

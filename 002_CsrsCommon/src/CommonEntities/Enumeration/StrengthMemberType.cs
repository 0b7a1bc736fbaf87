namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Enum for DB StrenghtMember Enumeration
    /// </summary>
    public enum StrengthMemberType
    {
        /// <summary>
        /// Members take implicit values 0 to 3 in order, so a new member belongs after None to keep
        /// existing numbers.
        /// </summary>
        LongitudinalStrength,
        TransverseStrength,
        VerticalStrength,
        None
    }
}

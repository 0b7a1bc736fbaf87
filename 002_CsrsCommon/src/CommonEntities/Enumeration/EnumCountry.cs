namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumCountry
    {
        /// <summary>
        /// UserDefined is last, so adding a country before it shifts its ordinal.
        /// </summary>
        [Localize("Chinese")]
        Chinese,
        [Localize("European")]
        European,
        [Localize("Japanese")]
        Japanese,
        [Localize("Korean")]
        Korean,
        [Localize("UserDefined")]
        UserDefined,
        // No country: never listed (the stiffener library screen leaves it out).
        [Localize("None")]
        NoneCountry,
        // Canada (its PMA stiffeners may be given in inches).
        Canada,
        // The hull profiles' catalogue (HP).
        HP,
        // A stiffener the user entered in SI units: a user-defined one.
        SI = UserDefined,
        Input = UserDefined
    }
}

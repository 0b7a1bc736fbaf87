namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum StiffenerProfileType
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not a profile. LANG, NANG, HOLB, JBLB and None carry no
        /// Localize attribute, so they have no label key from this enum. None is 15.
        /// </summary>
        [Localize("Flat Bar")]
        FLAT = 1,

        [Localize("Built Up Balanced Tee")]
        BTEE,

        [Localize("Built Up Unbalanced Tee")]
        UTEE,

        [Localize("Built Up offset Face")]
        NTEE,

        [Localize("Built Up Angled Tee")]
        AOTE,

        [Localize("Built Up Angled Offset Face")]
        AOFB,

        [Localize("Permanent Means of Access (PMA)")]
        PMA,

        [Localize("MultiStiffener")]
        MSTF,

        [Localize("Inverted Equal Angle")]
        EANG,

        LANG,

        [Localize("Inverted Unequal Angle")]
        UANG,

        NANG,

        HOLB,

        JBLB,

        None,
        // Members the data-model entities use.
        AngelBulb,
        Bulb,
        Edge,
        Flat = FLAT,
        IonIFlange,
        LSection,
        NotSelected,
        Triangle,
        Web,
        tTT,
        wWW,
        // Members the rule engine uses.
        ANGLE_AND_HP,
        AngleBar,
        DE_bulb_angle,
        FB,
        FLATBAR,
        FlatBar,
        FlatBar_HullGirders,
        Flatbar,
        HP_HULL,
        HP_LGROOVE,
        HP_WELBD,
        L,
        L_DASH,
        L_bulb,
        OptimizedBulb,
        PROJECTING_ANGLE,
        PROJECTING_FB,
        PROJECTING_T,
        StudStiffenedPlate,
        T_DASH,
        T_profile
    }
}

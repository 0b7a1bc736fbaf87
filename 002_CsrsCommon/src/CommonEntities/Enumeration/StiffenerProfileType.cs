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
        IonIFlange,
        LSection,
        NotSelected,
        Triangle,
        Web,
        tTT,
        wWW,
        // Members the non-rule calculations use.
        TFlatBar,
        T13,
        // Members the rule formulas use.
        [Localize("None")]
        NONE,
        [Localize("None")]
        FlatBar,
        [Localize("None")]
        BflFlatBar,
        [Localize("None")]
        FlatBar_SpecSoft,
        [Localize("None")]
        Girder,
        [Localize("None")]
        GirderLSect,
        [Localize("None")]
        BoxGirder,
        [Localize("None")]
        BulbAngle,
        [Localize("None")]
        BulbAngleSingleSide,
        [Localize("None")]
        BulbFlatParbulb,
        [Localize("None")]
        BulbFlatParflg,
        [Localize("None")]
        BflBulb,
        [Localize("None")]
        GirderTSect,
        [Localize("None")]
        HB_INTERNAL,
        [Localize("None")]
        HB_SNIPED,
        [Localize("None")]
        HB_SNIPED_INTERNAL,
        [Localize("None")]
        HB_SNIPED_SYMMETRIC,
        [Localize("None")]
        T,
        [Localize("None")]
        BULB,
        [Localize("None")]
        BULB_ASYMMETRIC,
        [Localize("None")]
        FB,
        [Localize("None")]
        L_ASYMMETRIC,
        [Localize("None")]
        L,
        [Localize("None")]
        T_SYMMETRIC,
        [Localize("None")]
        HB,
        // Members the section modulus calculation uses.
        Sandglass,
        Flat = FLAT,
        // Members the modeler reads.
        [Localize("None")]
        MarTerior = 54,
        [Localize("None")]
        MarLine = 55,
        [Localize("None")]
        HalfRound = 56,
        [Localize("None")]
        Angle = 57,
        [Localize("None")]
        TBar = 58,
        [Localize("None")]
        Channel = 59,
        [Localize("None")]
        Bracket = 60,
        [Localize("None")]
        Triangular = 61,
        [Localize("None")]
        LProfile = 62,
        [Localize("None")]
        MirroredLBulb = 63,
        // The profile of the stiffener library's user-defined C5 plate (its web depth is not fixed).
        [Localize("None")]
        C5Plate = 64,
        // The stiffener library's additional (PMA-described) and substitute profiles.
        [Localize("None")]
        Additional = 65,
        [Localize("None")]
        substiteur = 66,
        // The profile the stiffener library's user-defined button starts a new stiffener with.
        UserDefined,
        // The hat sections the stiffener library's user-defined entry adds through its own path.
        ExtrudedHatSection,
        Inverted_Jula_Hat,
        // The large angle whose stiffeners a multi-stiffener's panel brackets name.
        LargeAngle,
        // The profile kinds the ultimate strength's net web and flange read.
        ANGLE_AND_HP,
        PROJECTING_ANGLE,
        PROJECTING_T,
        PROJECTING_FB,
        // The stud-stiffened plate the April 2013 stiffener scantling names.
        StudStiffenedPlate,
        // The F section whose flange corrosion the stiffener screen checks against twice its flange part.
        FSection,
        // The multi-stiffener drawn from its own (custom) longitudinals.
        Custom,
        // The user-defined tapered and torus-ellipsoidal stiffeners (the screen's radio buttons treat them apart).
        Tapered,
        TorusEllipsoidal,
        // The user-defined hull stiffener (the screen shows the hull stiffener panel for it).
        UserDefinedHull,
        // A flat bar whose web is stiffened (the bitmap's flange thickness and gauge come from its length and position).
        FlatBarWebStiffened,
        // The user-defined profiles the stiffener screen describes (AddDescription): C, Z and J sections, the Z-shaped user profile.
        Cee,
        ZedC,
        ZedCL,
        JSection,
        ZSection,
        UserDefinedZ,
        // The multi-stiffener design rows: a top flange only (type one), a top flange on a web (type two).
        MultiStiffenerTypeOne,
        MultiStiffenerTypeTwo,
        // A PMA's rectangular hollow section and its slab (neither has a weight per length the screen shows).
        RectHollowBHP,
        Slab,
        // The bulb (HP) and the primed L/T profiles the stiffener calculator's flange-width report leaves out.
        HP_HULL,
        HP_WELBD,
        HP_LGROOVE,
        L_DASH,
        T_DASH,
        // The angle bar and the (Holland) bulb under the names the stiffener local scantling compares.
        AngleBar = L,
        OptimizedBulb = HOLB,
        // The profiles the April 2013 stiffener scantling names: tee, bulb angle, bulb, the hull girders' flat bar.
        T_profile = T,
        DE_bulb_angle = BulbAngle,
        L_bulb = Bulb,
        FlatBar_HullGirders = FLAT,
        // The user-defined flat and tee bars under the stiffener screen's names.
        Bar = FLAT,
        Tee = BTEE,
        // The multi-section (multi-stiffener) and the custom multi-section (PMA rows) under the screen's names.
        MultiSection = MSTF,
        CustomMultiSection = PMA,
        // No end profile (the stiffener screen's name).
        Nul = None,
        NoStiffener = None,
        MS = MSTF,
        MultiStiffener = MSTF,
        Hat = ExtrudedHatSection,
        CSection = Channel,
        BulbFlat = HOLB,
        BAR = FLAT,
        LWTH = MSTF,
        LongitudinalStiffener = MSTF,
        PMAStiffener = PMA
    }
}

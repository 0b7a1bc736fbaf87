using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Members are in ascending release order with implicit ordinals from 0 to 11, so ordinal
    /// comparisons such as version &gt;= July_2015 follow release order. New versions must be
    /// appended at the end. Inserting one in the middle would renumber all later versions and
    /// change any stored integers.
    /// </summary>
    public enum EnumRuleVersions
    {
        /// <summary>
        ///  Rule Version 1 - July 2012
        /// </summary>
        July_2012,

        /// <summary>
        ///  Rule Version 2 - February 2013
        /// </summary>
        February_2013,

        /// <summary>
        ///  Rule Version 3 - April 2013
        /// </summary>
        April_2013,

        /// <summary>
        ///  Rule Version 4 - July 2015
        /// </summary>
        July_2015,

        /// <summary>
        ///  Rule Version 5 - July 2017
        /// </summary>
        July_2017,

        /// <summary>
        ///  Rule Version 6 - July 2018
        /// </summary>
        July_2018,

        /// <summary>
        ///  Rule Version 7 - July 2019 (PC)
        /// </summary>
        July_2019,

        /// <summary>
        /// This member has ordinal 7, between July_2019 (6) and July_2021 (8).
        /// </summary>
        July_2020,

        /// <summary>
        /// UR S11 A1.9 T&amp;C Section 8 July 2021
        /// </summary>
        July_2021,

        /// <summary>
        /// UR S11 A1.9 T&amp;C Section 8 July 2022
        /// </summary>
        July_2022,

        /// <summary>
        /// UR S11 A1.9 T&amp;C Section 8 July 2023
        /// </summary>
        July_2023,

        /// <summary>
        /// UR S11 A1.9 T&amp;C Section 8 July 2024
        /// </summary>
        July_2024,
        // Members the data-model entities use.
        NONE,
        _2021 = July_2021,
        // Members the rule engine uses.
        BV_2016 = 13,
        BV_2017_01 = 14,
        BV_Common = 15,
        // The version the bulkhead information screen shows its corrugation depth plainly for.
        Version990
    }
}

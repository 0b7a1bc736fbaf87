/*
 * Works out sloshing pressures for tank structure and chooses, for each content type and strake
 * type, which pressure applies at a load calculation point. The formula methods yield the
 * longitudinal and transverse pressures, the effective sloshing length and breadth, the fill
 * factor fslh and the minimum pressure. CalculateEffectiveSloshing takes the longitudinal,
 * transverse and minimum pressures together with coordinates, looks up a delegate in the static
 * table that the static constructor builds once, and runs it. The table sends most plating strakes
 * to a window check along x only, deck strakes to a check along x and y, and every other listed
 * strake type straight to the minimum pressure.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.NonRuleCalculationsModule;
using System;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Declares no instance members. The lookup table and every method are static, so all callers
    /// share one table, and the formula methods keep no state between calls.
    /// </summary>
    public class SloshingPressureFormula_July2012
    {
        /// <summary>
        /// Builds the effective sloshing table before any static member is used.
        /// </summary>
        static SloshingPressureFormula_July2012()
        {
            // Building the table here means it is filled before CalculateEffectiveSloshing can
            // read it. Without this call, the ContainsKey lookup there would run on a null field
            // and throw. InitSloshingDecTable stays public, and its null check makes any later
            // explicit call leave the existing table as it is.
            InitSloshingDecTable();
        }

        #region fields

        /// <summary>
        /// The delegate used for the sloshing integration.
        /// </summary>
        public delegate double SloshingIntegrationDelegate(double x1, double x2, double x3, double y1, double y2, double y3,  double lslh,
                                                           double bslh, double pslhlng, double pslht, double pslhmin,
                                                           double x_lcp, double y_lcp);

        /// <summary>
        /// Maps each content-type and strake-type pair to the rule that turns pressures and
        /// coordinates into one effective pressure. The field is public, static and writable, so
        /// any code can replace or clear it, and it is null until InitSloshingDecTable runs. The
        /// stored delegate takes pslht before pslhmin, while CalculatePslhEffective,
        /// CalculateNDKSloshing and CalculateEffectiveSloshing take pslhmin before pslht. Every
        /// lambda below therefore reorders the two by name, and a new entry must do the same or the
        /// two pressures swap without any error.
        /// </summary>
        public static ConcurrentDecisionTable<Tuple<ContentType, StrakeTypes>, SloshingIntegrationDelegate> sm_effectiveSloshingPress;

        #endregion fields
        #region constructors
        #endregion constructors

        #region properties
        #endregion properties

        #region responsibilities

        /// <summary>
        /// Initializes the DecisionTable to determine the sloshing pressure of stiffeners.
        /// </summary>
        public static void InitSloshingDecTable()
        {
            // The build runs only while the field is null, so a second call returns without adding
            // or changing entries. Because the field is public, setting it to null and calling
            // this method again creates and fills a fresh table.
            if (sm_effectiveSloshingPress == null)
            {
                // Keys are pairs of content type and strake type. A pair that is never added gets
                // no delegate, and CalculateEffectiveSloshing then returns 0.0 for it instead of
                // throwing.
                sm_effectiveSloshingPress = new ConcurrentDecisionTable<Tuple<ContentType, StrakeTypes>, SloshingIntegrationDelegate>();

                // This is the first of ten Ballast entries routed to CalculatePslhEffective: All,
                // the fore and after Bottom_Bilge, Bottom_Side and Double_Side strakes, Keel, and
                // both bulkhead types. These entries use only x1, x2, x3, lslh, x_lcp and the
                // three pressures. The values y1, y2, y3, bslh and y_lcp are passed in but
                // dropped, so the result does not depend on the transverse position of the point.
                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.All), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                // The after and fore variants of a strake each get their own lambda with the same
                // body. Changing the rule for one side means editing that side's entry; the other
                // side keeps the old rule.
                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Bottom_Bilge_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Bottom_Bilge_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Bottom_Side_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Bottom_Side_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Double_Side_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Double_Side_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Keel), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.LongitudinalBulkhead), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.TransverseBulkhead), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                // StrakeTypes.All is a key like any other. CalculateEffectiveSloshing looks up the
                // exact pair it is given, so All matches only when a caller passes All, and it is
                // not a fallback for strake types that have no entry.
                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.All), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Bottom_Bilge_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Bottom_Bilge_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Bottom_Side_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Bottom_Side_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Double_Side_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Double_Side_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Keel), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.LongitudinalBulkhead), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.TransverseBulkhead), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                // CofferDam repeats the same ten one-axis entries. Across the six content types
                // that gives sixty entries with identical bodies, so in this table the content
                // type never changes which formula a strake type gets; it only decides whether the
                // pair is listed at all.
                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.All), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Bottom_Bilge_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Bottom_Bilge_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Bottom_Side_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Bottom_Side_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Double_Side_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Double_Side_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Keel), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.LongitudinalBulkhead), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.TransverseBulkhead), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                // Void gets the same ten one-axis entries as the other content types, with no
                // special case. Its result is therefore at least the larger of pslht and pslhmin,
                // as it is for the others.
                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Keel), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.All), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Bottom_Bilge_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Bottom_Bilge_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Bottom_Side_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Bottom_Side_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Double_Side_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Double_Side_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.LongitudinalBulkhead), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.TransverseBulkhead), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.All), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Bottom_Bilge_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Bottom_Bilge_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Bottom_Side_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Bottom_Side_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Double_Side_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Double_Side_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Keel), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.LongitudinalBulkhead), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.TransverseBulkhead), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                // FreshWater is the last content type given the ten one-axis entries. From here
                // on, each strake type is added once for each of the six content types.
                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.All), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Bottom_Bilge_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Bottom_Bilge_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Bottom_Side_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Bottom_Side_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Double_Side_after), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Double_Side_fore), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Keel), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.LongitudinalBulkhead), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.TransverseBulkhead), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculatePslhEffective(x1, x2, x3, lslh, pslhlng, pslhmin, pslht, x_lcp);
                });

                // All six Deck entries go to CalculateNDKSloshing, which is the only rule in the
                // table that uses the y coordinates, bslh and y_lcp. For a deck strake, pslht
                // counts only when y_lcp falls inside the transverse window, whereas the one-axis
                // entries above always include pslht.
                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Deck), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculateNDKSloshing(x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslhmin, pslht, x_lcp, y_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Deck), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculateNDKSloshing(x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslhmin, pslht, x_lcp, y_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Deck), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculateNDKSloshing(x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslhmin, pslht, x_lcp, y_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Deck), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculateNDKSloshing(x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslhmin, pslht, x_lcp, y_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Deck), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculateNDKSloshing(x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslhmin, pslht, x_lcp, y_lcp);
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Deck), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return CalculateNDKSloshing(x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslhmin, pslht, x_lcp, y_lcp);
                });

                // Twelve strake types, from SheerStrake through Bottom_Longitudinal, each with all
                // six content types, return pslhmin unchanged. That is 72 entries that ignore
                // every coordinate and the longitudinal and transverse pressures, so raising
                // pslhlng or pslht has no effect on these strakes.
                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.SheerStrake), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.SheerStrake), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.SheerStrake), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.SheerStrake), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.SheerStrake), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.SheerStrake), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                // Stringer_Plate entries also return pslhmin alone. To give a strake type a
                // position-dependent pressure, all six of its entries have to be changed, one for
                // each content type.
                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Stringer_Plate), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Stringer_Plate), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Stringer_Plate), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Stringer_Plate), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Stringer_Plate), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Stringer_Plate), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Face_Bar), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Face_Bar), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Face_Bar), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Face_Bar), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Face_Bar), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Face_Bar), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Bilge_Wingplate), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Bilge_Wingplate), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Bilge_Wingplate), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Bilge_Wingplate), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Bilge_Wingplate), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Bilge_Wingplate), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Centre_Girder), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Centre_Girder), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Centre_Girder), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Centre_Girder), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Centre_Girder), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Centre_Girder), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Side_Girder), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Side_Girder), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Side_Girder), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Side_Girder), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Side_Girder), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Side_Girder), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Bilge), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Bilge), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Bilge), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Bilge), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Bilge), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Bilge), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Hopper), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Hopper), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Hopper), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Hopper), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Hopper), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Hopper), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Flat), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Flat), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Flat), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Flat), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Flat), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Flat), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Frame), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Frame), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Frame), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Frame), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Frame), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Frame), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Floor_Bar), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Floor_Bar), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Floor_Bar), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Floor_Bar), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Floor_Bar), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Floor_Bar), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                // This is the last entry added. A pair that appears nowhere above, whether from
                // another content type or another strake type, falls through to the 0.0 default in
                // CalculateEffectiveSloshing, not to pslhmin.
                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Ballast, StrakeTypes.Bottom_Longitudinal), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Cargo, StrakeTypes.Bottom_Longitudinal), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.CofferDam, StrakeTypes.Bottom_Longitudinal), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.Void, StrakeTypes.Bottom_Longitudinal), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FuelOil, StrakeTypes.Bottom_Longitudinal), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

                sm_effectiveSloshingPress.TryAdd(Tuple.Create(ContentType.FreshWater, StrakeTypes.Bottom_Longitudinal), (x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp) =>
                {
                    return pslhmin;
                });

            }
        }

        /// <summary>
        /// The calculation for the sloshing pressure in longitudinal direction.
        /// </summary>
        public static double CalcPslh_lng(double rho, double lslh, double fslh, double l)
        {
            // The result starts at 0.0, so a sloshing length below the threshold gives no
            // longitudinal pressure. CalculatePslhEffective and CalculateNDKSloshing take maxima,
            // so a zero pslhlng never wins over a positive pslhmin.
            double pslh_lng = 0.0;
            // The threshold is inclusive. With l = 300 the limit is 0.03 × 300 = 9, so lslh = 9
            // passes and lslh = 8.9 returns 0.0. If l is 0, every non-negative lslh passes, and
            // the formula then divides by zero, giving infinity or NaN because the arithmetic is
            // double.
            if (lslh >= 0.03 * l)
            {
                // Worked example: rho = 1.025, lslh = 30, fslh = 1, l = 300. Then lslh / l = 0.1,
                // 0.39 − 0.17 = 0.22, l / 350 ≈ 0.857, and 0.4 − 0.22 × 0.857 ≈ 0.2114. The result
                // is 1.025 × 30 × 0.2114 ≈ 6.50 times CGD.sm_g. A larger l shrinks the bracket,
                // and the result can drop below zero.
                pslh_lng = rho * CGD.sm_g * lslh * fslh * (0.4 - (0.39 - 1.7 * lslh / l) * (l / 350.0));
            }
            return pslh_lng;
        }

        /// <summary>
        /// The calculation of the sloshing pressure in transversal direction.
        /// </summary>
        public static double CalcPslh_t(double rho, double bslh, double fslh, double b, double gm)
        {
            // The result starts at 0.0, so breadths below the threshold add nothing. A zero pslht
            // never exceeds a positive pslhmin in the Math.Max steps that use it.
            double pslh_t = 0.0;
            // The test is inclusive and relative to b. With b = 40 the limit is 12.8, so bslh =
            // 12.8 passes and bslh = 12 returns 0.0. Because the limit sits above 0.3 × b, the
            // term (bslh / b − 0.3) is always positive once the test passes, as long as b is
            // positive.
            if (bslh >= 0.32 * b)
            {
                // Worked example: rho = 1, fslh = 1, bslh = 20, b = 40, gm = 16. Then bslh / b −
                // 0.3 = 0.2 and 16^0.75 = 8, so the result is 7 × 0.2 × 8 = 11.2 times CGD.sm_g. A
                // negative gm makes Math.Pow return NaN, and that NaN is returned to the caller.
                pslh_t = 7.0 * rho * CGD.sm_g * fslh * ((bslh / b) - 0.3) * Math.Pow(gm, 0.75);
            }
            return pslh_t;
        }

        /// <summary>
        /// The calculation of the effective sloshing length.
        /// </summary>
        public static double EffectiveSloshingLengthFormula(BulkheadType bulkheadType, int nwt, double alpha_wt, double alpha_wf, double ltkh, double fwf)
        {
            // The result is the tank length ltkh scaled by a weighted average. The numerator
            // counts the end plus nwt members weighted by alpha_wt and the fwf members weighted by
            // alpha_wf; the denominator counts the same members with weight 1. An alpha of 1
            // leaves ltkh unchanged.
            double effectiveSloshingLengthFormula = 0.0;
            // Only BulkheadType.Transverse takes the first branch. Every other bulkhead value uses
            // the count nwt − 1 in the numerator, while the denominator stays 1 + nwt.
            if (bulkheadType == BulkheadType.Transverse)
            {
                // Worked example: nwt = 2, alpha_wt = 0.5, fwf = 1, alpha_wf = 0.5, ltkh = 40. The
                // numerator is (1 + 1) × 1.5 × 40 = 120, the denominator is 3 × 2 = 6, and the
                // result is 20. With nwt = 0 and fwf = 0 the result is ltkh itself.
                effectiveSloshingLengthFormula = ((1.0 + (((double)nwt) * alpha_wt)) * (1.0 + (fwf * alpha_wf)) * ltkh) / ((1.0 + (double)nwt) * (1.0 + fwf));
            }
            else
            {
                // With the same inputs this branch gives (1 + 1 × 0.5) × 1.5 × 40 / 6 = 15, which
                // is less than the transverse 20. With nwt = 0 it reduces to ltkh × (1 −
                // alpha_wt), which is zero or negative when alpha_wt ≥ 1. A value of fwf = −1
                // makes the denominator zero.
                effectiveSloshingLengthFormula = ((1.0 + ((((double)nwt) - 1.0) * alpha_wt)) * (1.0 + (fwf * alpha_wf)) * ltkh) / ((1.0 + (double)nwt) * (1.0 + fwf));
            }

            return effectiveSloshingLengthFormula;
        }

        /// <summary>
        /// The calculation of the effective sloshing breadth
        /// </summary>
        public static double EffectiveSloshingBreadthFormula(BulkheadType bulkheadType, int nwl, double alpha_wl, double alpha_grd, double btkh, double fgrd, double b)
        {
            // Uses the same weighted-average form as EffectiveSloshingLengthFormula, with nwl,
            // alpha_wl, fgrd, alpha_grd and btkh. Unlike the length, the breadth is not allowed
            // below 0.3 × b.
            double effectiveSloshingBreadthFormula = 0.0;
            if (bulkheadType == BulkheadType.Transverse)
            {
                // Worked example: nwl = 1, alpha_wl = 0.4, fgrd = 0, btkh = 30. The numerator is
                // 1.4 × 1 × 30 = 42, the denominator is 2 × 1 = 2, and the value is 21.
                effectiveSloshingBreadthFormula = ((1.0 + (((double)nwl) * alpha_wl)) * (1.0 + (fgrd * alpha_grd)) * btkh) / ((1.0 + (double)nwl) * (1.0 + fgrd));
            }
            else
            {
                // Every non-transverse bulkhead value uses nwl − 1. With the inputs above this
                // gives 1.0 × 1 × 30 / 2 = 15.
                effectiveSloshingBreadthFormula = ((1.0 + ((((double)nwl) - 1.0) * alpha_wl)) * (1.0 + (fgrd * alpha_grd)) * btkh) / ((1.0 + (double)nwl) * (1.0 + fgrd));
            }
            // The floor applies after either branch. With b = 40 the floor is 12, so 21 or 15 is
            // kept, while a raw value of 10 or any negative value becomes 12. A NaN from a zero
            // denominator is not replaced by the floor.
            return Math.Max(effectiveSloshingBreadthFormula, 0.3 * b);
        }

        /// <summary>
        /// The calculation of the sloshing factor.
        /// </summary>
        public static double SloshingFactor(int n_wfgrd, int n_wtl)
        {
            double sloshingFactor = 0.0;
            // Both counts are cast to double, so 3 and 2 give 3 / 3 = 1.0 instead of integer
            // division. With n_wtl = −1 the divisor is zero, and the double result is infinity or
            // NaN rather than an exception.
            sloshingFactor = (double)n_wfgrd / (1.0 + (double)n_wtl);

            return sloshingFactor;
        }

        /// <summary>
        /// The calculation of the factor fslh.
        /// </summary>
        public static double FslhFormula(double hfill, double hmax)
        {
            // The result peaks at 1.0 when hfill / hmax = 0.7. At an empty fill (ratio 0) it is 1
            // − 2 × 0.49 = 0.02, and at a full fill (ratio 1) it is 1 − 2 × 0.09 = 0.82. The ratio
            // is not clamped, so a ratio of 1.5 gives −0.28, and hmax = 0 gives a non-finite
            // result.
            double fslh = 1.0 - 2.0 * Math.Pow(0.7 - hfill / hmax, 2.0);

            return fslh;
        }

        /// <summary>
        /// The calculation of the minimum value for PSlh.
        /// </summary>
        public static double MinimumSloshingPressure(bool cellularconstruction)
        {
            double minimumSloshingPressure = 0.0;
            // Any true value selects the lower minimum. CalculatePslhEffective and
            // CalculateNDKSloshing compare this value directly with pslhlng and pslht, so all
            // three have to be in the same unit.
            if (cellularconstruction)
            {
                minimumSloshingPressure = 12.0; // 12 kN/m²
            }
            else
            {
                minimumSloshingPressure = 20.0; // 20 kN/m²
            }
            return minimumSloshingPressure;
        }

        /// <summary>
        /// The hPart calculation d=hmax * rho_l / rho_part * hpart_factor.
        /// </summary>
        public static double HPartCalculation(double hmax, double rhoPart, double rhoL)
        {
            // partFactor is fixed at 1.0, so it does not change the result.
            double partFactor = 1.0;
            // Worked example: hmax = 20, rhoL = 1.025, rhoPart = 0.85 gives 20 × 1.025 / 0.85 ≈
            // 24.12. Dividing by rhoPart means a lighter content gives a larger height, and a
            // rhoPart of 0 yields infinity or NaN.
            double hPart = hmax * rhoL * partFactor / rhoPart;
            return hPart;
        }

        /// <summary>
        /// Calculates X-coordinate of point1 for assignment of sloshing pressure.
        /// </summary>
        /// <param name="xy1">X/Y-coordinate of starting point.</param>
        /// <param name="xy2">X/Y-coordinate of point2 in x or y direction.</param>
        /// <param name="LB_slh">Sloshing length or breadth for X/Y-direction.</param>
        public static double CalculateXY1_L(double xy1, double xy2, double LB_slh)
        {
            // An xy2 of exactly 0.0 is read as having no neighbouring point, and the offset is
            // then the full quarter of LB_slh. A real coordinate that happens to be 0.0 is handled
            // the same way.
            if(xy2 == 0.0)
            {
                // Example: xy1 = 10, LB_slh = 40 gives 10 + 10 = 20.
                return xy1 + 0.25 * LB_slh;
            }
            else
            {
                // This equals Math.Min(xy2, xy1 + 0.25 × LB_slh), so the point stops at xy2 if xy2
                // is nearer. With xy1 = 10 and LB_slh = 40: xy2 = 30 gives 20, and xy2 = 15 gives
                // 15. If xy2 lies below xy1, the result is xy2, which is behind the start.
                return xy1 + Math.Min((xy2 - xy1), 0.25 * LB_slh);
            }
        }

        /// <summary>
        /// Calculates X-coordinate of point2 for assignment of sloshing pressure.
        /// </summary>
        /// <param name="xy1">X/Y-coordinate of starting point.</param>
        /// <param name="xy3">X/Y-coordinate of point3 in x or y direction.</param>
        /// <param name="LB_slh">Sloshing length or breath for X/Y-direction.</param>
        public static double CalculateXY2_L(double xy1, double xy3, double LB_slh)
        {
            // This mirrors CalculateXY1_L on the lower side. An xy3 of exactly 0.0 again means no
            // neighbour, and the full quarter is subtracted.
            if(xy3 ==0.0)
            {
                // Example: xy1 = 10, LB_slh = 40 gives 10 − 10 = 0.
                return xy1 - 0.25 * LB_slh;
            }
            else
            {
                // This equals Math.Max(xy3, xy1 − 0.25 × LB_slh). With xy1 = 10 and LB_slh = 40:
                // xy3 = 2 gives 2, and xy3 = −5 gives 0. The lower bound is never set below xy3.
                return xy1 - Math.Min((xy1 - xy3), 0.25 * LB_slh);
            }
        }


        /// <summary>
        /// Returns the larger of pslht and pslhmin, raised to pslhlng when x_lcp lies in a window
        /// around x1 that reaches at most a quarter of lslh toward x2 and toward x3. Only the
        /// longitudinal pressure depends on position; pslht always counts, whatever the point's
        /// location.
        /// </summary>
        public static double CalculatePslhEffective(double x1, double x2, double x3, double lslh, double pslhlng, double pslhmin, double pslht, double x_lcp)
        {
            double x_coord_rigth = 0.0;
            double x_coord_left = 0.0;
            double left_pslht = 0.0;

            // Takes the floor before the window test, so the result is never below pslhmin or
            // pslht, even for points outside the window.
            left_pslht = Math.Max(pslht, pslhmin);
            // Despite the names, x_coord_left is the upper bound, built from x2, and x_coord_rigth
            // is the lower bound, built from x3.
            x_coord_left = CalculateXY1_L(x1, x2, lslh);
            x_coord_rigth = CalculateXY2_L(x1, x3, lslh);
            // The window is open below and closed above. Example: x1 = 10, x2 = 30, x3 = 2, lslh =
            // 40 gives bounds 2 and 20. Then x_lcp = 20 is inside and x_lcp = 2 is outside. If the
            // lower bound is not below the upper bound, no point is inside.
            if ((x_coord_rigth < x_lcp && x_lcp <= x_coord_left))
            {
                // Continuing the example with pslht = 5, pslhmin = 20 and pslhlng = 30: x_lcp = 15
                // gives Math.Max(20, 30) = 30, while x_lcp = 25 keeps 20.
                left_pslht = Math.Max(left_pslht, pslhlng);
            }

            return left_pslht;
        }

        /// <summary>
        /// Calculates Sloshing pressures with regards to the x- and y-coordinates.
        /// </summary>
        public static double CalculateNDKSloshing(double x1, double x2, double x3, double y1, double y2, double y3, double lslh, double bslh, double pslhlng, double pslhmin, double pslht, double x_lcp, double y_lcp)
        {
            double x_coord_rigth = 0.0;
            double x_coord_left = 0.0;

            double y_coord_left = 0.0;
            double y_coord_right = 0.0;

            double left_pslht = 0.0;

            // The x window is built exactly as in CalculatePslhEffective, from lslh, x2 and x3.
            // The result is returned in the same way: x_coord_left is the upper bound and
            // x_coord_rigth the lower one.
            x_coord_left = CalculateXY1_L(x1, x2, lslh);
            x_coord_rigth = CalculateXY2_L(x1, x3, lslh);

            // The y window uses bslh in place of lslh with the same quarter rule. Example: y1 = 0,
            // y2 = 8, y3 = −8, bslh = 20 gives bounds −5 and 5.
            y_coord_left = CalculateXY1_L(y1, y2, bslh);
            y_coord_right = CalculateXY2_L(y1, y3, bslh);

            // Both ends are strict here, unlike CalculatePslhEffective, so a point lying exactly
            // on an x bound counts as outside and loses pslhlng.
            if (x_coord_rigth < x_lcp && x_lcp < x_coord_left)
            {
                // When the point is inside the x window, pslhlng applies but pslht does not yet;
                // pslhmin is the floor.
                left_pslht = Math.Max(pslhmin, pslhlng);
                // pslht is added only when the point is also inside the y window. Example: pslhmin
                // = 20, pslhlng = 30, pslht = 40 gives 40 inside both windows and 30 inside the x
                // window only.
                if (y_coord_right < y_lcp && y_lcp < y_coord_left)
                {
                    left_pslht = Math.Max(left_pslht, pslht);
                }
            }
            else
            {
                // Outside the x window the start is pslhmin alone, so neither pslhlng nor an
                // out-of-window pslht can raise the result.
                left_pslht = pslhmin;
                if (y_coord_right < y_lcp && y_lcp < y_coord_left)
                {
                    // With the same numbers, a point outside in x but inside in y gets
                    // Math.Max(20, 40) = 40. Outside both windows it gets 20. In every path the
                    // result is at least pslhmin.
                    left_pslht = Math.Max(pslhmin, pslht);
                }
            }
            return left_pslht;
        }

        /// <summary>
        /// Calls calculation according to content-type and strake-type
        /// </summary>
        public static double CalculateEffectiveSloshing(ContentType contenttype, StrakeTypes straketype, double x1, double x2, double x3, double y1, double y2,
                                                        double y3, double lslh, double bslh, double pslhlng, double pslhmin, double pslht,
                                                        double x_lcp, double y_lcp)
        {
            // Stays 0.0 when the pair has no entry, so an unlisted combination yields zero rather
            // than pslhmin or an error.
            double press = 0.0;

            // A new tuple is built for the check and again for the call. Matching relies on the
            // two components comparing equal, not on the same tuple instance.
            if (sm_effectiveSloshingPress.ContainsKey(Tuple.Create(contenttype, straketype)))
            {
                // Arguments are passed in the delegate's order, with pslht before pslhmin, which
                // swaps this method's own parameter order. The chosen lambda then returns one of
                // three things: CalculatePslhEffective, CalculateNDKSloshing, or pslhmin directly.
                press = sm_effectiveSloshingPress[Tuple.Create(contenttype, straketype)](x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslht, pslhmin, x_lcp, y_lcp);
            }

            // The result is either the delegate's value or the 0.0 default. No minimum is applied
            // here beyond what the chosen rule applies.
            return press;
        }

        #endregion responsibilities

    }
}

/*
 * Works out the required net thickness of a bilge strake for one section and returns it as a
 * DataAttribute that carries a calculation breakdown. It first picks the bottom and side shell
 * strakes bounding the bilge and reads their offered thickness and stiffness from the strake
 * results. It then chooses the bilge plate's EPP, preferring a transversely framed one. Inside the
 * midship range it gets the bilge radius, the SEA_1 pressure and the gaps Δs1 and Δs2 to the
 * nearest bottom and side stiffeners, and passes them to Owner.ALGO_HC. Every value gathered goes
 * to CalculateSpecialNetThickness, whose result becomes the value of the _Splthickness field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler;

namespace Csrs.RuleEngine
{
    public partial class PlateLocalScantling : LocalScantling
    {
        internal sealed partial class StrakeThicknessCalculator
        {
            // Effective reulst for ILS Set Id = 29
            internal DataAttribute<double> CalculateBilgeThickness(Int32 sectionID, StrakeModel strake, ICollection<LSStrake> strakeResults)
            {
                // The filter is the state shared by the whole method. Its strake, adjacent IDs,
                // chosen EPP, bilge bounds and stiffener lists are filled in step by step before
                // the lookups that use its methods as predicates.
                AdjacentStrakeFilter filter = new AdjacentStrakeFilter();
                filter.strake = strake;

                // _Splthickness is a field of the calculator and is replaced on every call, so the
                // object returned by an earlier call is not changed by a later one.
                _Splthickness = new DataAttribute<double>(0, "Required Net thickness due to special requirements, t-spl", "mm");
                filter._bilgeY_Start = 0;
                filter._bilgeY_End = 0;
                filter._bilgeZ_Start = 0;
                filter._bilgeZ_End = 0;

                // Every input to the final formula starts at 0 and stays 0 on any path that does
                // not set it, for example outside the midship range or when no adjacent result is
                // found.
                double deltaS1 = 0;
                double deltaS2 = 0;
                double Sb = 0;
                double stiffness = 0;
                // Rec is only filled in when intermediate calculations are recorded in the midship
                // branch. The final thickness call does not use it.
                var Rec = new DataAttribute<double>(0, "Effective bilge radius, R", "mm");


                double sideS = 0;
                double bottomS = 0;
                double sideT = 0;
                double btmT = 0;
                double BilgeRadius = 0;


                filter._stiffenersOnBottom = new List<StiffenerProperty>();
                filter._stiffenersOnSide = new List<StiffenerProperty>();

                List<StrakeModel> bottomStrakesAft = new List<StrakeModel>();
                List<StrakeModel> bottomStrakesFwd = new List<StrakeModel>();

                SectionModel section = GetDataManager().GetSectionModel(sectionID);

                // An ID of 0 means no adjacent strake was found and is the value logged in that
                // case.
                filter.AdjacentStrakeBottomID = 0;
                filter.AdjacentStrakeSideShellID = 0;
                LogMessage("Retrieving sideshell and bottom strake closest to bilge ",
                    EnumCategory.Ship, EnumPriority.Normal);
                // Bottom strakes are sorted highest first, once by the aft vertical position and
                // once by the forward one, so element 0 of each list is the candidate closest to
                // the bilge at that end.
                bottomStrakesAft =
                    section.Strake.FindAll(_strake => _strake.StrakeType == StrakeTypes.Bottom)
                        .OrderByDescending(_strake => _strake.VerticalPosition_aft)
                        .ToList();
                bottomStrakesFwd =
                    section.Strake.FindAll(_strake => _strake.StrakeType == StrakeTypes.Bottom)
                        .OrderByDescending(_strake => _strake.VerticalPosition_fwd)
                        .ToList();


                if (bottomStrakesAft != null && bottomStrakesAft.Count > 0 && bottomStrakesFwd != null &&
                    bottomStrakesFwd.Count > 0)
                {
                    // The winner is the strake whose top value is greater. For example, aft top
                    // 1200 against forward top 1250 picks the forward list's strake. On a tie the
                    // forward one is taken. If the section has no bottom strake, the ID stays 0.
                    if (bottomStrakesAft[0].VerticalPosition_aft > bottomStrakesFwd[0].VerticalPosition_fwd)
                    {
                        filter.AdjacentStrakeBottomID = bottomStrakesAft[0].ID;
                    }
                    else
                    {
                        filter.AdjacentStrakeBottomID = bottomStrakesFwd[0].ID;
                    }
                }

                // Side shell strakes are sorted by horizontal position in ascending order, so
                // element 0 is the one lowest on the side at each end.
                List<StrakeModel> sideShellStrakesFwd =
                    section.Strake.FindAll(_strake => _strake.StrakeType == StrakeTypes.SideShell)
                        .OrderBy(_strake => _strake.HorizontalPosition_fwd)
                        .ToList();
                List<StrakeModel> sideShellStrakesAft =
                    section.Strake.FindAll(_strake => _strake.StrakeType == StrakeTypes.SideShell)
                        .OrderBy(_strake => _strake.HorizontalPosition_aft)
                        .ToList();

                if (sideShellStrakesFwd != null && sideShellStrakesFwd.Count > 0 && sideShellStrakesAft != null &&
                    sideShellStrakesAft.Count > 0)
                {
                    // The lower of the two candidates wins. A tie goes to the aft list's strake.
                    if (sideShellStrakesFwd[0].HorizontalPosition_fwd < sideShellStrakesAft[0].HorizontalPosition_aft)
                    {
                        filter.AdjacentStrakeSideShellID = sideShellStrakesFwd[0].ID;
                    }
                    else
                    {
                        filter.AdjacentStrakeSideShellID = sideShellStrakesAft[0].ID;
                    }
                }

                LogMessage(
                    string.Format(
                        "The sideshell strake ID {0}  Bottom strake ID  = {1}  ",
                        filter.AdjacentStrakeSideShellID,
                        filter.AdjacentStrakeBottomID), EnumCategory.Ship, EnumPriority.Normal);

                // SingleOrDefault returns null when nothing matches and throws
                // InvalidOperationException when more than one result matches. Each adjacent
                // strake must therefore appear at most once in strakeResults.
                LSStrake SideShellResult = strakeResults.SingleOrDefault(filter.MatchesAdjacentSideShell);
                LSStrake BottomShellResult = strakeResults.SingleOrDefault(filter.MatchesAdjacentBottom);
                LSStrake BilgeResult = strakeResults.SingleOrDefault(filter.MatchesCurrentStrake);

                // Without a matching side shell result, sideT and sideS stay 0. The same holds for
                // the bottom values below.
                if (SideShellResult != null)
                {
                    sideT = SideShellResult.thickness.Value;
                    sideS = SideShellResult.stiffness.Value;
                }

                if (BottomShellResult != null)
                {
                    btmT = BottomShellResult.thickness.Value;
                    bottomS = BottomShellResult.stiffness.Value;
                }

                // The midship test is inclusive at both ends. A ratio of 0.3 or 0.5 counts as
                // midship, and 0.75 does not.
                double transperRatio = section.LongitudinalRatio;

                bool condition_TrasRatio = false;
                if ((transperRatio >= 0.3) && (transperRatio <= 0.7))
                {
                    condition_TrasRatio = true;
                }
                var midShipRegion = condition_TrasRatio;

                // Get Bilge Radius from Panel Data    
                filter.eppCurrent = strake.ExtendedPlatingProperties.OrderByDescending(searchItem => searchItem.BilgeRadius)
                    .FirstOrDefault();

                bool transverselyFramedStiff = false;
                if (filter.eppCurrent != null)
                {
                    transverselyFramedStiff = filter.eppCurrent.PlatingType == StiffenerPlatingTypes.TransverselyFramed;
                }

                // If the EPP with the largest radius is not transversely framed, the transversely
                // framed EPP with the largest radius replaces it. The flag therefore ends up true
                // exactly when the strake has at least one transversely framed EPP.
                if (!transverselyFramedStiff)
                {
                    List<EPPModel> filteredList = strake.ExtendedPlatingProperties.FindAll(p => p.PlatingType == StiffenerPlatingTypes.TransverselyFramed);
                    if (filteredList != null && filteredList.Count > 0)
                    {
                        filter.eppCurrent =
                            filteredList.OrderByDescending(searchItem => searchItem.BilgeRadius)
                                .FirstOrDefault();
                        transverselyFramedStiff = true;
                    }
                }

                StrakeIntermediate ilsBilge = null;

                LogMessage(string.Format("In midship region?  {0}\n Bilge transversly framed? {1} ",
                    midShipRegion.ToString(),
                    transverselyFramedStiff.ToString()),
                    EnumCategory.Ship, EnumPriority.Normal);

                // This lookup uses the strake ID predicate and, like the others, throws if several
                // results match. With no match, the whole calculation block is skipped and
                // ilsBilge stays null.
                LSStrake ResultStrake = strakeResults.SingleOrDefault(filter.MatchesCurrentStrakeId);
                if (ResultStrake != null)
                {
                    // ilsBilge is the intermediate strake for the chosen EPP. It may be replaced
                    // in the loop below.
                    ilsBilge = ResultStrake.IntermediateStrake.FirstOrDefault(filter.MatchesCurrentEpp);
                    // The detailed bilge path needs both a chosen EPP and a position inside the
                    // midship range. Otherwise the else branch only records the attached strakes'
                    // stiffness values.
                    if ((filter.eppCurrent != null) && midShipRegion)
                    {
                        BilgeRadius = Owner.GetRuleEngine().ComputeBilgeRadius(sectionID, strake.ID);

                        List<IntermediateLoadSet> maxSEA1 = null;

                        // Sb is read from the chosen EPP's Pressure value. The log and the
                        // breakdown then label it as the spacing sb.
                        Sb = filter.eppCurrent.Pressure.Value.Value;
                        if (ilsBilge != null)
                        {
                            // The stiffness value is the largest PressureInterpolated1 among the
                            // SEA_1 load sets of the intermediate strake. It stays 0 when there
                            // are none.
                            maxSEA1 = ilsBilge.IntermediateLoadSet.FindAll(iLoadSet => iLoadSet.LoadSet.LoadSetId == EnumLoadSetId.SEA_1);
                            if (maxSEA1 != null && maxSEA1.Count > 0)
                            {
                                stiffness = maxSEA1.Max(iLS => iLS.LoadSet.PressureInterpolated1);
                            }

                            // Each transversely framed EPP's intermediate strake is relabelled as
                            // SEA_1, seagoing and the bilge-effective load set, and its calculated
                            // values are cleared. Because ilsBilge is reassigned here, after the
                            // loop it holds the match for the last transversely framed EPP, or
                            // null if that one had no match.
                            foreach (EPPModel eppBilge in strake.ExtendedPlatingProperties)
                            {
                                BilgeEppMatcher matcher = new BilgeEppMatcher();
                                matcher.eppBilge = eppBilge;
                                if (matcher.eppBilge.PlatingType == StiffenerPlatingTypes.TransverselyFramed)
                                {
                                    ilsBilge = ResultStrake.IntermediateStrake.FirstOrDefault(matcher.MatchesBilgeEpp);

                                    if (ilsBilge != null)
                                    {
                                        ilsBilge.LoadCase.Value = EnumLoadCase.SEA_1;
                                        ilsBilge.LoadingCondition.Value = EnumLoadingCondition.Seagoing;
                                        ilsBilge.LoadingConditionId.Value = EnumLoadSetId.BilgeEffective; // 29
                                        ilsBilge.StiffSectMdlCalc.Value = null;
                                        ilsBilge.StiffPLWebCalc.Value = null;
                                        ilsBilge.ReqdWebThkCalc.Value = null;
                                        // With PlateThickRequired cleared, the treq passed to the
                                        // final formula becomes 0 whenever ilsBilge still points
                                        // at one of these relabelled strakes.
                                        ilsBilge.PlateThickRequired.Value = null;
                                    }
                                }
                            }
                        }

                        LogMessage(string.Format(
                            "\n Radius R0= {0}\t Spacing = {1}\t Pressure in SEA_1 = {2} ",
                            BilgeRadius, Sb, stiffness), EnumCategory.Ship, EnumPriority.Normal);

                        // Only the midship branch reaches this point, and that branch already has
                        // a chosen EPP.
                        if (strake.ExtendedPlatingProperties.Count > 0)
                        {
                            StiffenerSpacingCalculator spacingCalculator = new StiffenerSpacingCalculator();
                            // Bilge refers to the same filter object, so every bound and list
                            // written through it is also seen by the filter's own predicates.
                            spacingCalculator.Bilge = filter;
                            // Add Information of yPosition of bilge plate ends
                            spacingCalculator.Bilge._bilgeY_Start =
                                (spacingCalculator.Bilge.strake.VerticalPosition_aft <
                                 spacingCalculator.Bilge.strake.VerticalPosition_fwd
                                    ? spacingCalculator.Bilge.strake.VerticalPosition_aft
                                    : spacingCalculator.Bilge.strake.VerticalPosition_fwd);
                            spacingCalculator.Bilge._bilgeY_End =
                                (spacingCalculator.Bilge.strake.VerticalPosition_aft >=
                                 spacingCalculator.Bilge.strake.VerticalPosition_fwd
                                    ? spacingCalculator.Bilge.strake.VerticalPosition_aft
                                    : spacingCalculator.Bilge.strake.VerticalPosition_fwd);

                            spacingCalculator.Bilge._bilgeZ_Start =
                                (spacingCalculator.Bilge.strake.HorizontalPosition_fwd <=
                                 spacingCalculator.Bilge.strake.HorizontalPosition_aft
                                    ? spacingCalculator.Bilge.strake.HorizontalPosition_fwd
                                    : spacingCalculator.Bilge.strake.HorizontalPosition_aft);
                            spacingCalculator.Bilge._bilgeZ_End =
                                (spacingCalculator.Bilge.strake.HorizontalPosition_fwd >
                                 spacingCalculator.Bilge.strake.HorizontalPosition_aft
                                    ? spacingCalculator.Bilge.strake.HorizontalPosition_fwd
                                    : spacingCalculator.Bilge.strake.HorizontalPosition_aft);

                            // Bottom candidates are ordered by Y from highest to lowest, and side
                            // candidates by Z from lowest to highest. Element 0 of each list is
                            // then the stiffener placed first after the bilge bound in that order.
                            spacingCalculator.Bilge._stiffenersOnBottom =
                                section.Stiffener.FindAll(spacingCalculator.Bilge.IsBelowBilgeStart).OrderByDescending(
                                    stiffener => stiffener.Y).ToList();
                            spacingCalculator.Bilge._stiffenersOnSide =
                                section.Stiffener.FindAll(spacingCalculator.Bilge.IsAboveBilgeEnd).OrderBy(
                                    stiffener => stiffener.Z).ToList();

                            spacingCalculator._stiffSpacingBottom = 0;
                            spacingCalculator._stiffSpacingSideShell = 0;

                            // Spacings are only set when both sides have at least two candidates.
                            // They are stored before the calculator's own predicates filter the
                            // stiffeners again. Otherwise the spacings stay 0 and the first lists
                            // are kept.
                            if (spacingCalculator.Bilge._stiffenersOnBottom.Count >= 2 &&
                                spacingCalculator.Bilge._stiffenersOnSide.Count >= 2)
                            {
                                spacingCalculator._stiffSpacingBottom =
                                    (Math.Abs(spacingCalculator.Bilge._stiffenersOnBottom[0].Y -
                                              spacingCalculator.Bilge._stiffenersOnBottom[1].Y));
                                spacingCalculator._stiffSpacingSideShell =
                                    (Math.Abs(spacingCalculator.Bilge._stiffenersOnSide[0].Z -
                                              spacingCalculator.Bilge._stiffenersOnSide[1].Z));

                                spacingCalculator.Bilge._stiffenersOnBottom =
                                    section.Stiffener.FindAll(spacingCalculator.IsOnBottomStiffener).OrderByDescending(
                                        stiffener => stiffener.Y).ToList();
                                spacingCalculator.Bilge._stiffenersOnSide =
                                    section.Stiffener.FindAll(spacingCalculator.IsOnSideStiffener).OrderBy(
                                        stiffener => stiffener.Z).ToList();
                            }

                            // The counts are checked again because the second filtering may leave
                            // fewer than two stiffeners on a side. In that case the deltas stay 0
                            // and ALGO_HC is not called.
                            if (spacingCalculator.Bilge._stiffenersOnBottom.Count >= 2 &&
                                spacingCalculator.Bilge._stiffenersOnSide.Count >= 2)
                            {
                                // Δs1 is the gap from the lower bilge bound down to the first
                                // bottom stiffener, clamped at 0 and capped at one third of the
                                // first bottom spacing. For example, a bound of 1400, stiffeners
                                // at 1100 and 500 give 300, which is capped to 200.
                                deltaS1 = Math.Min(spacingCalculator.Bilge._bilgeY_Start,
                                    spacingCalculator.Bilge._bilgeY_End) -
                                          spacingCalculator.Bilge._stiffenersOnBottom[0].Y;
                                deltaS1 = (deltaS1 < 0) ? 0 : deltaS1;
                                deltaS1 = Math.Min(deltaS1,
                                    (spacingCalculator.Bilge._stiffenersOnBottom[0].Y -
                                     spacingCalculator.Bilge._stiffenersOnBottom[1].Y) / 3);

                                // Δs2 is the gap from the upper Z bound up to the first side
                                // stiffener, clamped and capped the same way. For example, a bound
                                // of 2000 and stiffeners at 2450 and 3200 give 450, which is
                                // capped to 250.
                                deltaS2 = spacingCalculator.Bilge._stiffenersOnSide[0].Z -
                                          Math.Max(spacingCalculator.Bilge._bilgeZ_Start,
                                              spacingCalculator.Bilge._bilgeZ_End);
                                deltaS2 = (deltaS2 < 0) ? 0 : deltaS2;
                                deltaS2 = Math.Min(deltaS2,
                                    (spacingCalculator.Bilge._stiffenersOnSide[1].Z -
                                     spacingCalculator.Bilge._stiffenersOnSide[0].Z) / 3);


                                LogMessage(
                                    string.Format(
                                        "\n deltaS1 = {0} \t deltaS2 = {1} ", deltaS1,
                                        deltaS2), EnumCategory.Ship, EnumPriority.Normal);

                                // ALGO_HC only runs for a positive radius. It receives the
                                // coordinates of the two nearest stiffeners on each side, both
                                // deltas, the SEA_1 pressure, the radius and Sb. Its result is not
                                // read here.
                                if (BilgeRadius > 0)
                                {
                                    Owner.ALGO_HC(section, strakeResults,
                                        spacingCalculator.Bilge._stiffenersOnBottom[0].Y,
                                        spacingCalculator.Bilge._stiffenersOnBottom[1].Y,
                                        spacingCalculator.Bilge._stiffenersOnSide[0].Z,
                                        spacingCalculator.Bilge._stiffenersOnSide[1].Z, deltaS1, deltaS2,
                                        stiffness, BilgeRadius, Sb);
                                }
                            }
                        }
                        // The breakdown entries are only built when Composite.IntermediateCalc is
                        // set. The thickness value itself is calculated either way.
                        if (Composite.IntermediateCalc)
                        {
                            // Clearing Body before the entries are added builds the breakdown
                            // afresh on each call.
                            _Splthickness.Body = null; // default value

                            if (_Splthickness.Body == null)
                            {
                                _Splthickness.Description = "Required net thickness of bilge plate, t-spl";
                                _Splthickness.Comments = "1-6-4/2.2.2";

                                // The effective radius is R0 plus half the two deltas. For
                                // example, R0 600, Δs1 200 and Δs2 250 give 825.
                                Rec.Value = BilgeRadius +
                                            0.5 * (deltaS1 + deltaS2);
                                _Splthickness.AddCalculation(
                                    new DataAttribute<double>(section.XPosition,
                                        "x-cordinate of calculation point respect to cordinate system", "m"),
                                    "1-1-4/Table 2", "");
                                _Splthickness.AddCalculation(
                                    new SteelPWNA().VerticalPosition,
                                    "1-1-4/Table 2", "");

                                // The treq line is added only when no transversely framed EPP
                                // exists. With no result for the EPP, treq is recorded as 0.
                                if (!transverselyFramedStiff)
                                {
                                    _Splthickness.AddCalculation(
                                        new DataAttribute<double>(Convert.ToDouble(ilsBilge?.PlateThickRequired.Value),
                                            "Required net thickness, treq", "mm"),
                                        "1-6-4/2.2.2", "");
                                }
                                // Thickness values of 0 are recorded when the adjacent bottom or
                                // side result was not found.
                                _Splthickness.AddCalculation(
                                    new DataAttribute<double>(btmT,
                                        "Offered net thickness of bottom plate attached to bilge", "mm"),
                                    "-", "");
                                _Splthickness.AddCalculation(
                                    new DataAttribute<double>(sideT,
                                        "Offered net thickness of side shell plate attached to bilge", "mm"),
                                    "-", "");
                                _Splthickness.AddCalculation(
                                    new DataAttribute<double>(Sb,
                                        "Distance between transverse stiffeners, webs or bilge brackets, sb", "mm"),
                                    "1-6-4/2.2.6", "");


                                // Rec is added as one entry and carries its own sub-breakdown of
                                // R0, Δs1 and Δs2.
                                _Splthickness.AddCalculation(Rec, "1-6-4/2.2.2", "");
                                if (Rec.Body == null)
                                {
                                    Rec.AddCalculation(
                                        new DataAttribute<double>(BilgeRadius,
                                            "Radius of curvature, R0", "mm"), "1-6-4/2.2.3", "");
                                    Rec.AddCalculation(
                                        new DataAttribute<double>(deltaS1,
                                            "Distance between the lower turn of bilge and the outermost bottom longitudinal, Δs1", "mm"),
                                        "1-6-4/2.2.4", "");
                                    Rec.AddCalculation(
                                        new DataAttribute<double>(deltaS2,
                                            "Distance between the upper turn of bilge and the lowest side longitudinal, Δs2", "mm"),
                                        "1-6-4/2.2.5", "");
                                }
                            }
                        }  // Ends intermediate calculations
                    }

                    else
                    {

                        // Outside the midship range, or without an EPP, the breakdown lists only
                        // the position and the attached strakes' stiffness values. The labels
                        // describe these values as required net thicknesses.
                        if (Composite.IntermediateCalc)
                        {
                            // As in the midship branch, clearing Body makes the entries below
                            // start from an empty breakdown.
                            _Splthickness.Body = null; // default value

                            // Adding detail to calculation of required net thickness
                            if (_Splthickness.Body == null)
                            {
                                _Splthickness.Description = "Required net thickness of bilge plate, t-spl";
                                _Splthickness.Comments = "1-6-4/2.2.2";
                                // Adding information of x-cordinate 
                                _Splthickness.AddCalculation(
                                    new DataAttribute<double>(section.XPosition,
                                        "x-cordinate of calculation point respect to cordinate system", "m"),
                                    "1-1-4/Table 2", "");
                                _Splthickness.AddCalculation(
                                    new SteelPWNA().VerticalPosition,
                                    "1-1-4/Table 2", "");
                                _Splthickness.AddCalculation(
                                    new DataAttribute<double>(sideS, "Required net thickness of attached side strake", "mm"),
                                    "-", "");
                                _Splthickness.AddCalculation(
                                    new DataAttribute<double>(bottomS, "Required net thickness of attached bottom strake", "mm"),
                                    "-", "");
                            }
                        }
                    } // Ends else 
                }
                // When no result matches the current strake, or no intermediate strake matches
                // the chosen EPP, ilsBilge is null and treq counts as 0.
                _Splthickness.Value = CalculateSpecialNetThickness(StrakeTypes.SpecialStrengthendBottom, transperRatio, sideT,
                    btmT, sideS, bottomS, deltaS1, deltaS2, stiffness, BilgeRadius, Sb, 0, 0, 0,
                    Convert.ToDouble(ilsBilge?.PlateThickRequired.Value), transverselyFramedStiff);

                // The returned object is the calculator's field, which the next call replaces.
                return _Splthickness;
            }
        }
    }
}

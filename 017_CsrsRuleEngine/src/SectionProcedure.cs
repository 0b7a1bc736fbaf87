/*
 * Derives three cargo-hold measurements for a ship section from its strake geometry and stores
 * them in the section's BH, BIB and HHPL dictionaries, keyed by loading condition.
 * CalculateCargoHoldInformation resets those dictionaries and sets the section's deck height
 * through the model manager. It then runs GetCargoHoldInformation on the section itself and, for a
 * non-midship section, again on the midship section from LongModelinglModel.Instance.
 * GetCargoHoldInformation picks bilge, side, hopper and upper strakes by their extreme
 * coordinates, converts them to metres and adds the results to the current section.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.CustomException;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Csrs.RuleEngine
{
    /// <summary>
    /// Cargo hold values of a section
    /// </summary>
    public class SectionProcedure
    {
        NonRuleManager m_nonRuleManager;
        #region Constructor
        public SectionProcedure()
        {
            m_nonRuleManager = new NonRuleManager();
        }
        #endregion


        #region Methods

        /// <summary>
        /// The load calculations of a craft (RuleManager.LoadCalculations): its cargo hold values.
        /// </summary>
        public void LoadCalcualtionForCraft(SectionModel section)
        {
            CalculateCargoHoldInformation(section);
        }

        public void CalculateCargoHoldInformation(SectionModel section)
        {
            ModelManager modelPreparationManager = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            // New dictionaries are needed because GetCargoHoldInformation uses Add, which throws
            // on a key already present, so replacing them lets a section be recalculated.
            section.BH = new Dictionary<EnumLoadingCondition, double>();
            section.BIB = new Dictionary<EnumLoadingCondition, double>();
            section.HHPL = new Dictionary<EnumLoadingCondition, double>();

            // The deck height, in metres.
            section.DeckHeight.Value = ((IDataQueryAPI)modelPreparationManager).GetDeckZPositionInM(section.SectionID.Value);

            // In Ballast condition 
            GetCargoHoldInformation(section, EnumLoadingCondition.Ballast);

            // Values of the midship section
            if (!section.IsMidShipSection.Value)
            {
                // At least one section must be flagged midship; otherwise FirstOrDefault returns
                // null and GetCargoHoldInformation throws a NullReferenceException when it reads
                // the section ID.
                var midshipSection = LongModelinglModel.Instance.SectionList.FirstOrDefault(a => a.IsMidShipSection.Value);
                GetCargoHoldInformation(section, EnumLoadingCondition.Heavy, true, midshipSection);
            }

        }

        /// <summary>
        /// Deck height to longitudinal center line(m)
        /// </summary>
        /// <param name="currentSection"> The sectionmodel to be set the values</param>
        /// <param name="loadingCondition">Heavy / Ballast</param>
        /// <param name="isMidship">Is the section Midship</param>
        /// <param name="midshipSection">The Midship section</param>
        public void GetCargoHoldInformation(SectionModel currentSection, EnumLoadingCondition loadingCondition, bool isMidship = false, SectionModel midshipSection = null)
        {

            double lowerWidth = 0;
            double upperWidth = 0;
            double iHhd = 0;
            double hbh = 0;
            double hbhd = 0;

            // setting up the section requires to compute
            SectionModel sectionModel = null;
            ModelManager modelPreparationManager = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");

            // With isMidship set, geometry is read from midshipSection, but the results are still
            // written to currentSection.
            if (isMidship)
            {
                sectionModel = midshipSection;
            }
            else
            {
                sectionModel = currentSection;
            }


            List<StrakeModel> lstSideStrake = null;

            // IsApplicable with argument 0 chooses the breadth rule: either the sum of the bilge
            // and side strake Y extents, or the doubled Y of a hopper strake.
            if (((IDataQueryAPI)modelPreparationManager).IsApplicable(sectionModel.SectionID.Value, 0))
            {
                lstSideStrake = null;
                lstSideStrake = sectionModel.StrakeList.Where(a => a.MemberType.Value == StrakeTypes.Bilge).ToList();

                if (lstSideStrake != null && lstSideStrake.Count > 0)
                {
                    // The second OrderBy re-sorts the whole list by EndZ, and because LINQ
                    // ordering is stable, StartZ only breaks ties, so this takes the strake with
                    // the lowest EndZ.
                    StrakeModel lowerMostStrake = lstSideStrake.OrderBy(a => a.StartZ.Value).OrderBy(a => a.EndZ.Value).FirstOrDefault();

                    if (lowerMostStrake != null)
                    {
                        lowerWidth = Math.Max(lowerMostStrake.StartY.Value, lowerMostStrake.EndY.Value);
                    }
                }

                lstSideStrake = null;
                lstSideStrake = sectionModel.StrakeList.Where(a => a.MemberType.Value == StrakeTypes.Side).ToList();
                if (lstSideStrake != null && lstSideStrake.Count > 0)
                {
                    StrakeModel upperStrake = lstSideStrake.OrderByDescending(a => a.StartZ.Value).OrderByDescending(a => a.EndZ.Value).FirstOrDefault();

                    if (upperStrake != null)
                    {
                        upperWidth = Math.Max(upperStrake.StartY.Value, upperStrake.EndY.Value);
                    }
                }

                // Dividing by 1000 gives metres; for example, lowerWidth 12000 and upperWidth
                // 16000 give 28.0. A strake kind that is absent contributes 0.
                iHhd = (lowerWidth + upperWidth) / 1000;
            }
            else
            {
                lstSideStrake = null;
                lstSideStrake = sectionModel.StrakeList.Where(a => a.MemberType.Value == StrakeTypes.Hopper).ToList();

                if (lstSideStrake != null && lstSideStrake.Count > 0)
                {
                    StrakeModel hopperStrake = lstSideStrake.FirstOrDefault();

                    if (hopperStrake != null)
                    {
                        // Only the first hopper strake in list order is used, and its larger Y is
                        // doubled, so a Y of 14500 gives 29.0.
                        iHhd = Math.Max(hopperStrake.StartY.Value, hopperStrake.EndY.Value) * 2 / 1000;
                    }
                }
            }

            lstSideStrake = null;
            lstSideStrake = sectionModel.StrakeList.Where(a => a.MemberType.Value == StrakeTypes.Side).ToList();
            if (lstSideStrake != null && lstSideStrake.Count > 0)
            {
                StrakeModel upperStrake = lstSideStrake.OrderByDescending(a => a.StartZ.Value).OrderByDescending(a => a.EndZ.Value).FirstOrDefault();

                if (upperStrake != null)
                {
                    // Height of the top side strake above deck, for example Z 21000 with a deck
                    // height of 18.5 gives 2.5. In the midship case this uses the DeckHeight
                    // already stored on the midship section.
                    hbh = Math.Max(upperStrake.StartZ.Value, upperStrake.EndZ.Value) / 1000 - sectionModel.DeckHeight.Value;
                }
            }

            lstSideStrake = null;
            lstSideStrake = sectionModel.StrakeList.Where(a => a.MemberType.Value == StrakeTypes.Upper).ToList();
            if (lstSideStrake != null && lstSideStrake.Count > 0)
            {
                StrakeModel upperStrake = lstSideStrake.OrderByDescending(a => a.StartY.Value).OrderByDescending(a => a.EndY.Value).FirstOrDefault();

                if (upperStrake != null)
                {
                    // The upper strake with the largest EndY is doubled to a full width, for
                    // example a Y of 9000 gives 18.0.
                    hbhd = Math.Max(upperStrake.StartY.Value, upperStrake.EndY.Value) * 2 / 1000;
                }
            }

            // The key depends only on isMidship: midship-derived values go under Ballast and the
            // section's own values go under Heavy.
            if (isMidship)
            {
                currentSection.BH.Add(EnumLoadingCondition.Ballast, iHhd);
                currentSection.BIB.Add(EnumLoadingCondition.Ballast, hbhd);
                currentSection.HHPL.Add(EnumLoadingCondition.Ballast, hbh);
            }
            else
            {
                currentSection.BH.Add(EnumLoadingCondition.Heavy, iHhd);
                currentSection.BIB.Add(EnumLoadingCondition.Heavy, hbhd);
                currentSection.HHPL.Add(EnumLoadingCondition.Heavy, hbh);
            }

            Log.Trace(String.Format("Bh: {0}, Bib: {1}, Hhpl: {2}", iHhd, hbhd, hbh));

        }

        #endregion

    }
}

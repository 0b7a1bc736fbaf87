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

        public void CalculateCargoHoldInformation(SectionModel section)
        {
            ModelManager modelPreparationManager = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            // The dictionaries are recreated on every call. GetCargoHoldInformation uses Add,
            // which throws on a duplicate key, so each condition can be filled only once per run.
            section.Hhd = new Dictionary<EnumLoadingCondition, double>();
            section.Hbhd = new Dictionary<EnumLoadingCondition, double>();
            section.Hbh = new Dictionary<EnumLoadingCondition, double>();

            // The model reports deck height in millimetres, and it is stored in metres.
            section.CargoHold.DeckHeightMidShip = modelPreparationManager.GetDeckHeight(section.SectionInfo.SectionNumber) / 1000d;

            // In Ballast condition 
            GetCargoHoldInformation(section, EnumLoadingCondition.Ballast);

            // Values of the midship section
            if (!section.SectionLocation.IsMidship)
            {
                // The midship section can be null if no section is flagged as midship. It is then
                // used without a null check.
                var midshipSection = ModelManager.Instance.SectionList.FirstOrDefault(a => a.SectionLocation.IsMidship);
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

            if (isMidship)
            {
                sectionModel = midshipSection;
            }
            else
            {
                sectionModel = currentSection;
            }


            List<StrakeModel> lstSideStrake = null;

            // The deck test is made for deck index 0 of the chosen section. It decides whether the
            // breadth comes from bilge plus side strakes or from the hopper strake.
            if (modelPreparationManager.HasDeck(sectionModel.SectionInfo.SectionNumber, 0))
            {
                lstSideStrake = null;
                lstSideStrake = sectionModel.StrakeList.Where(a => a.StrakeType == (int)StrakeTypes.Bilge).ToList();

                if (lstSideStrake != null && lstSideStrake.Count > 0)
                {
                    // The second OrderBy is the primary sort, so the lowest ZEnd is chosen and
                    // ZStrake only breaks ties.
                    StrakeModel lowerMostStrake = lstSideStrake.OrderBy(a => a.ZStrake).OrderBy(a => a.ZEnd).FirstOrDefault();

                    if (lowerMostStrake != null)
                    {
                        // The larger of the two Y ends is taken as the width, in millimetres.
                        lowerWidth = Math.Max(lowerMostStrake.YStrake, lowerMostStrake.YEnd);
                    }
                }

                lstSideStrake = null;
                lstSideStrake = sectionModel.StrakeList.Where(a => a.StrakeType == (int)StrakeTypes.Side).ToList();
                if (lstSideStrake != null && lstSideStrake.Count > 0)
                {
                    // The later OrderByDescending is the primary key, so the highest ZEnd wins and
                    // ZStrake only breaks ties.
                    StrakeModel upperStrake = lstSideStrake.OrderByDescending(a => a.ZStrake).OrderByDescending(a => a.ZEnd).FirstOrDefault();

                    if (upperStrake != null)
                    {
                        upperWidth = Math.Max(upperStrake.YStrake, upperStrake.YEnd);
                    }
                }

                // Both widths are added and converted to metres. A width stays 0 when its strake
                // type is absent.
                iHhd = (lowerWidth + upperWidth) / 1000;
            }
            else
            {
                lstSideStrake = null;
                lstSideStrake = sectionModel.StrakeList.Where(a => a.StrakeType == (int)StrakeTypes.Hopper).ToList();

                if (lstSideStrake != null && lstSideStrake.Count > 0)
                {
                    // Only the first hopper strake in list order is used. Its half-breadth is
                    // doubled to give a full breadth.
                    StrakeModel hopperStrake = lstSideStrake.FirstOrDefault();

                    if (hopperStrake != null)
                    {
                        iHhd = Math.Max(hopperStrake.YStrake, hopperStrake.YEnd) * 2 / 1000;
                    }
                }
            }

            lstSideStrake = null;
            lstSideStrake = sectionModel.StrakeList.Where(a => a.StrakeType == (int)StrakeTypes.Side).ToList();
            if (lstSideStrake != null && lstSideStrake.Count > 0)
            {
                StrakeModel upperStrake = lstSideStrake.OrderByDescending(a => a.ZStrake).OrderByDescending(a => a.ZEnd).FirstOrDefault();

                if (upperStrake != null)
                {
                    // The deck height is subtracted from the section being computed, which is the
                    // midship section when isMidship is true.
                    hbh = Math.Max(upperStrake.ZStrake, upperStrake.ZEnd) / 1000 - sectionModel.CargoHold.DeckHeightMidShip;
                }
            }

            lstSideStrake = null;
            lstSideStrake = sectionModel.StrakeList.Where(a => a.StrakeType == (int)StrakeTypes.Upper).ToList();
            if (lstSideStrake != null && lstSideStrake.Count > 0)
            {
                // The strake with the largest YEnd is chosen, with YStrake as the tie-breaker. Its
                // half-breadth is doubled.
                StrakeModel upperStrake = lstSideStrake.OrderByDescending(a => a.YStrake).OrderByDescending(a => a.YEnd).FirstOrDefault();

                if (upperStrake != null)
                {
                    hbhd = Math.Max(upperStrake.YStrake, upperStrake.YEnd) * 2 / 1000;
                }
            }

            // Values taken from the midship section are stored under Ballast, and all others under
            // Heavy, whatever loadingCondition was passed in.
            if (isMidship)
            {
                currentSection.Hhd.Add(EnumLoadingCondition.Ballast, iHhd);
                currentSection.Hbhd.Add(EnumLoadingCondition.Ballast, hbhd);
                currentSection.Hbh.Add(EnumLoadingCondition.Ballast, hbh);
            }
            else
            {
                currentSection.Hhd.Add(EnumLoadingCondition.Heavy, iHhd);
                currentSection.Hbhd.Add(EnumLoadingCondition.Heavy, hbhd);
                currentSection.Hbh.Add(EnumLoadingCondition.Heavy, hbh);
            }

            // The log labels differ from the variable names. Bh is iHhd, Bib is hbhd and Hhpl is
            // hbh, all in metres.
            Log.Trace(String.Format("Bh: {0}, Bib: {1}, Hhpl: {2}", iHhd, hbhd, hbh));

        }

        #endregion

    }
}

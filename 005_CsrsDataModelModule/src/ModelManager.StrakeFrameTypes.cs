/*
 * Part of ModelManager with static helpers: one builds the application header and stamps it with a
 * version read from an executable on disk, one deletes the current assessment file, one creates
 * the shared manager instance, and the rest classify a structural member into a FrameType. Each
 * classifier reads the current ship type from AppContext and may compare the absolute Y (breadth)
 * or Z (height) of the member's start and end points with static boundary arrays, m_minY and the
 * IsducktKeel flag. These methods only read that state, so it must hold the current section's
 * boundaries before any classifier runs.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using System;
using System.IO;
using System.Windows;
using Microsoft.Practices.Unity;
using System.Diagnostics;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Returns the header kept on the container's "Root" entity, or a new one if none is
        /// stored. NEW and REV modes always overwrite AppVer with the file version; any other mode
        /// sets it only when it is empty. The header is then stored back on Root so later callers
        /// share the same object.
        /// </summary>
        public static ApplicationHeaderInformation GetAppHeaderInfo()
        {
            // The Resolve call is outside the try block, so a failure to resolve Root reaches the
            // caller instead of being logged.
            ApplicationHeaderInformation retVal = Container.Resolve<Csrs.DataModel.Entities.Root>("Root").AppHeaderInformation;
            try
            {
                retVal = retVal ?? new ApplicationHeaderInformation();
                // The version comes from the TALROBEX.exe file on disk resolved against the working
                // directory, not from the running assembly; if that file is missing the exception
                // is logged and the header returned without a new version.
                string appVersion = string.Format("{0}", FileVersionInfo.GetVersionInfo("TALROBEX.exe").FileVersion);
                // Example: in NEW mode a stored "1.0" is replaced; in another mode a stored "1.0"
                // is kept, but a null or empty value is filled in.
                if (Csrs.Common.AppContext.Current.ApplicationMode == Csrs.Common.CommonEntities.Enumeration.ShipModeTypes.NEW ||
                    string.IsNullOrEmpty(retVal.AppVer))
                {
                    retVal.AppVer = appVersion;
                }
                // Checked separately so that REV also replaces a non-empty stored version, just as
                // NEW does.
                if (Csrs.Common.AppContext.Current.ApplicationMode == Csrs.Common.CommonEntities.Enumeration.ShipModeTypes.REV)
                {
                    retVal.AppVer = appVersion;
                }
                // This matters when a new header was created above; otherwise Root already holds
                // the same reference.
                Container.Resolve<Csrs.DataModel.Entities.Root>("Root").AppHeaderInformation = retVal;
            }
            catch (Exception ex)
            {
                // The exception is swallowed and retVal is still returned, possibly a new header
                // that was never stored on Root if the failure came before the write-back.
                CsrsFrameworkHelper.Log(ex, EnumCategory.SYSTM, EnumPriority.HIGH);
            }
            return retVal;
        }

        /// <summary>
        /// Delete the assessment file if the file exists
        /// </summary>
        public static void DeleteAssessmentFile()
        {
            // Only the exact empty string returns early; a null name reaches File.Exists, which
            // returns false for null.
            string assementFileName = csrsDataModelManager.FileName;
			if (assementFileName == string.Empty)
			{
				return;
			}
			if (File.Exists(assementFileName))
			{
				try
				{
					File.Delete(assementFileName);
				}
				catch (Exception ex)
				{
					// Only the message is logged and the error is swallowed, so callers cannot
					// tell whether the file was removed.
					CsrsFrameworkHelper.Log(ex.Message, EnumCategory.SYSTM, EnumPriority.CRITICAL);
				}
			}
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Initialize()
        {
            // Replaces the shared static instance on every call, dropping whatever state the
            // previous instance held.
            csrsDataModelManager = new ModelManager();
        }
        /// <summary>
        /// A bilge member counts as BOTTOM only on SINGLE ships and as OTHERS on any other type.
        /// </summary>
        private static FrameType OnBilge(SectionModel sec, EPPModel _epp)
        {
            if (Csrs.Common.AppContext.Current.ShipType.Equals(ShipType.SINGLE))
            {
                return FrameType.BOTTOM;
            }
            else
            {
                return FrameType.OTHERS;
            }
        }

        /// <summary>
        /// A stool member gets its own STOOL type only on SWATH ships.
        /// </summary>
        private static FrameType OnStool(SectionModel secid, EPPModel _epp)
        {
            if (Csrs.Common.AppContext.Current.ShipType.Equals(ShipType.SWATH))
            {
                return FrameType.STOOL;
            }
            else
            {
                return FrameType.OTHERS;
            }
        }

        /// <summary>
        /// Fallback classifier: returns OTHERS whatever the ship type or coordinates.
        /// </summary>
        private static FrameType OnDefault(SectionModel secid, EPPModel _epp)
        {
            return FrameType.OTHERS;
        }

        /// <summary>
        /// Splits bottom members by the |Y| of both ends into bands: inside m_minY gives DuctKeel
        /// (only when IsducktKeel is set), inside m_innerbottomAndHopper[0] gives KEEL, and
        /// anything else gives BOTTOM on SINGLE ships and OTHERS on other types. Both ends must lie
        /// inside a band, so a member that crosses a boundary falls to the outer result. Example:
        /// m_minY 1.0, boundary 3.0, duct keel set: ends at -0.5 and 0.8 give DuctKeel; 0.5 and 2.0
        /// give KEEL; 2.0 and 4.0 give BOTTOM on a SINGLE ship.
        /// </summary>
        private static FrameType OnBottom(SectionModel _section, EPPModel _epp)
        {
            if (Csrs.Common.AppContext.Current.ShipType.Equals(ShipType.SINGLE))
            {
                if (!IsducktKeel)
                {
                    // Math.Abs lets port and starboard coordinates be tested against the same
                    // boundary; .Value throws if either coordinate is null.
                    if (Math.Abs(_epp.StartY.Value) <= m_innerbottomAndHopper[0] && Math.Abs(_epp.EndY.Value) <= m_innerbottomAndHopper[0])
                    {
                        return FrameType.KEEL;// "KEEL"
                    }
                    return FrameType.BOTTOM;
                }
                else
                {
                    // The duct keel test runs first, so a member inside both bands is classed as
                    // DuctKeel, not KEEL.
                    if (Math.Abs(_epp.StartY.Value) <= m_minY && Math.Abs(_epp.EndY.Value) <= m_minY)
                    {
                        return FrameType.DuctKeel;// "DUCT_KEEL_SECTION;
                    }

                    if (Math.Abs(_epp.StartY.Value) <= m_innerbottomAndHopper[0] && Math.Abs(_epp.EndY.Value) <= m_innerbottomAndHopper[0])
                    {
                        return FrameType.KEEL;
                    }
                    return FrameType.BOTTOM;

                }
            }
            else
            {
                if (!IsducktKeel)
                {
                    if (Math.Abs(_epp.StartY.Value) <= m_innerbottomAndHopper[0] && Math.Abs(_epp.EndY.Value) <= m_innerbottomAndHopper[0])
                    {
                        return FrameType.KEEL;// "KEEL"
                    }
                    return FrameType.OTHERS;
                }
                else
                {
                    if (Math.Abs(_epp.StartY.Value) <= m_minY && Math.Abs(_epp.EndY.Value) <= m_minY)
                    {
                        return FrameType.DuctKeel;// "DUCT_KEEL_SECTION;
                    }

                    if (Math.Abs(_epp.StartY.Value) <= m_innerbottomAndHopper[0] && Math.Abs(_epp.EndY.Value) <= m_innerbottomAndHopper[0])
                    {
                        return FrameType.KEEL;
                    }
                    return FrameType.OTHERS;

                }

            }

        }
        /// <summary>
        /// On SWATH ships a deck member is TopSide only when both ends lie within the inner
        /// hull/deck or topside/deck breadth. A boundary of 0 disables that test, so a deck member
        /// is OTHERS when both boundaries are zero.
        /// </summary>
        private static FrameType OnDeck(SectionModel secid, EPPModel _epp)
        {
            if (Csrs.Common.AppContext.Current.ShipType == ShipType.SINGLE)
            {
               return FrameType.TopSide;// "DECK_SINGLE";
            }
            else if (Csrs.Common.AppContext.Current.ShipType == ShipType.SWATH)
            {
                if ((m_innerhullAndDeck[0] != 0 && Math.Abs(_epp.StartY.Value) <= m_innerhullAndDeck[0] && Math.Abs(_epp.EndY.Value) <= m_innerhullAndDeck[0]) ||
                    (m_topSideAndDeck[0] != 0 && Math.Abs(_epp.StartY.Value) <= m_topSideAndDeck[0] && Math.Abs(_epp.EndY.Value) <= m_topSideAndDeck[0]))
                {
                    return FrameType.TopSide;// "DECK_SWATH_SECTION?;"
                }
                else
                {
                    return FrameType.OTHERS;
                }
            }
            else
            {
                return FrameType.OTHERS;
            }
        }

        /// <summary>
        /// Exposed deck, gunwale, hatch coaming and non-exposed deck all follow the same rule:
        /// OTHERS on CATAMARAN ships and TopSide on every other type.
        /// </summary>
        private static FrameType OnExposedDeck(SectionModel secid, EPPModel _epp)
        {
            if (Csrs.Common.AppContext.Current.ShipType == ShipType.CATAMARAN)
            {
                return FrameType.OTHERS;
            }
            else
            {
                return FrameType.TopSide;// "EXPOSEDDECK";
            }
        }
        private static FrameType OnGunwale(SectionModel secid, EPPModel _epp)
        {
            if (Csrs.Common.AppContext.Current.ShipType.Equals(ShipType.CATAMARAN))
            {
                return FrameType.OTHERS;
            }
            else
            {
                return FrameType.TopSide;// (CommonConstants.GUNWALE;
            }
        }

        private static FrameType OnHatchCoaming(SectionModel secid, EPPModel _epp)
        {
            if (Csrs.Common.AppContext.Current.ShipType.Equals(ShipType.CATAMARAN))
            {
                return FrameType.OTHERS;
            }
            else
            {
                return FrameType.TopSide;// CommonConstants.HATCH_COAMING;
            }
        }

        /// <summary>
        /// A hopper member counts as BOTTOM only on SINGLE ships.
        /// </summary>
        private static FrameType OnHopper(SectionModel secid, EPPModel _epp)
        {
            if (Csrs.Common.AppContext.Current.ShipType.Equals(ShipType.SINGLE))
            {
                return FrameType.BOTTOM;// CommonConstants.HOPPER;
            }
            else
            {
                return FrameType.OTHERS;
            }
        }

        /// <summary>
        /// Inner hull members are never given a specific frame type here.
        /// </summary>
        private static FrameType OnInnerHull(SectionModel secid, EPPModel _epp)
        {
            return FrameType.OTHERS;
        }

        /// <summary>
        /// Ignores ship type: a keel member is KEEL unless the duct keel flag is set and both ends
        /// lie within m_minY, which gives DuctKeel.
        /// </summary>
        private static FrameType OnKeel(SectionModel secid, EPPModel _epp)
        {
            if (IsducktKeel)
            {
                if ((Math.Abs(_epp.StartY.Value) <= m_minY && Math.Abs(_epp.EndY.Value) <= m_minY))
                {
                    return FrameType.DuctKeel;// "DUCT_KEEL";
                }
                else
                {
                    return FrameType.KEEL;// "KEEL";
                }
            }
            else
            {
                return FrameType.KEEL;// "KEEL";
            }
        }

        private static FrameType OnNonExposedDeck(SectionModel secid, EPPModel _epp)
        {
            if (Csrs.Common.AppContext.Current.ShipType.Equals(ShipType.CATAMARAN))
            {
                return FrameType.OTHERS;
            }
            else
            {
                return FrameType.TopSide;// CommonConstants.NONEXPOSEDDECK;
            }
        }

        /// <summary>
        /// On SINGLE ships a member with both ends at or below either hopper height (index 1) is
        /// BOTTOM. Failing that, both ends at or above a non-zero topside height make it TopSide;
        /// otherwise it is OTHERS. Example: hopper 2.0, topside 10.0: Z of 1.0 and 1.5 gives
        /// BOTTOM, 11 and 12 give TopSide, 5 and 12 give OTHERS. The lower test runs first, so it
        /// wins if the bands overlap.
        /// </summary>
        private static FrameType OnSheerStrake(SectionModel secid, EPPModel _epp)
        {
            if (Csrs.Common.AppContext.Current.ShipType == ShipType.SINGLE)
            {
                // Unlike the topside test below, the hopper heights have no zero guard, so a zero
                // boundary matches only members lying at Z 0.
                if ((Math.Abs(_epp.StartZ.Value) <= m_innerhullAndHopper[1] && Math.Abs(_epp.EndZ.Value) <= m_innerhullAndHopper[1]) ||
                    (Math.Abs(_epp.StartZ.Value) <= m_sideshellAndHopper[1] && Math.Abs(_epp.EndZ.Value) <= m_sideshellAndHopper[1]))
                {
                    return FrameType.BOTTOM;// "SHEER_STRAKE";
                }

                if ((m_sideshellAndTopside[1] != 0 && Math.Abs(_epp.StartZ.Value) >= m_sideshellAndTopside[1] && Math.Abs(_epp.EndZ.Value) >= m_sideshellAndTopside[1])
                      || (m_innerhullAndTopSide[1] != 0 && Math.Abs(_epp.StartZ.Value) >= m_innerhullAndTopSide[1] && Math.Abs(_epp.EndZ.Value) >= m_innerhullAndTopSide[1]))
                {
                    return FrameType.TopSide;
                }
                else
                {
                    return FrameType.OTHERS;

                }

            }
            else
            {
                return FrameType.OTHERS;
            }
        }

        /// <summary>
        /// Uses the same height bands and test order as the sheer strake classifier, so both member
        /// kinds classify the same way.
        /// </summary>
        private static FrameType OnSideShell(SectionModel secid, EPPModel _epp)
        {
            if (Csrs.Common.AppContext.Current.ShipType == ShipType.SINGLE)
            {
                if ((Math.Abs(_epp.StartZ.Value) <= m_innerhullAndHopper[1] && Math.Abs(_epp.EndZ.Value) <= m_innerhullAndHopper[1]) ||
                    (Math.Abs(_epp.StartZ.Value) <= m_sideshellAndHopper[1] && Math.Abs(_epp.EndZ.Value) <= m_sideshellAndHopper[1]))
                {
                    return FrameType.BOTTOM;// "SIDE_SHEEL_HOPPER";
                }

                if ((m_sideshellAndTopside[1] != 0 && Math.Abs(_epp.StartZ.Value) >= m_sideshellAndTopside[1] && Math.Abs(_epp.EndZ.Value) >= m_sideshellAndTopside[1])
                      || (m_innerhullAndTopSide[1] != 0 && Math.Abs(_epp.StartZ.Value) >= m_innerhullAndTopSide[1] && Math.Abs(_epp.EndZ.Value) >= m_innerhullAndTopSide[1]))
                {
                    return FrameType.TopSide;// "SIDE_SHEEL_TOPSIDE";
                }
                else
                {
                    return FrameType.OTHERS;

                }
            }
            else
            {
                return FrameType.OTHERS;
            }
        }

        /// <summary>
        /// A topside member is TopSide only on SINGLE ships and OTHERS otherwise.
        /// </summary>
        private static FrameType OnTopSide(SectionModel secid, EPPModel _epp)
        {
            if (Csrs.Common.AppContext.Current.ShipType.Equals(ShipType.SINGLE))
            {
                return FrameType.TopSide;// "TOPSIDE";
            }
            else
            {
                return FrameType.OTHERS;
            }
        }

    }
}

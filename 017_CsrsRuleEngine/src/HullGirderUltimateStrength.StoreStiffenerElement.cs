/*
 * Builds one stiffener element for the hull girder ultimate strength model and appends it to
 * m_ultimateResidual.StiffElementModels. StoreStiffenerElement takes end coordinates from the
 * plate coordinate list and the stiffener's position, length, angle, spacing and yield. It then
 * looks the stiffener up in the project library and the local scantling results. When both
 * scantling records exist, it derives net web and flange heights, shear areas and net areas by
 * profile type, using HeightOfStiffener for profiles that are not projecting angles or tees. The
 * returned index goes up by one only when an element is stored, so callers feed it into the next
 * call.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.StiffenerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.NonRuleCalculationsModule;
using Csrs.Common;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        /// <summary>
        /// Needs at least six coordinates, with start Y/Z at indices 1 and 2 and end Y/Z at 4 and
        /// 5; indices 0 and 3 are not read. With fewer entries nothing is stored and i comes back
        /// unchanged.
        /// </summary>
        private int StoreStiffenerElement(List<double> plateCoordinate, StiffenerProperty stiffener, Dictionary<string, List<double>> elementInfo, int i)
        {
            if (plateCoordinate.Count >= 6)
            {
                var m_stiffenerMaterial = stiffener.GetMaterial();

                StiffenersModel tmpStiffenerModel = null;

                if (m_projectLibrary != null)
                {
                    // Stays null when there is no library or no entry matches the property name;
                    // the element then keeps its default net dimensions and shear areas.
                    tmpStiffenerModel = m_projectLibrary.StiffenerList.FirstOrDefault(p => p.StiffenerID == stiffener.StiffenerPropertyName);
                }

                var currentElement = new OrdStiffElementModel();
                currentElement.Id = i.ToString();
                currentElement.AttachPlateNoId = stiffener.BaseId.ToString();
                // The stiffener's position: the root its attached plating is walked from (StiffenerPlateDetails), and
                // off the centre line (y not 0) the element counts on both sides (CurvatureLoop).
                currentElement.Y.Value = stiffener.Cn;
                currentElement.Z.Value = stiffener.Cl;

                currentElement.YValue1 = plateCoordinate[1];
                currentElement.ZValue1 = plateCoordinate[2];
                currentElement.YValue2 = plateCoordinate[4];
                currentElement.ZValue2 = plateCoordinate[5];
                currentElement.StiffenerLength = stiffener.StiffenerLength;
                currentElement.StiffenerAngle = stiffener.StiffenerAngle;
                currentElement.StiffenerSpacing = stiffener.StiffenerSpacing;
                //store user input info for fs curve
                if (elementInfo.Keys.Count == 1 && elementInfo.Values.First().Count == 2)
                {
                    // A single key holding exactly two values is replaced by a fresh dictionary
                    // that maps the same key to the four end coordinates Y1, Z1, Y2, Z2. Any other
                    // shape is stored as the caller's own dictionary reference.
                    var tmpDict = new Dictionary<string, List<double>>();
                    tmpDict.Add(elementInfo.Keys.First(), new List<double>() { plateCoordinate[1], plateCoordinate[2], plateCoordinate[4], plateCoordinate[5] });
                    currentElement.UserInputInfo = tmpDict;
                }
                else
                {
                    currentElement.UserInputInfo = elementInfo;
                }

                if (m_stiffenerMaterial != null)
                {
                    currentElement.StiffenerYield = m_stiffenerMaterial.Yield;
                }
                if (tmpStiffenerModel != null)
                {
                    // These zeros are what gets stored when the scantling records are missing,
                    // because the assignments after the scantling branch run either way.
                    var webShearArea = 0.0;
                    var flangeShearArea = 0.0;
                    var netWebHeight = 0.0;
                    var netFlangeHeight = 0.0;

                    var attachedSubStrakeId = GetAttachedSubstrake(m_queryAPI, m_sectionModel.Id, stiffener.BaseId);
                    var consideredStrake = m_sectionModel.Strakes.FirstOrDefault(p => p.Id == attachedSubStrakeId);
                    if (consideredStrake == null)
                    {
                        // The attached id may name a substrake rather than a strake, so the
                        // fallback picks the strake that owns a substrake with that id.
                        consideredStrake = m_sectionModel.Strakes.Where(p => p.SubStrakes.Any(s => s.Id == attachedSubStrakeId)).FirstOrDefault();
                    }
                    // SingleOrDefault throws if two records share the id, and yields null if none
                    // match.
                    LSStiffener tmpStiffenerLSResults = m_localScantlingResults.Stiffeners.SingleOrDefault(p => p.Id == stiffener.BaseId);
                    LSStrake tmpStrakeLSResults = m_localScantlingResults.Strakes.SingleOrDefault(p => p.Id == consideredStrake.Id);

                    if (tmpStrakeLSResults != null && tmpStiffenerLSResults != null)
                    {
                        var height = 0.0;
                        double webHeight = 0.0;
                        double flangeArea = 0.0;

                        if (tmpStiffenerModel.ProfileType == StiffenerProfileType.PROJECTING_ANGLE || tmpStiffenerModel.ProfileType == StiffenerProfileType.PROJECTING_T)
                        {
                            // Projecting angle and tee heights come from the uncorroded sectional
                            // properties keyed by the attached plate id; without an entry, height,
                            // webHeight and flangeArea stay 0.
                            if (m_stiffenersNetSectionalProperty.ContainsKey(Convert.ToInt32(currentElement.AttachPlateNoId)))
                            {
                                var nonCorrodedSectionalProp = m_stiffenersNetSectionalProperty[Convert.ToInt32(currentElement.AttachPlateNoId)];
                                // Only stiffener area (slot 3), NAz (slot 5) and Izz (slot 7) are
                                // filled in; every other slot of the twelve is zero.
                                var sectionalProp = new double[] { 0, 0, 0, nonCorrodedSectionalProp.m_Stiffener_Area, 0, nonCorrodedSectionalProp.m_NAz, 0, nonCorrodedSectionalProp.m_Izz, 0, 0, 0, 0 };

                                var result = ElementShearService.GetAreasOfElement(tmpStiffenerModel.WSWebHeight, tmpStiffenerModel.WSWebThick, tmpStiffenerModel.HWSFlangeWidth, tmpStiffenerModel.WSFlangeThick, tmpStiffenerModel.EdgeRadius, sectionalProp);
                                webHeight = result[2];
                                flangeArea = result[3];
                                // The total height is result[4] plus the flange term in result[3],
                                // which is also kept as flangeArea.
                                height = result[4] + flangeArea;
                            }
                        }
                        else
                        {
                            height = HeightOfStiffener(tmpStiffenerModel.ProfileType, tmpStiffenerModel.WSWebHeight, tmpStiffenerModel.HWSFlangeThick);
                        }

                        // Half the corrosion addition and half the strake thickness are passed in
                        // place of the full values.
                        webShearArea = ElementShearService.GetShearAreaOfWeb(tmpStiffenerModel.ProfileType, height, tmpStiffenerModel.HWSFlangeThick, 0.5 * tmpStiffenerLSResults.CorrosionAddition, 0.5 * tmpStrakeLSResults.Thickness);
                        // Despite the name, this is the web thickness less half the corrosion
                        // addition, e.g. 12 - 0.5 * 2 = 11.
                        flangeShearArea = tmpStiffenerModel.WSWebThick - 0.5 * tmpStiffenerLSResults.CorrosionAddition;

                        // Angle/HP and projecting types derive the net web height from webHeight
                        // through the profile helper. Other types use the web height less half
                        // the corrosion addition, e.g. 100 - 1.0 = 99.
                        netWebHeight = tmpStiffenerModel.ProfileType == StiffenerProfileType.ANGLE_AND_HP || tmpStiffenerModel.ProfileType == StiffenerProfileType.PROJECTING_ANGLE || tmpStiffenerModel.ProfileType == StiffenerProfileType.PROJECTING_T ? TypesOfStiffenerProfile.HeightWithActualDimension(tmpStiffenerModel.ProfileType, webHeight, 0.5 * tmpStiffenerLSResults.CorrosionAddition) : tmpStiffenerModel.HWSFlangeWidth - 0.5 * tmpStiffenerLSResults.CorrosionAddition;
                        netFlangeHeight = tmpStiffenerModel.ProfileType == StiffenerProfileType.ANGLE_AND_HP || tmpStiffenerModel.ProfileType == StiffenerProfileType.PROJECTING_ANGLE || tmpStiffenerModel.ProfileType == StiffenerProfileType.PROJECTING_T ? TypesOfStiffenerProfile.FlangeAreaWithActualDimension(tmpStiffenerModel.ProfileType, flangeArea, 0.5 * tmpStiffenerLSResults.CorrosionAddition) : tmpStiffenerModel.HWSFlangeThick - 0.5 * tmpStiffenerLSResults.CorrosionAddition;

                        // This call fills NetFlangeWebAreaByStiffID, so it must run before that
                        // dictionary is read below.
                        m_stiffenerSectionModulusInfo.GetNetSectModuliForStiffener(stiffener, 0, new double[12], 0);
                        var moduliWebFlangeArea = m_stiffenerSectionModulusInfo.NetFlangeWebAreaByStiffID;
                        if (moduliWebFlangeArea.ContainsKey(Convert.ToInt32(stiffener.BaseId)))
                        {
                            var webFlange = moduliWebFlangeArea[Convert.ToInt32(stiffener.BaseId)];
                            if (webFlange != null)
                            {
                                // 0.5 * t / 2.0 equals t / 4, so with t = 16 and flangeShearArea =
                                // 11 the term adds 4 * 11 = 44 to the web area from webFlange[1].
                                currentElement.NetWebArea = webFlange[1] + 0.5 * tmpStrakeLSResults.Thickness / 2.0 * flangeShearArea;
                                currentElement.NetFlangeArea = webFlange[0];
                            }
                            else
                            {
                                // If the stiffener has no entry, or its entry is null, NetWebArea
                                // and NetFlangeArea keep their defaults.
                                SCNTLogger_API.LogManager.AddLog("HG Ultimate - Area Web & Flange null", EnumCategory.INFO, EnumPriority.LOW);
                            }
                        }
                    }
                    else
                    {
                        SCNTLogger_API.LogManager.AddLog("HG Ultimate - Ls Strake / Stiffener null", EnumCategory.INFO, EnumPriority.LOW);
                    }
                    currentElement.NetWebHeight = netWebHeight;
                    currentElement.NetFlangeHeight = netFlangeHeight;
                    currentElement.ShearAreaOfWeb = webShearArea;
                    currentElement.ShearAreaOfFlange = flangeShearArea;
                }

                m_ultimateResidual.StiffElementModels.Add(currentElement);
                // Incremented only after the element is added, so the next stored element gets the
                // next id string.
                i = i + 1;
                SCNTLogger_API.LogManager.AddLog(string.Format("Stiffener Display ID: {0}, Start Y: {1}, Start Z: {2}, End Y: {3}, End Z: {4}, Member Type: {5}",
                    stiffener.DisplayId,
                    plateCoordinate[1],
                    plateCoordinate[2],
                    plateCoordinate[4],
                    plateCoordinate[5],
                    stiffener.StiffenerMemberType),
                    EnumCategory.DEBUG,
                    EnumPriority.MEDIUM);
            }
            return i;
        }

        /// <summary>
        /// Flat bars and projecting flat bars add tf to dw, e.g. 200 + 10 = 210. Every other
        /// profile returns dw alone. The caller passes HWSFlangeThick as tf.
        /// </summary>
        private double HeightOfStiffener(StiffenerProfileType profileType, double dw, double tf)
        {
            double wsWebHeight = 0;
            //height 
            if (StiffenerProfileType.FLAT == profileType || StiffenerProfileType.PROJECTING_FB == profileType)
            {
                wsWebHeight = dw + tf;
            }
            else
            {
                wsWebHeight = dw;
            }
            return wsWebHeight;
        }
    }
}

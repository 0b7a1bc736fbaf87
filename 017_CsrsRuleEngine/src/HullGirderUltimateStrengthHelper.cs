/*
 * Builds stiffened plate elements of the hull girder section from hard corner data and panel
 * coordinates. CheckForHardCorner finds which hard corner lists a given panel id and, through
 * GetHardCornerPlateNo, which slot (1 to 3) that panel takes. GetYZForStiffenedPlateElement turns
 * that slot into stiffener end coordinates, with -1 marking none. StoreStiffenedPlateElement then
 * appends a segment to m_ultimateResidual.StiffenedPlateElementList and returns the running
 * element counter for the caller's next call. GetYZFallsInsideEPPStiffenerElement picks which
 * stiffener end lies on a panel span, and initMswForBscenario feeds points into a shared
 * interpolation.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        /// <summary>
        /// Reads the end point for slot "1", "2" or "3"; any other plateNo, including the "-1" and
        /// empty values CheckForHardCorner can yield, leaves both outputs at -1.
        /// </summary>
        private void GetYZForStiffenedPlateElement(HardCornerElement hcElement, string plateNo, out double _y1, out double _z1)
        {
            // -1 is the sentinel that StoreStiffenedPlateElement reads as no point.
            _y1 = -1;
            _z1 = -1;

            if (plateNo == "1")
            {
                _y1 = Conversion.ConvertToDouble(hcElement.EPPStiffenerY1);
                _z1 = Conversion.ConvertToDouble(hcElement.EPPStiffenerZ1);
            }
            else if (plateNo == "2")
            {
                _y1 = Conversion.ConvertToDouble(hcElement.EPP2StiffenerY1);
                _z1 = Conversion.ConvertToDouble(hcElement.EPP2StiffenerZ1);
            }
            else if (plateNo == "3")
            {
                _y1 = Conversion.ConvertToDouble(hcElement.EPP3StiffenerY1);
                _z1 = Conversion.ConvertToDouble(hcElement.EPP3StiffenerZ1);
            }
        }

        /// <summary>
        /// Returns the next id to use: i unchanged when nothing is stored, i + 1 after a store, so
        /// repeated calls number stored segments consecutively.
        /// </summary>
        private int StoreStiffenedPlateElement(double _y, double _z, double _y1, double _z1, int i, Dictionary<string, List<double>> elementInfo)
        {
            // Any coordinate equal to -1 counts as a missing point, so no element is made.
            if (_y != -1 && _z != -1 && _y1 != -1 && _z1 != -1)
            {
                // Skips zero-length segments: start (2.0, 5.0) and end (2.0005, 5.0) differ by at
                // most 0.001 on both axes and are dropped, while (2.0, 5.0) to (2.0, 5.01) is
                // stored.
                if (!(Math.Abs(_y - _y1) <= 0.001 && Math.Abs(_z - _z1) <= 0.001))
                {
                    var stiffenedPlateElementModel = new StiffPlateElementModel();
                    stiffenedPlateElementModel.StartY.Value = Convert.ToDouble(_y);
                    stiffenedPlateElementModel.StartZ.Value = Convert.ToDouble(_z);
                    stiffenedPlateElementModel.EndY.Value = Convert.ToDouble(_y1);
                    stiffenedPlateElementModel.EndZ.Value = Convert.ToDouble(_z1);
                    stiffenedPlateElementModel.ElementId = i.ToString();
                    // Characteristics receives elementInfo only after the coordinates and id are
                    // set.
                    stiffenedPlateElementModel.Characteristics(elementInfo);

                    m_ultimateResidual.StiffenedPlateElementList.Add(stiffenedPlateElementModel);

                    Log.Write(string.Format("Start Y: {0}, Start Z: {1}", _y, _z), EnumCategory.BackEnd);
                    Log.Write(string.Format("End Y: {0}, End Z: {1}", _y1, _z1), EnumCategory.BackEnd);
                    Log.Write(string.Format("Stiffened Plate ID :{0}", i), EnumCategory.BackEnd);

                    i++;
                }
            }

            return i;
        }

        /// <summary>
        /// Returns the first hard corner, other than one whose id equals hardcornerID, that lists
        /// eppID, with its slot in plateID; the default "-1" excludes only a hard corner whose id
        /// is literally "-1". With no match the result is null and plateID is "-1", or empty if no
        /// hard corner was scanned.
        /// </summary>
        private HardCornerElement CheckForHardCorner(string eppID, out string plateID, string hardcornerID = "-1")
        {
            plateID = string.Empty;
            HardCornerElement returnElement = null;

            foreach (HardCornerElement hcElement in m_ultimateResidual.HardCornerList.Where(q => Conversion.ConvertToString(q.HardCornerId) != hardcornerID))
            {
                plateID = GetHardCornerPlateNo(eppID.ToString(), Conversion.ConvertToString(hcElement.HardCornerId));

                if (plateID != "-1")
                {
                    returnElement = hcElement;
                    break;
                }
            }

            return returnElement;
        }

        /// <summary>
        /// Hard corner ids are panel ids joined by '/'. For "12/15/20" and eppID "15" the result is
        /// "2". Ids with fewer than two parts always give "-1", and a third part is checked only
        /// when there are exactly three.
        /// </summary>
        private string GetHardCornerPlateNo(string eppID, string hardCornerID)
        {
            string[] eppIds = hardCornerID.Split('/');

            if (eppIds != null && eppIds.Length >= 2)
            {
                if (eppIds[0] == eppID)
                {
                    return "1";
                }
                else if (eppIds.Length >= 2 && eppIds[1] == eppID)
                {
                    return "2";
                }
                else if (eppIds.Length == 3 && eppIds[2] == eppID)
                {
                    return "3";
                }
                else
                {
                    return "-1";
                }
            }
            else
            {
                return "-1";
            }
        }

        /// <summary>
        /// Outputs the stiffener start point when it falls within the panel span, otherwise the
        /// stiffener end point; the zero defaults are always overwritten.
        /// </summary>
        private void GetYZFallsInsideEPPStiffenerElement(EPPModel eppInput, OrdStiffElementModel stiffElement, out double y, out double z)
        {
            y = 0;
            z = 0;
            EPPModel tmpEppInput = new EPPModel();

            // A '-' marks a panel split into pieces sharing the prefix before it; the span runs
            // from the start of the piece with the lowest suffix to the end of the one with the
            // highest, with suffixes compared as text.
            if (Conversion.ConvertToString(eppInput.EppId).Contains("-"))
            {
                List<EPPModel> lstEpp = m_sectionModel.EppList.FindAll(p => p.EppId.Split('-')[0] == eppInput.EppId.Split('-')[0]);
                EPPModel firstEPP = lstEpp.OrderBy(p => Conversion.ConvertToString(p.EppId).Split('-')[1]).FirstOrDefault();
                EPPModel lastEPP = lstEpp.OrderBy(p => Conversion.ConvertToString(p.EppId).Split('-')[1]).LastOrDefault();

                tmpEppInput.StartY.Value = Conversion.ConvertToDouble(firstEPP.StartY);
                tmpEppInput.StartZ.Value = Conversion.ConvertToDouble(firstEPP.StartZ);
                tmpEppInput.EndY.Value = Conversion.ConvertToDouble(lastEPP.EndY);
                tmpEppInput.EndZ.Value = Conversion.ConvertToDouble(lastEPP.EndZ);
            }
            else
            {
                tmpEppInput = eppInput;
            }

            // Coordinates are rounded to two decimals before comparing. This case accepts a
            // stiffener start lying between span start and end with both y and z ascending.
            if (Math.Round(Conversion.ConvertToDouble(tmpEppInput.StartY), 2) <= Math.Round(Conversion.ConvertToDouble(stiffElement.StartY), 2)
                && Math.Round(Conversion.ConvertToDouble(tmpEppInput.StartZ), 2) <= Math.Round(Conversion.ConvertToDouble(stiffElement.StartZ), 2)
                && Math.Round(Conversion.ConvertToDouble(tmpEppInput.EndY), 2) >= Math.Round(Conversion.ConvertToDouble(stiffElement.StartY), 2)
                && Math.Round(Conversion.ConvertToDouble(tmpEppInput.EndZ), 2) >= Math.Round(Conversion.ConvertToDouble(stiffElement.StartZ), 2))
            {
                y = Conversion.ConvertToDouble(stiffElement.StartY);
                z = Conversion.ConvertToDouble(stiffElement.StartZ);
            }
            else if (Math.Round(Conversion.ConvertToDouble(tmpEppInput.StartY), 2) >= Math.Round(Conversion.ConvertToDouble(stiffElement.StartY), 2)
                && Math.Round(Conversion.ConvertToDouble(tmpEppInput.StartZ), 2) <= Math.Round(Conversion.ConvertToDouble(stiffElement.StartZ), 2)
                && Math.Round(Conversion.ConvertToDouble(tmpEppInput.EndY), 2) <= Math.Round(Conversion.ConvertToDouble(stiffElement.StartY), 2)
                && Math.Round(Conversion.ConvertToDouble(tmpEppInput.EndZ), 2) >= Math.Round(Conversion.ConvertToDouble(stiffElement.StartZ), 2))
            {
                // Reached when the span's y runs downward, start y at or above the stiffener y and
                // end y at or below it, while z still ascends.
                y = Conversion.ConvertToDouble(stiffElement.StartY);
                z = Conversion.ConvertToDouble(stiffElement.StartZ);
            }
            else
            {
                // When neither case holds, the stiffener end is taken without a further check.
                y = Conversion.ConvertToDouble(stiffElement.EndY);
                z = Conversion.ConvertToDouble(stiffElement.EndZ);
            }
        }

        /// <summary>
        /// Adds the pair (frameNo, msw) to the shared sm_minimumStillWaterLinearInterpolation
        /// through AddMinMaxXY.
        /// </summary>
        public void initMswForBscenario(double frameNo, double msw)
        {
            sm_minimumStillWaterLinearInterpolation.AddMinMaxXY(frameNo, msw);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    /// <summary>
    /// The space steps of the section (written from their callers in SectionGeometry.Compartments.cs): the
    /// strakes that bound each detected space, and the section's space maps built from them.
    /// </summary>
    internal partial class SectionGeometry
    {
        /// <summary>Makes the strakes visible to the space detection (they are the pipes the spaces are traced along).</summary>
        private void AddRigidPipes(bool show)
        {
            foreach (LongStrake strake in LongStrakeList.Values.SelectMany(p => p))
                strake.Visible = show;
        }

        /// <summary>Drops the spaces that a strake runs through (its middle lies inside the space, so it splits it).</summary>
        internal static void RemoveSpaceIntersections(List<LongSpace> spaces, List<LongStrake> strakes)
        {
            if (spaces == null || strakes == null)
                return;
            spaces.RemoveAll(space => strakes.Any(strake =>
            {
                if (strake.CurveList.Count == 0)
                    return false;
                strake.GetParamFromLength(strake.Length() / 2, out double t);
                Point3D middle = strake.PointAt(t);
                return Utility.PointInPolygon(new Point2D(middle.Y, middle.Z), space.SpacePtList, 1) == pointStatusType.Inside;
            }));
        }

        /// <summary>Each space takes the strakes whose both ends lie on its boundary.</summary>
        private void UpdateStrakesForSpaces(List<LongStrake> strakes)
        {
            foreach (LongSpace space in m_spaceLst)
            {
                space.StrakeList.Clear();
                space.StrakeList.AddRange(strakes.Where(p => FindSpaceIntersection(space, p.StartPoint) && FindSpaceIntersection(space, p.EndPoint)));
            }
        }

        /// <summary>The section's map of strakes by space.</summary>
        private void UpdateSpaceParent() => CreateStrakeIDListForSpaceID();

        /// <summary>The section's map of compartments by space: a compartment keeps the id of the space it was made from.</summary>
        private void UpdateSpaceFuelStatus()
        {
            m_sectionDataModel.CompartmentIDForSpaceID.Clear();
            foreach (LongSpace space in m_spaceLst)
            {
                var compartment = m_sectionDataModel.CompartmentList?.FirstOrDefault(c => c.CompartmentId.Value == space.SpaceID);
                if (compartment != null)
                    m_sectionDataModel.CompartmentIDForSpaceID[space.SpaceID] = compartment.CompartmentId.Value;
            }
        }

        /// <summary>The section's map of stiffeners by space (the load items of each space).</summary>
        private void UpdateLoadItemsForSpaces() => CreateStiffenerListForSpaceID();

        /// <summary>The section's map of end-point positions by strake.</summary>
        private void UpdateStrakesToggledStatus() => CreateEppIDlistForStrakeID();

        /// <summary>The section's map of spaces by end-point position: the spaces its middle lies in.</summary>
        private void UpdateEPPParent()
        {
            m_sectionDataModel.SpaceIdListForEppId.Clear();
            foreach (var epp in m_eppList)
            {
                if (epp.Value.CurveList.Count == 0)
                    continue;
                epp.Value.GetParamFromLength(epp.Value.Length() / 2, out double t);
                Point3D middle = epp.Value.PointAt(t);
                m_sectionDataModel.SpaceIdListForEppId[epp.Key] = m_spaceLst.Where(s => FindSpaceIntersection(s, middle)).Select(s => s.SpaceID).ToList();
            }
        }

        /// <summary>The section's map of end-point positions by stiffener.</summary>
        private void UpdateEPPStrakesToggledStatus() => GetEPPForStiffener();
    }
}

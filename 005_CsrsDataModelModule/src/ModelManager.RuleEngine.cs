using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// The queries the rule manager makes while it prepares a section for its assessments
    /// (RuleManager.PreAssessmentCalculations, ProcessMidHoldInformation). Coordinates of the
    /// model are in mm.
    /// </summary>
    public partial class ModelManager
    {
        /// <summary>The z of the freeboard deck at side, in m.</summary>
        double IDataQueryAPI.GetDeckZPositionInM(int sectionId)
        {
            Point3D deck = ((IDataQueryAPI)this).GetZFreeboardDeckAtSideBySectionId(sectionId, false);
            return deck == null ? 0 : deck.Z.Value / 1000;
        }

        /// <summary>
        /// True when the section has deck strakes on the starboard side, so that the breadths are
        /// taken from the decks (deckSide 0) rather than from the centreline girder.
        /// </summary>
        bool IDataQueryAPI.IsApplicable(int sectionId, int deckSide)
        {
            SectionModel section = GetSectionBySectionId(sectionId);
            return section != null && section.StrakeList.Any(p => p.MemberType.Value == StrakeTypes.Deck_Stb);
        }

        /// <summary>
        /// The point where the hull girder's neutral axis meets the section's moulded line at the
        /// port (or starboard) side: y the extreme y of the section, z the neutral axis (mm).
        /// </summary>
        Point3D IDataQueryAPI.GetHullGirderPMLPosition(int sectionId, bool isPort)
        {
            SectionModel section = GetSectionBySectionId(sectionId);
            if (section == null)
            {
                return null;
            }
            double y = ((IDataQueryAPI)this).GetExtremePositiveYCoordinateBySectionId(sectionId);
            Point3D point = new Point3D();
            point.Y.Value = isPort ? y : -y;
            point.Z.Value = section.Zna.Value * 1000;
            return point;
        }

        /// <summary>A strake is laterally supported when stiffeners are attached to it.</summary>
        bool IDataQueryAPI.GetIsLaterallySupported(int sectionId, int strakeId)
        {
            return ((IDataQueryAPI)this).GetAttachedStiffnerIdsByStrakeId(sectionId, strakeId).Count > 0;
        }

        /// <summary>The start point of the EPP on the section (mm), at the section's x (m, so times 1000).</summary>
        Point3D IDataQueryAPI.GetEppGeometryPoint(int sectionId, int eppId)
        {
            SectionModel section = GetSectionBySectionId(sectionId);
            EPPModel epp = section?.EppList?.FirstOrDefault(p => p.EPPId.Value == eppId);
            if (epp == null)
            {
                return null;
            }
            Point3D point = new Point3D();
            point.X.Value = section.X.Value * 1000;
            point.Y.Value = epp.StartY.Value;
            point.Z.Value = epp.StartZ.Value;
            return point;
        }

        /// <summary>The EPP's moulded line at the section's x: its end points (x, y, z) in m.</summary>
        List<double[]> IDataQueryAPI.GetEppPMLAtXsInM(SectionModel section, EPPModel epp)
        {
            return new List<double[]>
            {
                new[] { section.X.Value, epp.StartY.Value / 1000, epp.StartZ.Value / 1000 },
                new[] { section.X.Value, epp.EndY.Value / 1000, epp.EndZ.Value / 1000 }
            };
        }

        /// <summary>
        /// The point of the moulded line nearest to the given point (x, y, z), as (y, z).
        /// </summary>
        double[] IDataQueryAPI.GetPMLPointAtX(double[] point, List<double[]> pml)
        {
            double[] nearest = null;
            double best = double.MaxValue;
            for (int i = 0; i + 1 < pml.Count; i++)
            {
                double y1 = pml[i][1], z1 = pml[i][2], y2 = pml[i + 1][1], z2 = pml[i + 1][2];
                double dy = y2 - y1, dz = z2 - z1, length2 = dy * dy + dz * dz;
                double t = length2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((point[1] - y1) * dy + (point[2] - z1) * dz) / length2));
                double y = y1 + t * dy, z = z1 + t * dz;
                double d = (y - point[1]) * (y - point[1]) + (z - point[2]) * (z - point[2]);
                if (d < best)
                {
                    best = d;
                    nearest = new[] { y, z };
                }
            }
            return nearest;
        }

        /// <summary>The container the rule classes are registered in (by rule version or execution context).</summary>
        public Unity.IUnityContainer ModelContainer => Csrs.Common.ContainerConfiguration.Container;
    }
}

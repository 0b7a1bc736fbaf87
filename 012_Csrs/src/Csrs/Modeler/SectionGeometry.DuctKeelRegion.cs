/*
 * Builds two outline polygons in the Y–Z plane and stores them in m_stiffenerSpanRegion, keyed by
 * frame type. DuctKeelFloorRegion first picks the watertight bottom girder nearest Y = 0 (the
 * centreline) and a centreline girder. It then uses the web frame table to decide whether a web
 * frame outline is built between those two edges. The long structure outline joins an inboard edge
 * (watertight girder, centreline girder or inner bottom at Y = 0) to an outboard edge. The
 * outboard edge is taken from lastGirderStrake or from the hull point at m_maxYOfSection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Geometry;
using devDept.Geometry;
using Microsoft.Practices.Unity;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
	internal partial class SectionGeometry : ISerializable
	{
		/// <summary>
		/// Each outline is a list of corners where X holds a strake's Y and Y holds its Z. A
		/// strake's lower end is dropped to m_minZOfSection, so each edge contributes its top
		/// corner and a foot corner.
		/// </summary>
		private void DuctKeelFloorRegion(StrakeModel firstClGirderStrake, List<StrakeModel> clGirderStrakes, List<StrakeModel> waterTightBottomGirderStrakes, List<StrakeModel> girderStrakes, List<StrakeModel> outershellStrakes, List<StrakeModel> innerBottomStrakes, StrakeModel lastGirderStrake)
		{
			// The Root is resolved by name on every call. If its WebFrameTableModel is null, the
			// inboard edge choices below are skipped and only the outboard edge is added.
			Root root = ServiceLocator.Current.Resolve<Root>("Root");
			WebFrameTableModel webFrameTable = root.WebFrameTableModel;
			List<Point2D> webFramePoints = new List<Point2D>();
			List<Point2D> longStructurePoints = new List<Point2D>();
			StrakeModel watertightGirder = null;
			StrakeModel nearestGirder = null;
			// This is computed before any branch. A non-null result decides the outboard edge at
			// the end and overrides lastGirderStrake.
			Point3D outerCLBottomHullPoint = GetOuterCLBottomHullPoint(outershellStrakes, innerBottomStrakes);
			// Girders with either end off Y = 0 are sorted by their larger Y, highest first, so
			// Last() gives the one closest to Y = 0. Example: max Y values 4.2, 1.5 and 2.8 sort
			// to 4.2, 2.8, 1.5, and the 1.5 girder is taken.
			List<StrakeModel> offCentreGirders = waterTightBottomGirderStrakes.Where((StrakeModel p) => p.StartY.Value != 0.0 || !(p.EndY.Value == 0.0)).OrderByDescending((StrakeModel girder) => Math.Max(girder.StartY.Value, girder.EndY.Value)).ToList();
			// ToList never returns null, so only the count matters here. With no off-centre
			// girders, nearestGirder stays null.
			if (offCentreGirders != null && offCentreGirders.Count > 0)
			{
				nearestGirder = offCentreGirders.Last();
			}
			if (nearestGirder != null)
			{
				// The nearest girder is kept only if its strake type is WatertightBottomGirder;
				// otherwise watertightGirder stays null and the web-frame outline is never recorded.
				StrakeTypes? strakeTypes = nearestGirder.MemberType.Value;
				if (strakeTypes == StrakeTypes.WatertightBottomGirder)
				{
					watertightGirder = nearestGirder;
				}
			}
			// With one or no centreline girder, the passed-in strake is kept. With several, it is
			// replaced by the result of getIsoBufKeelProxim; a null result sends the code to the
			// inner bottom fallback.
			if (firstClGirderStrake != null && clGirderStrakes.Count > 1)
			{
				firstClGirderStrake = getIsoBufKeelProxim(clGirderStrakes, firstClGirderStrake);
			}
			if (webFrameTable != null && webFrameTable.WebFSCollection != null)
			{
				// This branch is taken when the collection has no WEB_FRAME entry. It is also
				// taken when WebFrameSpacing has WEB_FRAME entries but none has SpacingPercentage
				// at or below HorizontalFrameSpacingPC with RefInnerHullPC not below it. Example:
				// with HorizontalFrameSpacingPC at 50, an entry of 40 and 60 qualifies and leads
				// to the else branch, while 40 and 45 does not.
				if (!webFrameTable.WebFSCollection.ContainsKey(FrameType.WEB_FRAME) || webFrameTable.WebFrameSpacing.ContainsKey(FrameType.WEB_FRAME) && !webFrameTable.WebFrameSpacing[FrameType.WEB_FRAME].Any((WebFrameSpacing p) => p.SpacingPercentage.Value <= m_sectionDataModel.HorizontalFrameSpacingPC.Value && !(p.RefInnerHullPC.Value < m_sectionDataModel.HorizontalFrameSpacingPC.Value)))
				{
					// The centreline girder's higher end becomes the top corner, and the foot is
					// dropped to m_minZOfSection at the other end's Y. Example: StartZ 1.0 at Y 0
					// and EndZ 2.6 at Y 0.1 give (0.1, 2.6) then (0, m_minZOfSection).
					if (firstClGirderStrake != null && firstClGirderStrake.StartZ.Value < firstClGirderStrake.EndZ.Value)
					{
						longStructurePoints.Add(new Point2D
						{
							X = firstClGirderStrake.EndY.Value,
							Y = firstClGirderStrake.EndZ.Value
						});
						longStructurePoints.Add(new Point2D
						{
							X = firstClGirderStrake.StartY.Value,
							Y = m_minZOfSection
						});
					}
					else if (firstClGirderStrake != null)
					{
						// Equal end heights also land here, so StartZ serves as the top.
						longStructurePoints.Add(new Point2D
						{
							X = firstClGirderStrake.StartY.Value,
							Y = firstClGirderStrake.StartZ.Value
						});
						longStructurePoints.Add(new Point2D
						{
							X = firstClGirderStrake.EndY.Value,
							Y = m_minZOfSection
						});
					}
					else if (innerBottomStrakes != null && innerBottomStrakes.Count > 0)
					{
						// FirstOrDefault yields 0.0 when no strake starts (or ends) at Y = 0, and
						// the larger of the two heights becomes the top at Y = 0. Example: a
						// StartZ of 1.8 with no strake ending at Y = 0 gives 0.0 for the end, so
						// the top is (0, 1.8).
						double innerBottomStartZ = innerBottomStrakes.Where((StrakeModel item) => item.StartY.Value == 0.0).Select((StrakeModel item) => item.StartZ.Value).FirstOrDefault();
						double innerBottomEndZ = innerBottomStrakes.Where((StrakeModel item) => item.EndY.Value == 0.0).Select((StrakeModel item) => item.EndZ.Value).FirstOrDefault();
						longStructurePoints.Add(new Point2D
						{
							X = 0.0,
							Y = ((innerBottomStartZ > innerBottomEndZ) ? innerBottomStartZ : innerBottomEndZ)
						});
						longStructurePoints.Add(new Point2D
						{
							X = 0.0,
							Y = m_minZOfSection
						});
					}
				}
				else
				{
					// The choice among several watertight girders overrides the one found above
					// and may replace a null watertightGirder as well.
					if (waterTightBottomGirderStrakes.Count > 1)
					{
						watertightGirder = getIsoBufKeelProxim(waterTightBottomGirderStrakes, watertightGirder);
					}
					if (watertightGirder != null)
					{
						// The web frame outline starts at the watertight girder, foot first and
						// then its higher end. The centreline or inner bottom edge is then added
						// top to bottom, giving up to four corners in walking order.
						if (watertightGirder.StartZ.Value < watertightGirder.EndZ.Value)
						{
							webFramePoints.Add(new Point2D
							{
								X = watertightGirder.StartY.Value,
								Y = m_minZOfSection
							});
							webFramePoints.Add(new Point2D
							{
								X = watertightGirder.EndY.Value,
								Y = watertightGirder.EndZ.Value
							});
						}
						else
						{
							webFramePoints.Add(new Point2D
							{
								X = watertightGirder.EndY.Value,
								Y = m_minZOfSection
							});
							webFramePoints.Add(new Point2D
							{
								X = watertightGirder.StartY.Value,
								Y = watertightGirder.StartZ.Value
							});
						}
						if (firstClGirderStrake != null && firstClGirderStrake.StartZ.Value < firstClGirderStrake.EndZ.Value)
						{
							webFramePoints.Add(new Point2D
							{
								X = firstClGirderStrake.EndY.Value,
								Y = firstClGirderStrake.EndZ.Value
							});
							webFramePoints.Add(new Point2D
							{
								X = firstClGirderStrake.StartY.Value,
								Y = m_minZOfSection
							});
						}
						else if (firstClGirderStrake != null)
						{
							webFramePoints.Add(new Point2D
							{
								X = firstClGirderStrake.StartY.Value,
								Y = firstClGirderStrake.StartZ.Value
							});
							webFramePoints.Add(new Point2D
							{
								X = firstClGirderStrake.EndY.Value,
								Y = m_minZOfSection
							});
						}
						else if (innerBottomStrakes != null && innerBottomStrakes.Count > 0)
						{
							double innerBottomStartZ = innerBottomStrakes.Where((StrakeModel item) => item.StartY.Value == 0.0).Select((StrakeModel item) => item.StartZ.Value).FirstOrDefault();
							double innerBottomEndZ = innerBottomStrakes.Where((StrakeModel item) => item.EndY.Value == 0.0).Select((StrakeModel item) => item.EndZ.Value).FirstOrDefault();
							webFramePoints.Add(new Point2D
							{
								X = 0.0,
								Y = ((innerBottomStartZ > innerBottomEndZ) ? innerBottomStartZ : innerBottomEndZ)
							});
							webFramePoints.Add(new Point2D
							{
								X = 0.0,
								Y = m_minZOfSection
							});
						}
						// The long structure outline starts from the same girder's top corner and
						// then its foot, the reverse of the web frame order. The outboard edge
						// added later therefore continues it foot first, then top.
						if (watertightGirder.StartZ.Value < watertightGirder.EndZ.Value)
						{
							longStructurePoints.Add(new Point2D
							{
								X = watertightGirder.EndY.Value,
								Y = watertightGirder.EndZ.Value
							});
							longStructurePoints.Add(new Point2D
							{
								X = watertightGirder.StartY.Value,
								Y = m_minZOfSection
							});
						}
						else
						{
							longStructurePoints.Add(new Point2D
							{
								X = watertightGirder.StartY.Value,
								Y = watertightGirder.StartZ.Value
							});
							longStructurePoints.Add(new Point2D
							{
								X = watertightGirder.EndY.Value,
								Y = m_minZOfSection
							});
						}
						// webFramePoints is never null here. Adding a second WEB_FRAME key would throw if
						// m_stiffenerSpanRegion is a Dictionary that already holds one.
						if (webFramePoints != null && m_stiffenerSpanRegion != null)
						{
							m_stiffenerSpanRegion.Add(FrameType.WEB_FRAME, webFramePoints);
						}
					}
					else if (firstClGirderStrake != null && firstClGirderStrake.StartZ.Value < firstClGirderStrake.EndZ.Value)
					{
						longStructurePoints.Add(new Point2D
						{
							X = firstClGirderStrake.EndY.Value,
							Y = firstClGirderStrake.EndZ.Value
						});
						longStructurePoints.Add(new Point2D
						{
							X = firstClGirderStrake.StartY.Value,
							Y = m_minZOfSection
						});
					}
					else if (firstClGirderStrake != null)
					{
						longStructurePoints.Add(new Point2D
						{
							X = firstClGirderStrake.StartY.Value,
							Y = firstClGirderStrake.StartZ.Value
						});
						longStructurePoints.Add(new Point2D
						{
							X = firstClGirderStrake.EndY.Value,
							Y = m_minZOfSection
						});
					}
					else if (innerBottomStrakes != null && innerBottomStrakes.Count > 0)
					{
						double innerBottomStartZ = innerBottomStrakes.Where((StrakeModel item) => item.StartY.Value == 0.0).Select((StrakeModel item) => item.StartZ.Value).FirstOrDefault();
						double innerBottomEndZ = innerBottomStrakes.Where((StrakeModel item) => item.EndY.Value == 0.0).Select((StrakeModel item) => item.EndZ.Value).FirstOrDefault();
						longStructurePoints.Add(new Point2D
						{
							X = 0.0,
							Y = ((innerBottomStartZ > innerBottomEndZ) ? innerBottomStartZ : innerBottomEndZ)
						});
						longStructurePoints.Add(new Point2D
						{
							X = 0.0,
							Y = m_minZOfSection
						});
					}
				}
			}
			// The outboard edge comes from lastGirderStrake only when GetOuterCLBottomHullPoint
			// returned null. Its foot at m_minZOfSection comes first, then its higher end.
			// Example: StartZ 2.0 at Y 6.0 and EndZ 1.2 at Y 6.1 give (6.1, m_minZOfSection) then
			// (6.0, 2.0).
			if (lastGirderStrake != null && outerCLBottomHullPoint == null)
			{
				if (lastGirderStrake.EndZ.Value < lastGirderStrake.StartZ.Value)
				{
					longStructurePoints.Add(new Point2D
					{
						X = lastGirderStrake.EndY.Value,
						Y = m_minZOfSection
					});
					longStructurePoints.Add(new Point2D
					{
						X = lastGirderStrake.StartY.Value,
						Y = lastGirderStrake.StartZ.Value
					});
				}
				else
				{
					longStructurePoints.Add(new Point2D
					{
						X = lastGirderStrake.StartY.Value,
						Y = m_minZOfSection
					});
					longStructurePoints.Add(new Point2D
					{
						X = lastGirderStrake.EndY.Value,
						Y = lastGirderStrake.EndZ.Value
					});
				}
			}
			else if (outerCLBottomHullPoint != null)
			{
				// With a hull point found, the outboard edge is a vertical line at m_maxYOfSection
				// from m_minZOfSection up to the point's Z, and lastGirderStrake is not used.
				longStructurePoints.Add(new Point2D
				{
					X = m_maxYOfSection,
					Y = m_minZOfSection
				});
				longStructurePoints.Add(new Point2D
				{
					X = m_maxYOfSection,
					Y = outerCLBottomHullPoint.Z
				});
			}
			// longStructurePoints is never null. It may hold zero, two or four points, and it is stored whatever
			// its count.
			if (longStructurePoints != null && m_stiffenerSpanRegion != null)
			{
				m_stiffenerSpanRegion.Add(FrameType.LONG_STRUCTURE, longStructurePoints);
			}
		}
	}
}

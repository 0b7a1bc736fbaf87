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
		/// Builds the bottom stiffener-span outlines: a WEB_FRAME outline only when the
		/// watertight-girder branch finds a girder, and a LONG_STRUCTURE outline in every case,
		/// even if it stays empty.
		/// </summary>
		private void DuctKeelFloorRegion(StrakeModel firstClGirderStrake, List<StrakeModel> clGirderStrakes, List<StrakeModel> waterTightBottomGirderStrakes, List<StrakeModel> girderStrakes, List<StrakeModel> outershellStrakes, List<StrakeModel> innerBottomStrakes, StrakeModel lastGirderStrake)
		{
			Root root = unityContainer().Resolve<Root>("Root", new ResolverOverride[0]);
			WebFrameTableModel dHEmerSectionTbl = root.GetDHEmerSectionTbl();
			List<Point2D> list = new List<Point2D>();
			List<Point2D> list2 = new List<Point2D>();
			StrakeModel strakeModel = null;
			StrakeModel strakeModel2 = null;
			Point3D outerCLBottomHullPoint = GetOuterCLBottomHullPoint(outershellStrakes, innerBottomStrakes);
			// Drops girders lying on the centre line at both ends, then orders the rest by their
			// outer Y, largest first, so Last() is the girder nearest the centre line.
			List<StrakeModel> list3 = waterTightBottomGirderStrakes.Where((StrakeModel p) => ShipModelStructure.DoubleConverter(getStrakeStartY(p)) != 0.0 || !(ShipModelStructure.DoubleConverter(getStrakeEndY(p)) == 0.0)).OrderByDescending((StrakeModel girder) => Math.Max(ShipModelStructure.DoubleConverter(getStrakeStartY(girder)), ShipModelStructure.DoubleConverter(getStrakeEndY(girder)))).ToList();
			if (list3 != null && list3.Count > 0)
			{
				strakeModel2 = list3.Last();
			}
			if (strakeModel2 != null)
			{
				// The nearest girder is kept only if its strake type is WT_BOTTOM_GIRDER;
				// otherwise strakeModel stays null and the web-frame outline is never recorded.
				StrakeTypes? strakeTypes = getStrakeType(getStrakeTypeId(strakeModel2));
				if (strakeTypes == StrakeTypes.WT_BOTTOM_GIRDER)
				{
					strakeModel = strakeModel2;
				}
			}
			if (firstClGirderStrake != null && clGirderStrakes.Count > 1)
			{
				// With one centre-line girder strake there is nothing to choose between, so the
				// passed strake is used as is.
				firstClGirderStrake = getIsoBufKeelProxim(clGirderStrakes, firstClGirderStrake);
			}
			if (dHEmerSectionTbl != null && getWebFrameTableType(dHEmerSectionTbl) != null)
			{
				// This branch runs when the table has no web-frame entry, or when it lists web
				// frames but no spacing entry has a percentage at or below the section's
				// horizontal frame spacing percentage with an inner-hull reference at or above it.
				// Only the else branch can produce a web-frame outline.
				if (getFrameType(getWebFrameTableType(dHEmerSectionTbl), FrameType.WEB_FRAME) == null || containsFrameType(getWebFrameMethodType(dHEmerSectionTbl), FrameType.WEB_FRAME) && !getWebFrameSpacingVals(getWebFrameMethodType(dHEmerSectionTbl), FrameType.WEB_FRAME).Any((WebFrameSpacing p) => ShipModelStructure.DoubleConverter(getSpacingPercentage(p)) <= ShipModelStructure.DoubleConverter(getHorizontalFrameSpacingPC(ShipSection)) && !(ShipModelStructure.DoubleConverter(getRefInnerHullPC(p)) < ShipModelStructure.DoubleConverter(getHorizontalFrameSpacingPC(ShipSection)))))
				{
					// Edge points are taken upper end first, then the other end dropped to the
					// section's minimum Z, so the outline runs down the girder line whichever way
					// the strake was drawn.
					if (firstClGirderStrake != null && ShipModelStructure.DoubleConverter(getStrakeStartZ(firstClGirderStrake)) < ShipModelStructure.DoubleConverter(getStrakeEndZ(firstClGirderStrake)))
					{
						list2.Add(new Point2D
						{
							X = ShipModelStructure.DoubleConverter(getStrakeEndY(firstClGirderStrake)),
							Y = ShipModelStructure.DoubleConverter(getStrakeEndZ(firstClGirderStrake))
						});
						list2.Add(new Point2D
						{
							X = ShipModelStructure.DoubleConverter(getStrakeStartY(firstClGirderStrake)),
							Y = m_minZOfSection
						});
					}
					else if (firstClGirderStrake != null)
					{
						list2.Add(new Point2D
						{
							X = ShipModelStructure.DoubleConverter(getStrakeStartY(firstClGirderStrake)),
							Y = ShipModelStructure.DoubleConverter(getStrakeStartZ(firstClGirderStrake))
						});
						list2.Add(new Point2D
						{
							X = ShipModelStructure.DoubleConverter(getStrakeEndY(firstClGirderStrake)),
							Y = m_minZOfSection
						});
					}
					else if (innerBottomStrakes != null && innerBottomStrakes.Count > 0)
					{
						// FirstOrDefault gives 0.0 when no inner-bottom strake touches Y = 0, so
						// the top point can fall to Z = 0; the higher of the two ends is used,
						// e.g. ends at 2.1 and 2.0 give 2.1.
						double num = innerBottomStrakes.Where((StrakeModel item) => ShipModelStructure.DoubleConverter(getStrakeStartY(item)) == 0.0).Select((StrakeModel item) => ShipModelStructure.DoubleConverter(getStrakeStartZ(item))).FirstOrDefault();
						double num2 = innerBottomStrakes.Where((StrakeModel item) => ShipModelStructure.DoubleConverter(getStrakeEndY(item)) == 0.0).Select((StrakeModel item) => ShipModelStructure.DoubleConverter(getStrakeEndZ(item))).FirstOrDefault();
						list2.Add(new Point2D
						{
							X = 0.0,
							Y = ((num > num2) ? num : num2)
						});
						list2.Add(new Point2D
						{
							X = 0.0,
							Y = m_minZOfSection
						});
					}
				}
				else
				{
					// The choice among several watertight girders overrides the one found above
					// and may replace a null strakeModel as well.
					if (waterTightBottomGirderStrakes.Count > 1)
					{
						strakeModel = getIsoBufKeelProxim(waterTightBottomGirderStrakes, strakeModel);
					}
					if (strakeModel != null)
					{
						// The watertight girder opens the web-frame outline from the keel line up
						// to its upper end, and the centre-line edge added after closes it back
						// down. The outline therefore spans from the girder to the centre line.
						if (ShipModelStructure.DoubleConverter(getStrakeStartZ(strakeModel)) < ShipModelStructure.DoubleConverter(getStrakeEndZ(strakeModel)))
						{
							list.Add(new Point2D
							{
								X = ShipModelStructure.DoubleConverter(getStrakeStartY(strakeModel)),
								Y = m_minZOfSection
							});
							list.Add(new Point2D
							{
								X = ShipModelStructure.DoubleConverter(getStrakeEndY(strakeModel)),
								Y = ShipModelStructure.DoubleConverter(getStrakeEndZ(strakeModel))
							});
						}
						else
						{
							list.Add(new Point2D
							{
								X = ShipModelStructure.DoubleConverter(getStrakeEndY(strakeModel)),
								Y = m_minZOfSection
							});
							list.Add(new Point2D
							{
								X = ShipModelStructure.DoubleConverter(getStrakeStartY(strakeModel)),
								Y = ShipModelStructure.DoubleConverter(getStrakeStartZ(strakeModel))
							});
						}
						if (firstClGirderStrake != null && ShipModelStructure.DoubleConverter(getStrakeStartZ(firstClGirderStrake)) < ShipModelStructure.DoubleConverter(getStrakeEndZ(firstClGirderStrake)))
						{
							list.Add(new Point2D
							{
								X = ShipModelStructure.DoubleConverter(getStrakeEndY(firstClGirderStrake)),
								Y = ShipModelStructure.DoubleConverter(getStrakeEndZ(firstClGirderStrake))
							});
							list.Add(new Point2D
							{
								X = ShipModelStructure.DoubleConverter(getStrakeStartY(firstClGirderStrake)),
								Y = m_minZOfSection
							});
						}
						else if (firstClGirderStrake != null)
						{
							list.Add(new Point2D
							{
								X = ShipModelStructure.DoubleConverter(getStrakeStartY(firstClGirderStrake)),
								Y = ShipModelStructure.DoubleConverter(getStrakeStartZ(firstClGirderStrake))
							});
							list.Add(new Point2D
							{
								X = ShipModelStructure.DoubleConverter(getStrakeEndY(firstClGirderStrake)),
								Y = m_minZOfSection
							});
						}
						else if (innerBottomStrakes != null && innerBottomStrakes.Count > 0)
						{
							double num3 = innerBottomStrakes.Where((StrakeModel item) => ShipModelStructure.DoubleConverter(getStrakeStartY(item)) == 0.0).Select((StrakeModel item) => ShipModelStructure.DoubleConverter(getStrakeStartZ(item))).FirstOrDefault();
							double num4 = innerBottomStrakes.Where((StrakeModel item) => ShipModelStructure.DoubleConverter(getStrakeEndY(item)) == 0.0).Select((StrakeModel item) => ShipModelStructure.DoubleConverter(getStrakeEndZ(item))).FirstOrDefault();
							list.Add(new Point2D
							{
								X = 0.0,
								Y = ((num3 > num4) ? num3 : num4)
							});
							list.Add(new Point2D
							{
								X = 0.0,
								Y = m_minZOfSection
							});
						}
						// The same watertight girder is then added to the longitudinal outline in
						// the reverse order, upper end first, so it forms that outline's inboard
						// edge and the outer edge is added below.
						if (ShipModelStructure.DoubleConverter(getStrakeStartZ(strakeModel)) < ShipModelStructure.DoubleConverter(getStrakeEndZ(strakeModel)))
						{
							list2.Add(new Point2D
							{
								X = ShipModelStructure.DoubleConverter(getStrakeEndY(strakeModel)),
								Y = ShipModelStructure.DoubleConverter(getStrakeEndZ(strakeModel))
							});
							list2.Add(new Point2D
							{
								X = ShipModelStructure.DoubleConverter(getStrakeStartY(strakeModel)),
								Y = m_minZOfSection
							});
						}
						else
						{
							list2.Add(new Point2D
							{
								X = ShipModelStructure.DoubleConverter(getStrakeStartY(strakeModel)),
								Y = ShipModelStructure.DoubleConverter(getStrakeStartZ(strakeModel))
							});
							list2.Add(new Point2D
							{
								X = ShipModelStructure.DoubleConverter(getStrakeEndY(strakeModel)),
								Y = m_minZOfSection
							});
						}
						// list is never null here. Adding a second WEB_FRAME key would throw if
						// m_stiffenerSpanRegion is a Dictionary that already holds one.
						if (list != null && m_stiffenerSpanRegion != null)
						{
							m_stiffenerSpanRegion.Add(FrameType.WEB_FRAME, list);
						}
					}
					else if (firstClGirderStrake != null && ShipModelStructure.DoubleConverter(getStrakeStartZ(firstClGirderStrake)) < ShipModelStructure.DoubleConverter(getStrakeEndZ(firstClGirderStrake)))
					{
						list2.Add(new Point2D
						{
							X = ShipModelStructure.DoubleConverter(getStrakeEndY(firstClGirderStrake)),
							Y = ShipModelStructure.DoubleConverter(getStrakeEndZ(firstClGirderStrake))
						});
						list2.Add(new Point2D
						{
							X = ShipModelStructure.DoubleConverter(getStrakeStartY(firstClGirderStrake)),
							Y = m_minZOfSection
						});
					}
					else if (firstClGirderStrake != null)
					{
						list2.Add(new Point2D
						{
							X = ShipModelStructure.DoubleConverter(getStrakeStartY(firstClGirderStrake)),
							Y = ShipModelStructure.DoubleConverter(getStrakeStartZ(firstClGirderStrake))
						});
						list2.Add(new Point2D
						{
							X = ShipModelStructure.DoubleConverter(getStrakeEndY(firstClGirderStrake)),
							Y = m_minZOfSection
						});
					}
					else if (innerBottomStrakes != null && innerBottomStrakes.Count > 0)
					{
						double num5 = innerBottomStrakes.Where((StrakeModel item) => ShipModelStructure.DoubleConverter(getStrakeStartY(item)) == 0.0).Select((StrakeModel item) => ShipModelStructure.DoubleConverter(getStrakeStartZ(item))).FirstOrDefault();
						double num6 = innerBottomStrakes.Where((StrakeModel item) => ShipModelStructure.DoubleConverter(getStrakeEndY(item)) == 0.0).Select((StrakeModel item) => ShipModelStructure.DoubleConverter(getStrakeEndZ(item))).FirstOrDefault();
						list2.Add(new Point2D
						{
							X = 0.0,
							Y = ((num5 > num6) ? num5 : num6)
						});
						list2.Add(new Point2D
						{
							X = 0.0,
							Y = m_minZOfSection
						});
					}
				}
			}
			// The outer edge uses the last girder only when no centre-line bottom-hull point was
			// found; otherwise a vertical edge at the section's maximum Y is used instead.
			if (lastGirderStrake != null && outerCLBottomHullPoint == null)
			{
				// The lower end comes first here, the reverse of the inboard edge, so the points
				// keep going around the outline in one direction.
				if (ShipModelStructure.DoubleConverter(getStrakeEndZ(lastGirderStrake)) < ShipModelStructure.DoubleConverter(getStrakeStartZ(lastGirderStrake)))
				{
					list2.Add(new Point2D
					{
						X = ShipModelStructure.DoubleConverter(getStrakeEndY(lastGirderStrake)),
						Y = m_minZOfSection
					});
					list2.Add(new Point2D
					{
						X = ShipModelStructure.DoubleConverter(getStrakeStartY(lastGirderStrake)),
						Y = ShipModelStructure.DoubleConverter(getStrakeStartZ(lastGirderStrake))
					});
				}
				else
				{
					list2.Add(new Point2D
					{
						X = ShipModelStructure.DoubleConverter(getStrakeStartY(lastGirderStrake)),
						Y = m_minZOfSection
					});
					list2.Add(new Point2D
					{
						X = ShipModelStructure.DoubleConverter(getStrakeEndY(lastGirderStrake)),
						Y = ShipModelStructure.DoubleConverter(getStrakeEndZ(lastGirderStrake))
					});
				}
			}
			else if (outerCLBottomHullPoint != null)
			{
				// A vertical edge at the section's maximum Y, from the keel line up to the Z of
				// the bottom-hull point.
				list2.Add(new Point2D
				{
					X = m_maxYOfSection,
					Y = m_minZOfSection
				});
				list2.Add(new Point2D
				{
					X = m_maxYOfSection,
					Y = outerCLBottomHullPoint.Z
				});
			}
			// list2 is never null. It may hold zero, two or four points, and it is stored whatever
			// its count.
			if (list2 != null && m_stiffenerSpanRegion != null)
			{
				m_stiffenerSpanRegion.Add(FrameType.LONG_STRUCTURE, list2);
			}
		}
	}
}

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
			Root root = ServiceLocator.Current.Resolve<Root>("Root");
			WebFrameTableModel dHEmerSectionTbl = root.WebFrameTableModel;
			List<Point2D> list = new List<Point2D>();
			List<Point2D> list2 = new List<Point2D>();
			StrakeModel strakeModel = null;
			StrakeModel strakeModel2 = null;
			Point3D outerCLBottomHullPoint = GetOuterCLBottomHullPoint(outershellStrakes, innerBottomStrakes);
			// Drops girders lying on the centre line at both ends, then orders the rest by their
			// outer Y, largest first, so Last() is the girder nearest the centre line.
			List<StrakeModel> list3 = waterTightBottomGirderStrakes.Where((StrakeModel p) => p.StartY.Value != 0.0 || !(p.EndY.Value == 0.0)).OrderByDescending((StrakeModel girder) => Math.Max(girder.StartY.Value, girder.EndY.Value)).ToList();
			if (list3 != null && list3.Count > 0)
			{
				strakeModel2 = list3.Last();
			}
			if (strakeModel2 != null)
			{
				// The nearest girder is kept only if its strake type is WatertightBottomGirder;
				// otherwise strakeModel stays null and the web-frame outline is never recorded.
				StrakeTypes? strakeTypes = strakeModel2.MemberType.Value;
				if (strakeTypes == StrakeTypes.WatertightBottomGirder)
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
			if (dHEmerSectionTbl != null && dHEmerSectionTbl.WebFSCollection != null)
			{
				// This branch runs when the table has no web-frame entry, or when it lists web
				// frames but no spacing entry has a percentage at or below the section's
				// horizontal frame spacing percentage with an inner-hull reference at or above it.
				// Only the else branch can produce a web-frame outline.
				if (!dHEmerSectionTbl.WebFSCollection.ContainsKey(FrameType.WEB_FRAME) || dHEmerSectionTbl.WebFrameSpacing.ContainsKey(FrameType.WEB_FRAME) && !dHEmerSectionTbl.WebFrameSpacing[FrameType.WEB_FRAME].Any((WebFrameSpacing p) => p.SpacingPercentage.Value <= m_sectionDataModel.HorizontalFrameSpacingPC.Value && !(p.RefInnerHullPC.Value < m_sectionDataModel.HorizontalFrameSpacingPC.Value)))
				{
					// Edge points are taken upper end first, then the other end dropped to the
					// section's minimum Z, so the outline runs down the girder line whichever way
					// the strake was drawn.
					if (firstClGirderStrake != null && firstClGirderStrake.StartZ.Value < firstClGirderStrake.EndZ.Value)
					{
						list2.Add(new Point2D
						{
							X = firstClGirderStrake.EndY.Value,
							Y = firstClGirderStrake.EndZ.Value
						});
						list2.Add(new Point2D
						{
							X = firstClGirderStrake.StartY.Value,
							Y = m_minZOfSection
						});
					}
					else if (firstClGirderStrake != null)
					{
						list2.Add(new Point2D
						{
							X = firstClGirderStrake.StartY.Value,
							Y = firstClGirderStrake.StartZ.Value
						});
						list2.Add(new Point2D
						{
							X = firstClGirderStrake.EndY.Value,
							Y = m_minZOfSection
						});
					}
					else if (innerBottomStrakes != null && innerBottomStrakes.Count > 0)
					{
						// FirstOrDefault gives 0.0 when no inner-bottom strake touches Y = 0, so
						// the top point can fall to Z = 0; the higher of the two ends is used,
						// e.g. ends at 2.1 and 2.0 give 2.1.
						double num = innerBottomStrakes.Where((StrakeModel item) => item.StartY.Value == 0.0).Select((StrakeModel item) => item.StartZ.Value).FirstOrDefault();
						double num2 = innerBottomStrakes.Where((StrakeModel item) => item.EndY.Value == 0.0).Select((StrakeModel item) => item.EndZ.Value).FirstOrDefault();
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
						if (strakeModel.StartZ.Value < strakeModel.EndZ.Value)
						{
							list.Add(new Point2D
							{
								X = strakeModel.StartY.Value,
								Y = m_minZOfSection
							});
							list.Add(new Point2D
							{
								X = strakeModel.EndY.Value,
								Y = strakeModel.EndZ.Value
							});
						}
						else
						{
							list.Add(new Point2D
							{
								X = strakeModel.EndY.Value,
								Y = m_minZOfSection
							});
							list.Add(new Point2D
							{
								X = strakeModel.StartY.Value,
								Y = strakeModel.StartZ.Value
							});
						}
						if (firstClGirderStrake != null && firstClGirderStrake.StartZ.Value < firstClGirderStrake.EndZ.Value)
						{
							list.Add(new Point2D
							{
								X = firstClGirderStrake.EndY.Value,
								Y = firstClGirderStrake.EndZ.Value
							});
							list.Add(new Point2D
							{
								X = firstClGirderStrake.StartY.Value,
								Y = m_minZOfSection
							});
						}
						else if (firstClGirderStrake != null)
						{
							list.Add(new Point2D
							{
								X = firstClGirderStrake.StartY.Value,
								Y = firstClGirderStrake.StartZ.Value
							});
							list.Add(new Point2D
							{
								X = firstClGirderStrake.EndY.Value,
								Y = m_minZOfSection
							});
						}
						else if (innerBottomStrakes != null && innerBottomStrakes.Count > 0)
						{
							double num3 = innerBottomStrakes.Where((StrakeModel item) => item.StartY.Value == 0.0).Select((StrakeModel item) => item.StartZ.Value).FirstOrDefault();
							double num4 = innerBottomStrakes.Where((StrakeModel item) => item.EndY.Value == 0.0).Select((StrakeModel item) => item.EndZ.Value).FirstOrDefault();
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
						if (strakeModel.StartZ.Value < strakeModel.EndZ.Value)
						{
							list2.Add(new Point2D
							{
								X = strakeModel.EndY.Value,
								Y = strakeModel.EndZ.Value
							});
							list2.Add(new Point2D
							{
								X = strakeModel.StartY.Value,
								Y = m_minZOfSection
							});
						}
						else
						{
							list2.Add(new Point2D
							{
								X = strakeModel.StartY.Value,
								Y = strakeModel.StartZ.Value
							});
							list2.Add(new Point2D
							{
								X = strakeModel.EndY.Value,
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
					else if (firstClGirderStrake != null && firstClGirderStrake.StartZ.Value < firstClGirderStrake.EndZ.Value)
					{
						list2.Add(new Point2D
						{
							X = firstClGirderStrake.EndY.Value,
							Y = firstClGirderStrake.EndZ.Value
						});
						list2.Add(new Point2D
						{
							X = firstClGirderStrake.StartY.Value,
							Y = m_minZOfSection
						});
					}
					else if (firstClGirderStrake != null)
					{
						list2.Add(new Point2D
						{
							X = firstClGirderStrake.StartY.Value,
							Y = firstClGirderStrake.StartZ.Value
						});
						list2.Add(new Point2D
						{
							X = firstClGirderStrake.EndY.Value,
							Y = m_minZOfSection
						});
					}
					else if (innerBottomStrakes != null && innerBottomStrakes.Count > 0)
					{
						double num5 = innerBottomStrakes.Where((StrakeModel item) => item.StartY.Value == 0.0).Select((StrakeModel item) => item.StartZ.Value).FirstOrDefault();
						double num6 = innerBottomStrakes.Where((StrakeModel item) => item.EndY.Value == 0.0).Select((StrakeModel item) => item.EndZ.Value).FirstOrDefault();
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
				if (lastGirderStrake.EndZ.Value < lastGirderStrake.StartZ.Value)
				{
					list2.Add(new Point2D
					{
						X = lastGirderStrake.EndY.Value,
						Y = m_minZOfSection
					});
					list2.Add(new Point2D
					{
						X = lastGirderStrake.StartY.Value,
						Y = lastGirderStrake.StartZ.Value
					});
				}
				else
				{
					list2.Add(new Point2D
					{
						X = lastGirderStrake.StartY.Value,
						Y = m_minZOfSection
					});
					list2.Add(new Point2D
					{
						X = lastGirderStrake.EndY.Value,
						Y = lastGirderStrake.EndZ.Value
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

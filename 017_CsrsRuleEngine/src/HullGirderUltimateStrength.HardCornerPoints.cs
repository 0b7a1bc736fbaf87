using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Modeler;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
	/// <summary>
	/// The Uniform load shall be applied to the following components:
	/// a. The effective hull girder section when the applied bending moment is hogging plus freeboard
	/// corresponding to scantling draught T. The deck longitudinal coverage should be taken as 1.15 L in
	/// all cases. Longitudinal coverage should be taken as follows:
	/// All Plating
	/// Deck and side forward of 0.7L from FP
	/// At least 1.32a, where a is longitudinal stiffener breadth
	/// Deck and side aft of 0.3L from AP
	/// At least 1.32a, where a is longitudinal stiffener breadth
	/// Midship 0.4L Same as above
	/// All other longitudinal
	/// Items (girders, transverse bulkheads, floors)
	/// Mid-point between bounding girders, or longitudinal bulkheads as applicable at
	/// 0.5L amidships.\2/3(View the MathML source)(mid bay + mid span)
	/// Effective longitudinals within effective breath of plating
	/// At mid point of unsupported span
	/// b. The effective hull girder section when the bending moment is sagging. In this case, it is sufficient
	/// to consider the upper deck and effective longitudinals attached, unless otherwise specified. All
	/// other requirements are as content in.
	/// The uniform pressure of 0.06x(square root of Lbp) should be applied to external plating and
	/// longitudinal.
	/// All grid lines are coming from SelectGLsForOrdinaryStiffener.cs
	/// </summary>
	public partial class HullGirderUltimateStrength
    {
		/// <summary>
		/// Returns null when the kernel is missing, both panels lie on the same grid line, their
		/// ends do not meet, or the bend is under 30 degrees.
		/// </summary>
		private Point3D FindHardCorner(EPPModel attachedEpp, EPPModel currentEpp, double thickness, double[] hardCornerRootPoint)
		{
			Point3D point = null;

			bool isConnectedToStarboard = true;

			if (m_IEyeshotKernel != null)
			{
				if (attachedEpp.GetGLx() != currentEpp.GetGLx())
				{
					// Two panels are joined only when one end of the attached panel (y,z or w,v)
					// matches an end of the current panel, compared after rounding to two
					// decimals.
					if (
						((Math.Abs(Math.Round(attachedEpp.GetGLy(), 2) - Math.Round(currentEpp.GetGLy(), 2)) <= 0.001 ||
						Math.Abs(Math.Round(attachedEpp.GetGLy(), 2) - Math.Round(currentEpp.GetGLw(), 2)) <= 0.001) &&
						(Math.Abs(Math.Round(attachedEpp.GetGLz(), 2) - Math.Round(currentEpp.GetGLz(), 2)) <= 0.001 ||
						Math.Abs(Math.Round(attachedEpp.GetGLz(), 2) - Math.Round(currentEpp.GetGLv(), 2)) <= 0.001)) ||
						((Math.Abs(Math.Round(attachedEpp.GetGLw(), 2) - Math.Round(currentEpp.GetGLy(), 2)) <= 0.001 ||
						Math.Abs(Math.Round(attachedEpp.GetGLw(), 2) - Math.Round(currentEpp.GetGLw(), 2)) <= 0.001) &&
						(Math.Abs(Math.Round(attachedEpp.GetGLv(), 2) - Math.Round(currentEpp.GetGLz(), 2)) <= 0.001 ||
						Math.Abs(Math.Round(attachedEpp.GetGLv(), 2) - Math.Round(currentEpp.GetGLv(), 2)) <= 0.001))
						)
					{
						double angle = m_IEyeshotKernel.GetPolygonAngle(attachedEpp.GetGLx(), currentEpp.GetGLx());
						// The angle is reduced modulo 180, so 210 degrees counts as 30 and a
						// straight continuation near 180 gives about 0; only a bend of 30 or more
						// yields a hard corner.
						if (Math.Round(angle, 2) % 180 >= 30)
						{
							if (IsConnectedToPort(currentEpp, attachedEpp))
							{
								isConnectedToStarboard = false;
							}

							List<int> res2 = null;
							// A panel whose DP option contains "-" skips the port grid line lookup
							// and goes straight to the corner calculation.
							if (!attachedEpp.GetDPOptions().Contains("-"))
							{
								res2 = m_queryAPI.GetPortGL(m_sectionModel.Blockid, attachedEpp.GetGLx());
								if (res2 == null || res2.Count == 0)
								{
									List<EPPModel> lstHK = m_sectionModel.FindAll(p => p.GetDPOptions() == "HK");
									List<EPPModel> lstHK_S = m_sectionModel.FindAll(p => p.GetDPOptions() == "HK-S");

									// With no port grid line, the panel end point is used unless
									// both "HK" and "HK-S" panels exist and every one of them has
									// a nonzero deck house id.
									if (lstHK.Count == 0 || lstHK_S.Count == 0 || lstHK.Any(p => p.GetDeckHouseId() == 0) || lstHK_S.Any(p => p.GetDeckHouseId() == 0))
									{
										var pt = new Point3D();
										if (!IsConnectedToPort(attachedEpp, currentEpp))
										{
											// X is always 0 here; only the section-plane
											// coordinates y and z are taken from the panel end.
											pt.SetX(0);
											pt.SetY(attachedEpp.GetGLy());
											pt.SetZ(attachedEpp.GetGLz());
										}
										else
										{
											pt.SetX(0);
											pt.SetY(attachedEpp.GetGLw());
											pt.SetZ(attachedEpp.GetGLv());
										}

										point = pt;

										return point;
									}
								}
							}

							point = GetHardCornerCoordinate(attachedEpp, isConnectedToStarboard, thickness, hardCornerRootPoint);
						}
					}
				}
			}

			return point;
		}


		private Point3D GetHardCornerCoordinate(EPPModel currentEpp, bool isConnenctedAtStart, double thickness, double[] hardCornerRootPoint)
		{
			Point3D point = null;
			double[] hardCornerPoints = null;

			EPPModel _eppOtherSide = null;

			var res = m_queryAPI.GetPortGL(m_sectionModel.Blockid, currentEpp.GetGLx());
			// Two port grid lines means the panel already has its counterpart, so no hard corner
			// is produced.
			if (res != null && res.Count == 2)
			{
				return null;
			}
			if (isConnenctedAtStart)
			{
				_eppOtherSide = m_sectionModel.FirstOrDefault(p => p.GetGLy() == currentEpp.GetGLw() && p.GetGLz() == currentEpp.GetGLz() && p != currentEpp);
			}
			else
			{
				_eppOtherSide = m_sectionModel.FirstOrDefault(p => p.GetGLw() == currentEpp.GetGLy() && p.GetGLz() == currentEpp.GetGLz() && p != currentEpp);
			}

			if (_eppOtherSide != null && _eppOtherSide.GetDPOptions().Contains("-"))
			{
				var epp = m_sectionModel.FindAll(p => p.GetGLx() == _eppOtherSide.GetGLx() && p != _eppOtherSide);
				if (isConnenctedAtStart)
				{
					// The neighbour is picked by the text after the first "-" in its DP option,
					// compared as a string, so "10" sorts before "9".
					var _prevEPP = epp.OrderBy(p => p.GetDPOptions().Split('-')[1]).FirstOrDefault();
					if (_prevEPP != null)
					{
						_eppOtherSide = m_sectionModel.FirstOrDefault(p => p.GetGLy() == _prevEPP.GetGLw() && p.GetGLz() == _eppOtherSide.GetGLz() && p != currentEpp && p.GetGLx() == _prevEPP.GetGLx());
					}
				}
				else
				{
					var _prevEPP = epp.OrderByDescending(p => p.GetDPOptions().Split('-')[1]).FirstOrDefault();
					if (_prevEPP != null)
					{
						_eppOtherSide = m_sectionModel.FirstOrDefault(p => p.GetGLy() == _prevEPP.GetGLy() && p.GetGLz() == _eppOtherSide.GetGLz() && p != currentEpp && p.GetGLx() == _prevEPP.GetGLx());
					}
				}
			}

			// A missing opposite panel is only logged; the method carries on and passes null to
			// the kernel call below unless the end point fallback returns first.
			if (_eppOtherSide == null)
			{
				ErrorLogger.SaveLog("Epp other side missing: " + currentEpp.GetDPOptions(), EnumCategory.DataError, EnumPriority.High);
			}

			// This null check comes after res.Count has been read above, which is guarded so
			// a null res still reaches it.
			if (res == null || res.Count == 0)
			{
				List<EPPModel> lstHK = m_sectionModel.FindAll(p => p.GetDPOptions() == "HK");
				List<EPPModel> lstHK_S = m_sectionModel.FindAll(p => p.GetDPOptions() == "HK-S");

				if (lstHK.Count == 0 || lstHK_S.Count == 0 || lstHK.Any(p => p.GetDeckHouseId() == 0) || lstHK_S.Any(p => p.GetDeckHouseId() == 0))
				{
					var pt = new Point3D();
					// The end chosen here is the reverse of the isConnenctedAtStart flag: not
					// connected at start gives the (y,z) end, connected at start gives the (w,v)
					// end.
					if (!isConnenctedAtStart)
					{
						pt.SetX(0);
						pt.SetY(currentEpp.GetGLy());
						pt.SetZ(currentEpp.GetGLz());
					}
					else
					{
						pt.SetX(0);
						pt.SetY(currentEpp.GetGLw());
						pt.SetZ(currentEpp.GetGLv());
					}
					
					point = pt;

					return point;
				}

			}



			hardCornerPoints = m_IEyeshotKernel.FindUnconnectedPoint(currentEpp, _eppOtherSide, thickness, hardCornerRootPoint);

			if (hardCornerPoints != null)
			{
				// Only indices 1 and 2 of the kernel result are used; X stays at the Point3D
				// default.
				point = new Point3D();
				point.SetY(hardCornerPoints[1]);
				point.SetZ(hardCornerPoints[2]);
			}

			return point;
		}
	}
}

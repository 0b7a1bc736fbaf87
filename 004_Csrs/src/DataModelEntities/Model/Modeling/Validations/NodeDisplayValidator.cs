/*
 * Validates one field of a node row in a geometry model's node list. The field is the Y
 * coordinate, the Z coordinate, the arc radius or the connection type, chosen by a key passed in
 * with the node. Validate returns an error message or an empty string, and along the way calls
 * OnPropertyChanged on related fields of the node and of its neighbours in the list. The
 * coordinate and connection-type checks hand the spline rule to CheckSpline, which looks at the
 * nodes directly before and after the current one. A node not yet in the list is handled as if it
 * were appended at its end.
 */
using System;
using System.ComponentModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using ConnectionType = Csrs.Common.CommonEntities.Enumeration.ConnectionType;

namespace Csrs.DataModelEntities.Model.Modeling.Validations
{
	public class NodeDisplayValidator : IValidator
	{
		NodeDisplay m_model;
		/// <summary>
		/// Field keys compared with values[0] to pick which check Validate runs.
		/// </summary>
		const string m_Y = "Y";
		const string m_Z = "Z";
		const string m_Radius = "Radius";
		const string m_connType = "ConnectionType";

		public NodeDisplayValidator(NodeDisplay Model)
		{
			m_model = Model;
		}

		/// <summary>
		/// Expects an object array whose first element is the field key and whose second is the
		/// node being edited. If the node is not a NodeDisplay, or the key matches none of the four
		/// keys, the result is an empty string.
		/// </summary>
		public string Validate(object value)
		{
			Object[] values = value as object[];
			string strCoordTpe = values[0] as string;
			BaseItem currObject = values[1] as BaseItem;
			if (currObject != null && currObject is NodeDisplay)
			{
				NodeDisplay nodeDisp = currObject as NodeDisplay;
				var Root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
				GeometryModel geoModel = null;

				string strError = string.Empty;
				// One-based row number used in the messages. A node at index 1 gives 2. A node
				// missing from the list gets IndexOf -1, which gives 0, so it becomes Count + 1,
				// the trailing new row.
				int intNodeDispSequence = 0;
				if (nodeDisp.ParentGeometryModel() != null)
				{
					geoModel = nodeDisp.ParentGeometryModel() as GeometryModel;
					intNodeDispSequence = geoModel.NodesDisplay.IndexOf(nodeDisp) + 1;
					if (intNodeDispSequence == 0) { intNodeDispSequence = geoModel.NodesDisplay.Count + 1; }
				}
				else
				{
					// A node with no parent geometry model has no rows to compare against, so
					// nothing is reported.
					return strError;
				}

				// Y coordinate validation
				if (strCoordTpe == m_Y)
				{
					// A row with Z filled but Y empty is incomplete.
					if (nodeDisp.Y.Value.HasValue == false)
					{
						if (nodeDisp.Z.Value.HasValue)
						{
							strError = CsrsFrameworkHelper.GetErrorMessage("G00075") + intNodeDispSequence.ToString();
							return nodeDisp.Y.DisplayName + " " + strError;
						}
					}

					// Y may not exceed half the moulded breadth, scaled by 1000. With a breadth of
					// 32 the limit is 16000: Y = 16001 rounds to a difference of 1 and fails,
					// while Y = 16000.4 rounds to 0 and passes. An empty Y converts to 0 and
					// passes this check.
					double dblLength = 0.5 * Root.PrincipleParticularsModel.MouldedBreadth.Value * 1000;
					if (Math.Round(Convert.ToDouble(nodeDisp.Y.Value) - dblLength) >= 1)
					{
						strError = CsrsFrameworkHelper.GetErrorMessage("G00088") + intNodeDispSequence.ToString();
						return nodeDisp.Y.DisplayName + " " + strError + "," + nodeDisp.Y.PropertyName;
					}

					nodeDisp.Y.OnPropertyChanged();

					// When both coordinates are empty on the trailing new row, Z is notified too,
					// so both fields of the blank row are refreshed together.
					if (nodeDisp.Y.Value.HasValue == false)
					{
						if (nodeDisp.Z.Value.HasValue == false &&
						    (intNodeDispSequence == (geoModel.NodesDisplay.Count + 1)))
						{
							nodeDisp.Z.OnPropertyChanged();
						}
					}
					if (nodeDisp.Y.Value.HasValue && nodeDisp.Z.Value.HasValue && nodeDisp.ConnectionType.Value == ConnectionType.Splined)
					{
						// Same neighbour lookup as CheckSpline: a node outside the list sits at
						// index Count, so its "before" is the last row and it has no "after".
						int intSplineIndex = geoModel.NodesDisplay.IndexOf(nodeDisp) == -1 ? geoModel.NodesDisplay.Count : geoModel.NodesDisplay.IndexOf(nodeDisp);
						NodeDisplay before = intSplineIndex > 0 ? geoModel.NodesDisplay[intSplineIndex - 1] : null;
						NodeDisplay after = geoModel.NodesDisplay.Count > intSplineIndex + 1 ? geoModel.NodesDisplay[intSplineIndex + 1] : null;
						if (before != null)
						{
							nodeDisp.ConnectionType.OnPropertyChanged();
							before.ConnectionType.OnPropertyChanged();
							nodeDisp.Y.OnPropertyChanged();
							nodeDisp.Z.OnPropertyChanged();
						}

						if (after != null)
						{
							nodeDisp.ConnectionType.OnPropertyChanged();
							after.ConnectionType.OnPropertyChanged();
							nodeDisp.Y.OnPropertyChanged();
							nodeDisp.Z.OnPropertyChanged();
						}

						if (nodeDisp.Y.Value.HasValue)
						{
							if (nodeDisp.Z.Value.HasValue)
							{
								strError = CheckSpline(geoModel, nodeDisp);
								// The property-name suffix is appended even when CheckSpline
								// returns an empty string, giving a result of just "," plus the
								// name.
								return strError + "," + nodeDisp.ConnectionType.PropertyName;
							}
						}
					}

					// Only the trailing new row may have both coordinates empty. Any existing row
					// left blank is reported with its row number.
					if (nodeDisp.Y.Value.HasValue == false)
					{
						if (nodeDisp.Z.Value.HasValue == false)
						{
							if (intNodeDispSequence != geoModel.NodesDisplay.Count + 1)
							{
								strError = CsrsFrameworkHelper.GetErrorMessage("G00075") + intNodeDispSequence.ToString();
								return nodeDisp.Y.DisplayName + " " + strError;
							}
						}
					}

					return string.Empty;
				}
				//Z coordinate validation
				else if (strCoordTpe == m_Z)
				{
					// Mirrors the Y check, but this message also carries the Z property name after
					// a comma.
					if (nodeDisp.Z.Value.HasValue == false)
					{
						if (nodeDisp.Y.Value.HasValue)
						{
							strError = CsrsFrameworkHelper.GetErrorMessage("G00075") + intNodeDispSequence.ToString();
							return nodeDisp.Z.DisplayName + " " + strError + "," + nodeDisp.Z.PropertyName;
						}
					}

					if (nodeDisp.Y.Value.HasValue == false)
					{
						if (nodeDisp.Z.Value.HasValue == false)
						{
							if (geoModel != null)
								if (intNodeDispSequence == geoModel.NodesDisplay.Count + 1)
								{
									nodeDisp.Y.OnPropertyChanged();
								}
						}
					}
					
					if (nodeDisp.Y.Value.HasValue && nodeDisp.Z.Value.HasValue && nodeDisp.ConnectionType.Value == ConnectionType.Splined)
					{
						int intSplineIndex = geoModel.NodesDisplay.IndexOf(nodeDisp) == -1 ? geoModel.NodesDisplay.Count : geoModel.NodesDisplay.IndexOf(nodeDisp);
						NodeDisplay before = intSplineIndex > 0 ? geoModel.NodesDisplay[intSplineIndex - 1] : null;
						NodeDisplay after = geoModel.NodesDisplay.Count > intSplineIndex + 1 ? geoModel.NodesDisplay[intSplineIndex + 1] : null;
						if (before != null)
						{
							nodeDisp.ConnectionType.OnPropertyChanged();
							nodeDisp.Z.OnPropertyChanged();
							before.ConnectionType.OnPropertyChanged();
							nodeDisp.Z.OnPropertyChanged();
						}

						if (after != null)
						{
							nodeDisp.ConnectionType.OnPropertyChanged();
							nodeDisp.Z.OnPropertyChanged();
							after.ConnectionType.OnPropertyChanged();
							nodeDisp.Z.OnPropertyChanged();
						}

						if (nodeDisp.Z.Value.HasValue)
						{
							if (nodeDisp.Y.Value.HasValue)
							{
								strError = CheckSpline(geoModel, nodeDisp);
								return strError + "," + nodeDisp.ConnectionType.PropertyName;
							}
						}
					}

					if (nodeDisp.Z.Value.HasValue == false)
					{
						if (nodeDisp.Y.Value.HasValue == false)
						{
							if (intNodeDispSequence != geoModel.NodesDisplay.Count + 1)
							{
								strError = CsrsFrameworkHelper.GetErrorMessage("G00075") + intNodeDispSequence.ToString();
								return nodeDisp.Z.DisplayName + " " + strError;
							}
						}
					}

					return string.Empty;
				}
				//Radius validation
				else if (strCoordTpe == m_Radius)
				{
					// Only a clockwise arc requires a radius. For other connection types ArcRadius
					// is notified and no error is returned.
					if (nodeDisp.ConnectionType.Value == ConnectionType.ClockwiseArc)
					{
						if (nodeDisp.ArcRadius.Value.HasValue == false)
						{
							strError = CsrsFrameworkHelper.GetErrorMessage("G00075") + intNodeDispSequence.ToString();
							return nodeDisp.ArcRadius.DisplayName + " " + strError + "," + nodeDisp.ArcRadius.PropertyName;
						}
					}

					nodeDisp.ArcRadius.OnPropertyChanged();
					return string.Empty;
				}
				//Connect type  validation
				else if (strCoordTpe == m_connType)
				{
					// Switching away from a clockwise arc notifies ArcRadius so its
					// required-radius check is run again, and no spline check is made on this
					// change.
					if (nodeDisp.ConnectionType.OldValue == ConnectionType.ClockwiseArc && nodeDisp.ConnectionType.Value != ConnectionType.ClockwiseArc)
					{
						nodeDisp.ArcRadius.OnPropertyChanged();
						return string.Empty;
					}

					// The spline rule applies only once both coordinates are set.
					if (nodeDisp.Y.Value.HasValue)
					{
						if (nodeDisp.Z.Value.HasValue)
						{
							return CheckSpline(geoModel, nodeDisp) + "," + nodeDisp.ConnectionType.PropertyName;
						}
					}
					return string.Empty;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns G00077 when a splined node with both coordinates has no splined neighbour, and
		/// otherwise an empty string. It also notifies the connection types of the adjacent rows.
		/// </summary>
		private string CheckSpline(GeometryModel _geomModel, NodeDisplay _NodeDisp)
		{
			int intSplineIndex = _geomModel.NodesDisplay.IndexOf(_NodeDisp) == -1 ? _geomModel.NodesDisplay.Count : _geomModel.NodesDisplay.IndexOf(_NodeDisp);
			NodeDisplay before = intSplineIndex > 0 ? _geomModel.NodesDisplay[intSplineIndex - 1] : null;
			NodeDisplay after = _geomModel.NodesDisplay.Count > intSplineIndex + 1 ? _geomModel.NodesDisplay[intSplineIndex + 1] : null;

			if (_NodeDisp.ConnectionType.Value == ConnectionType.Splined)
			{
				if (_NodeDisp.Y.Value.HasValue && _NodeDisp.Z.Value.HasValue)
				{
					// A spline needs at least two consecutive splined rows. With rows [straight,
					// splined, straight], the middle row gets G00077. With [splined, splined],
					// each row passes because of the other.
					bool beforeAndCurrentSplined = _NodeDisp.ConnectionType.Value == ConnectionType.Splined && 
						                       before != null && before.ConnectionType.Value == ConnectionType.Splined;
					bool afterAndCurrentSplined = _NodeDisp.ConnectionType.Value == ConnectionType.Splined && 
						                      after != null && after.ConnectionType.Value == ConnectionType.Splined;
					if (!beforeAndCurrentSplined && !afterAndCurrentSplined)
					{
						return CsrsFrameworkHelper.GetErrorMessage("G00077");
					}

					//Splined point
					if (beforeAndCurrentSplined)
					{
						before.ConnectionType.OnPropertyChanged();
					}

					//Splined point
					if (afterAndCurrentSplined)
					{
						after.ConnectionType.OnPropertyChanged();
					}
				}
			}

			//previous point
			if ((before != null) && (before.ConnectionType.Value != ConnectionType.Splined || _NodeDisp.ConnectionType.Value != ConnectionType.Splined))
			{
				before.ConnectionType.OnPropertyChanged();
			}

			//next point
			if ((after != null) && (after.ConnectionType.Value != ConnectionType.Splined || _NodeDisp.ConnectionType.Value != ConnectionType.Splined))
			{
				after.ConnectionType.OnPropertyChanged();
			}
			return string.Empty;
		}
	}
}

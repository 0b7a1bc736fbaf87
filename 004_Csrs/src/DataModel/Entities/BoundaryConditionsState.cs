/*
 * Holds one frame-and-node record of section values with a field-by-field comparison, a Copy
 * method, and read-only aliases that return the same stored values under other names.
 */
using Csrs.Common;
using System;
using System.Runtime.CompilerServices;

namespace Csrs.DataModel.Entities
{
	[Serializable()]
	public class BoundaryConditionsState
	{
		public BoundaryConditionsState()
		{

		}

		public BoundaryConditionsState(int frm, int nodeId, double neutralAxis, double _momentofinertia, double _sheararea)
		{
			FrameNumber = frm;
			NodeId = nodeId;
			NeutralAxisHeight = neutralAxis;
			MomentOfInertia = _momentofinertia;
			ShearArea = _sheararea;
		}

		/// <summary>
		/// Compares FrameNumber, NodeId and the three doubles with Equals. Two NaN values count as
		/// equal here, unlike with ==. FwdFrameNo is not compared.
		/// </summary>
		public bool Same(BoundaryConditionsState state2)
		{
			bool f = (FrameNumber.Equals(state2.FrameNumber));
			bool n = (NeutralAxisHeight.Equals(state2.NeutralAxisHeight));
			bool nid = (NodeId.Equals(state2.NodeId));
			bool moi = (MomentOfInertia.Equals(state2.MomentOfInertia));
			bool sh = (ShearArea.Equals(state2.ShearArea));
			return f && n && moi && nid && sh;
		}

		/// <summary>
		/// These aliases store nothing of their own, so setting FrameNumber, NeutralAxisHeight,
		/// ShearArea or MomentOfInertia changes what they return.
		/// </summary>
		public int AftFrameNo => FrameNumber;
		/// <summary>The other end's frame (the batch re-run's reset state keeps it).</summary>
		public int FwdFrameNo { get; set; }
		public double HShearVals => NeutralAxisHeight;
		public double MytN => ShearArea;
		public double VerticalWTForce => MomentOfInertia;

		public BoundaryConditionsState Copy()
		{
			return new BoundaryConditionsState(FrameNumber, NodeId, NeutralAxisHeight, MomentOfInertia, ShearArea);
		}

		public int FrameNumber { get; set; }
		public int NodeId { get; set; }

		public double NeutralAxisHeight { get; set; }

		public double MomentOfInertia { get; set; }

		public double ShearArea { get; set; }

	}
}

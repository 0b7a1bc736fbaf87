using System.Collections.Generic;
using Csrs.Modeler.Interfaces.Transverse;

namespace Csrs.Modeler.Event.Operations
{
    /// <summary>The segments a manual boundary pick ends with (written from ManualSelectOperation).</summary>
    public class ManualSelectOperationEventArgs : BaseOperationEventArgs
    {
        public ManualSelectOperationEventArgs(string commandName, List<ITxSegment> selectedSegments) : base(commandName)
        {
            SelectedSegments = selectedSegments;
        }

        public List<ITxSegment> SelectedSegments { get; private set; }
    }

    /// <summary>The outline of the regions a radial pick ends with (written from RadialPickOperation).</summary>
    public class RadialSelectOperationEventArgs : BaseOperationEventArgs
    {
        public RadialSelectOperationEventArgs(string commandName, List<ITxSegment> selectedSegments) : base(commandName)
        {
            SelectedSegments = selectedSegments;
        }

        public List<ITxSegment> SelectedSegments { get; private set; }
    }

    /// <summary>The seam line a seam creation ends with: its two points, angle, the segments it runs between and how it is offset (written from SeamCreationOperation).</summary>
    public class SeamLineCreationOperationEventArgs : BaseOperationEventArgs
    {
        public SeamLineCreationOperationEventArgs(string commandName, double[] startPoint, double[] endPoint) : base(commandName)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public double[] StartPoint { get; private set; }
        public double[] EndPoint { get; private set; }
        public double Angle { get; set; }
        public int StartSegmentId { get; set; }
        public int EndSegmentId { get; set; }
        public string StartSegmentName { get; set; }
        public string EndSegmentName { get; set; }
        public Csrs.Common.CommonEntities.Enumeration.OffsetMethodsEnum OffsetFrom { get; set; }
        public IEntity StartEntity { get; set; }
        public IEntity EndEntity { get; set; }
    }
}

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
}

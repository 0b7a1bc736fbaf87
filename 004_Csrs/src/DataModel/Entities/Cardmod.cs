using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The ship's model card as the hull girder loads screen reads it (written from its calls, under
    /// the names "Cardmod", "Stage1ShipParticulars" and "BulkHeadPistionRelativeToAftPerpendicular"):
    /// the kind of ship and model, the load case in work, the two hull girder load card values that
    /// key its errors, and the positions of the transverse bulkheads from the AP.
    /// </summary>
    public interface ICardmod : IEnumerable<double>
    {
        object HGLCmod1 { get; }
        object HGLCmod2 { get; }
        Csrs.Common.CommonEntities.ModelType ModelType { get; }
        ShipType ShipType { get; }
        int LoadCaseNumber { get; }
        ICardmod modelTypeInfo { get; }
    }

    /// <summary>The card of the project in work (the activated model, its ship type and bulkheads).</summary>
    public class Cardmod : ICardmod
    {
        private static Root Project => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

        /// <summary>The activated model and the ship type (the key of the screen's errors).</summary>
        public object HGLCmod1 => AppContext.Current.ModelID;
        public object HGLCmod2 => AppContext.Current.ShipType;

        /// <summary>A bulk carrier's cargo hold model, else a double hull (tanker) one.</summary>
        public Csrs.Common.CommonEntities.ModelType ModelType =>
            ShipType == ShipType.BulkCarrier ? Csrs.Common.CommonEntities.ModelType.Bulkcarrier : Csrs.Common.CommonEntities.ModelType.Doublehull;

        public ShipType ShipType => AppContext.Current.ShipType;

        /// <summary>The load case chosen in the activated model's load case control.</summary>
        public int LoadCaseNumber => LoadCaseControlModel.Instance?.SelectedLoadCase ?? 0;

        public ICardmod modelTypeInfo => this;

        /// <summary>The transverse bulkheads' distances from the AP, in the order of the table.</summary>
        public IEnumerator<double> GetEnumerator()
        {
            FrameTableModel frames = Project?.FrameTableModel;
            IEnumerable<Bulkhead> bulkheads = Project?.BulkheadFrameTableModel?.BHDInfo?.BHCollection ?? Enumerable.Empty<Bulkhead>();
            return bulkheads.Where(b => b.FrameNumber.HasValue).Select(b => frames?.FramePosition(b.FrameNumber.Value) ?? 0).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

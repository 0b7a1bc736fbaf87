namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum HullType
    {
        /// <summary>
        /// The first two members are tied to ShipType.BulkCarrier in Localize and the next two to
        /// ShipType.DHOTWithoutCorr. None has no ship type. The key WithCenterLinePlaneBHD differs
        /// in case from the member WithCenterlinePlaneBHD.
        /// </summary>
        [Localize("SingleSkin", ShipType.BulkCarrier)]
        SingleSkin,
        [Localize("DoubleSkin", ShipType.BulkCarrier)]
        DoubleSkin,
        [Localize("WithTwoLongBHDs", ShipType.DHOTWithoutCorr)]
        WithTwoLongBHDs,
        [Localize("WithCenterLinePlaneBHD", ShipType.DHOTWithoutCorr)]
        WithCenterlinePlaneBHD,
        [Localize("None")]
        None,
        // Members the data-model entities use.
        Cata,
        DoubleHull,
        HybridHull,
        Mono,
        SellCata,
        SellMono,
        Trimaran,
        // Members the ModelManager pieces use.
        [Localize("None")] TANKER, [Localize("None")] NG,
        // Members the LDCS input derivation (009) uses.
        [Localize("None")] TripleHull,
        // Members the strength fine-mesh screening's detail list compares with.
        [Localize("None")] STIFFENER, [Localize("None")] INNERHULL,
        // Member the hull girder targets screen compares with.
        [Localize("None")] MonoHull
    }
}

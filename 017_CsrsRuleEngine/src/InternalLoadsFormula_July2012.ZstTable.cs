/*
 * Builds a static lookup table that maps each compartment type to a delegate computing a height
 * value from the content type and the inputs ztop, zbd, hair, ppv, zh and connectedCount.
 * InitZstDecTable fills sm_zstDecTable only when it is still null, so later calls leave the
 * existing table as it is. Each entry switches on the content type and returns 0 for any content
 * type it does not list. Most entries take the larger of ztop plus hair and some other height.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    /// <summary>  
    ///  Internal Load, as per July2012 rule
    /// </summary> 
    public partial class InternalLoadsFormula_July2012
    {
        /// <summary>
        /// Creates the table and adds one delegate per compartment type. The delegates are stored
        /// rather than run, so nothing is computed until a delegate is looked up and called.
        /// </summary>
        private static void InitZstDecTable()
        {
            if (sm_zstDecTable == null)
            {
                sm_zstDecTable = new ConcurrentDecisionTable<CompartmentType, ZstDelegate>();

                // TryAdd does not overwrite an existing key, so a repeated compartment type would
                // keep its first delegate.
                sm_zstDecTable.TryAdd(CompartmentType.CompartmentTypeAccommodation, (contentType, ztop, zbd, hair, ppv, zh, connectedCount) =>
                {
                    switch (contentType)
                    {
                        // Clean content depends only on zh, so ztop, hair and ppv have no effect
                        // here.
                        case ContentType.ContentTypeClean: return zh + 0.9;
                        case ContentType.ContentTypeDirty:
                        // Takes the largest of three heights. With ztop 10, hair 1 and ppv 30, the
                        // values are 11, 12.4 and 13, so the result is 13.
                        case ContentType.ContentTypeLiquid: return Math.Max(ztop + hair, Math.Max(ztop + 2.4, ztop + 0.1 * ppv));
                    }

                    // Any content type not listed above, such as water ballast, falls through to
                    // 0.
                    return 0;
                });

                // Uses the same formulas as the accommodation entry.
                sm_zstDecTable.TryAdd(CompartmentType.CompartmentTypeService, (contentType, ztop, zbd, hair, ppv, zh, connectedCount) =>
                {
                    switch (contentType)
                    {
                        case ContentType.ContentTypeClean: return zh + 0.9;
                        case ContentType.ContentTypeDirty:
                        case ContentType.ContentTypeLiquid: return Math.Max(ztop + hair, Math.Max(ztop + 2.4, ztop + 0.1 * ppv));
                    }

                    return 0;
                });

                sm_zstDecTable.TryAdd(CompartmentType.CompartmentTypeControl, (contentType, ztop, zbd, hair, ppv, zh, connectedCount) =>
                {
                    switch (contentType)
                    {
                        // Control compartments only handle water ballast, and zbd acts as a lower
                        // bound. With ztop 5, hair 0.5 and zbd 8, the result is max(5.5, 8) = 8.
                        case ContentType.ContentTypeWaterBallast: return Math.Max(ztop + hair, zbd);
                    }

                    return 0;
                });

                sm_zstDecTable.TryAdd(CompartmentType.CompartmentTypeMachinery, (contentType, ztop, zbd, hair, ppv, zh, connectedCount) =>
                {
                    switch (contentType)
                    {
                        case ContentType.ContentTypeClean:
                        case ContentType.ContentTypeDirty:
                        case ContentType.ContentTypeFreshWater:
                        // The result equals ztop plus the larger of hair and 2.4. For example,
                        // hair 3 gives ztop + 3, while hair 1 gives ztop + 2.4.
                        case ContentType.ContentTypeLiquid: return Math.Max(ztop + hair, ztop + 2.4);
                    }

                    return 0;
                });

                sm_zstDecTable.TryAdd(CompartmentType.CompartmentTypeTrunk, (contentType, ztop, zbd, hair, ppv, zh, connectedCount) =>
                {
                    switch (contentType)
                    {
                        case ContentType.ContentTypeClean:
                        case ContentType.ContentTypeDirty:
                        case ContentType.ContentTypeFreshWater:
                        case ContentType.ContentTypeLiquid: return Math.Max(ztop + hair, ztop + 2.4);
                    }

                    return 0;
                });

                sm_zstDecTable.TryAdd(CompartmentType.CompartmentTypeDeepTank, (contentType, ztop, zbd, hair, ppv, zh, connectedCount) =>
                {
                    switch (contentType)
                    {
                        case ContentType.ContentTypeClean:
                        case ContentType.ContentTypeDirty:
                        case ContentType.ContentTypeFreshWater:
                        case ContentType.ContentTypeLiquid: return Math.Max(ztop + hair, ztop + 2.4);
                    }

                    return 0;
                });

                sm_zstDecTable.TryAdd(CompartmentType.CompartmentTypePipeDuct, (contentType, ztop, zbd, hair, ppv, zh, connectedCount) =>
                {
                    switch (contentType)
                    {
                        case ContentType.ContentTypeClean:
                        case ContentType.ContentTypeDirty:
                        // Unlike the machinery, trunk and deep tank entries, pipe ducts also
                        // accept dry bulk content.
                        case ContentType.ContentTypeDryBulk:
                        case ContentType.ContentTypeFreshWater:
                        case ContentType.ContentTypeLiquid: return Math.Max(ztop + hair, ztop + 2.4);
                    }

                    return 0;
                });

                sm_zstDecTable.TryAdd(CompartmentType.CompartmentTypeWaterBallast, (contentType, ztop, zbd, hair, ppv, zh, connectedCount) =>
                {
                    switch (contentType)
                    {
                        case ContentType.ContentTypeClean:
                        case ContentType.ContentTypeDirty:
                        case ContentType.ContentTypeFreshWater:
                        case ContentType.ContentTypeLiquid:
                        // Uses the same formula as the control entry, but accepts five content
                        // types instead of one.
                        case ContentType.ContentTypeWaterBallast: return Math.Max(ztop + hair, zbd);
                    }

                    return 0;
                });

                sm_zstDecTable.TryAdd(CompartmentType.CompartmentTypePumproom, (contentType, ztop, zbd, hair, ppv, zh, connectedCount) =>
                {
                    switch (contentType)
                    {
                        case ContentType.ContentTypeClean:
                        case ContentType.ContentTypeDirty:
                        // Compares zbd plus 1.3 with ztop plus hair, so ppv and zh are ignored.
                        // With ztop 10, hair 1 and zbd 12, the result is max(13.3, 11) = 13.3.
                        case ContentType.ContentTypeLiquid: return Math.Max(zbd + 1.3, ztop + hair);
                    }

                    return 0;
                });

                sm_zstDecTable.TryAdd(CompartmentType.CompartmentTypeCofferdam, (contentType, ztop, zbd, hair, ppv, zh, connectedCount) =>
                {
                    switch (contentType)
                    {
                        case ContentType.ContentTypeClean:
                        case ContentType.ContentTypeDryBulk:
                        case ContentType.ContentTypeFoam:
                        // Cofferdams return ztop unchanged, without adding hair or any offset.
                        case ContentType.ContentTypeLiquid: return ztop;
                    }

                    return 0;
                });

                sm_zstDecTable.TryAdd(CompartmentType.CompartmentTypeVoid, (contentType, ztop, zbd, hair, ppv, zh, connectedCount) =>
                {
                    switch (contentType)
                    {
                        // Only empty voids with more than one connection get a height. When
                        // connectedCount is 0 or 1, the result is 0, the same as for any other
                        // content type.
                        case ContentType.ContentTypeEmpty: return connectedCount > 1 ?  Math.Max(ztop + hair, ztop + 2.4) : 0 ; 
                    }

                    return 0;
                });
            }
        }
    }
}

/*
 * Sets calculated dimensions on the LCB EPPs of one section, one LCB_Strake_Weld strake at a time.
 * A strake is handled only when its EPP id list matches exactly three LCB EPPs labelled F1, W and
 * F2. For each of the three, the code writes X offsets, Y2, DimDakL, an angle and a span, and tags
 * each value with an input status. F1 is filled first, F2 and W copy F1's span, and W takes its X
 * values from F1 and F2, so this order must be kept.
 */
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using System;
using Csrs.Common;
using System.Linq;
using Csrs.Common.CommonEntities;
using Newtonsoft.Json;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows;
using Csrs.StiffenerLibrary;
using Newtonsoft.Json.Linq;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {

        /// <summary>
        /// Works in place on the section model's EPP objects and returns nothing.
        /// </summary>
        public static void SetPropertiesForLCBEPPs(int secId)
        {
            var section = ModelManager.GetSectionModel(secId);

            // Only EPPs flagged as LCB are kept, so any other EPP ids in a strake's list do not
            // count toward the three.
            var eppList = section.EppList.FindAll(p => p.IsLCBEPP).ToList();
            var strakes = section.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.LCB_Strake_Weld);
            foreach (var strake in strakes)
            {
                var eppIds = ModelManager.GetValue(true, strake.StrakeID.Value, section.EppIDlistForStrakeID);
                var epps = eppList.FindAll(p => eppIds.Contains(p.EPPId.Value)).ToList();
                // A strake with any other number of matching EPPs, such as two or four, is skipped
                // entirely.
                if (epps.Count == 3)
                {
                    // Matching is by label substring, and FirstOrDefault takes the first EPP if
                    // several labels contain the same suffix.
                    var f1 = epps.Where(p => p.EPPLabel.Value.Contains("-F1")).FirstOrDefault();
                    var w = epps.Where(p => p.EPPLabel.Value.Contains("-W")).FirstOrDefault();
                    var f2 = epps.Where(p => p.EPPLabel.Value.Contains("-F2")).FirstOrDefault();
                    var tmm = strake.LongCorrBulkHeadModel.FirstOrDefault();
                    if (f1 != null && f2 != null && w != null)
                    {
                        // F1 is placed at plus half the web thickness: a web of 12 gives DimX1 =
                        // DimX2 = 6.
                        f1.DimX1.SetValue(tmm.WebThickness.Value.Value / 2);
                        f1.DimX1.SetStatusValue(EnumInputType.Calculated);
                        f1.DimX2.SetValue(tmm.WebThickness.Value.Value / 2);
                        f1.DimX2.SetStatusValue(EnumInputType.Calculated);
                        f1.DimY2.SetValue((strake.Thickness.Value ?? 0));
                        f1.DimY2.SetStatusValue(EnumInputType.Calculated);
                        // Below MinThickness the corrosion addition is added, otherwise it is
                        // subtracted. With addition 2 and minimum 12, thickness 15 gives 13 and
                        // thickness 10 gives 12. A null thickness counts as 0.
                        f1.DimDakL.SetValue(((strake.Thickness.Value ?? 0) < strake.MinThickness.Value)
                                         ? (strake.Thickness.Value ?? 0) + strake.CorrosionAddition.Value
                                         : (strake.Thickness.Value ?? 0) - strake.CorrosionAddition.Value);
                        f1.DimDakL.SetStatusValue(EnumInputType.Calculated);
                        f1.DimThetaD.SetValue(f1.EPPandHorizontalPlaneAngle);
                        // The angle and span are given Medium status, not Calculated.
                        f1.DimThetaD.SetStatusValue(EnumInputType.Medium);
                        // The frame spacing is looked up once here, and F2 and W then copy it from
                        // F1.
                        f1.DimSpan.SetValue(ModelManager.FindFrameSpacing(secId));
                        f1.DimSpan.SetStatusValue(EnumInputType.Medium);


                        // F2 mirrors F1 on the negative side: a web of 12 gives -6.
                        f2.DimX1.SetValue(0 - tmm.WebThickness.Value.Value / 2);
                        f2.DimX1.SetStatusValue(EnumInputType.Calculated);
                        f2.DimX2.SetValue(0 - tmm.WebThickness.Value.Value / 2);
                        f2.DimX2.SetStatusValue(EnumInputType.Calculated);
                        f2.DimY2.SetValue((strake.Thickness.Value ?? 0));
                        f2.DimY2.SetStatusValue(EnumInputType.Calculated);
                        f2.DimDakL.SetValue(((strake.Thickness.Value ?? 0) < strake.MinThickness.Value)
                                         ? (strake.Thickness.Value ?? 0) + strake.CorrosionAddition.Value
                                         : (strake.Thickness.Value ?? 0) - strake.CorrosionAddition.Value);
                        f2.DimDakL.SetStatusValue(EnumInputType.Calculated);
                        f2.DimThetaD.SetValue(f2.EPPandHorizontalPlaneAngle);
                        f2.DimThetaD.SetStatusValue(EnumInputType.Medium);
                        f2.DimSpan.SetValue(f1.DimSpan.Value);
                        f2.DimSpan.SetStatusValue(EnumInputType.Medium);

                        // W runs from F1's X2 to F2's X1, for example from 6 to -6, so F1 and F2
                        // must already be set.
                        w.DimX1.SetValue(f1.DimX2.Value);
                        w.DimX1.SetStatusValue(EnumInputType.Calculated);
                        w.DimX2.SetValue(f2.DimX1.Value);
                        w.DimX2.SetStatusValue(EnumInputType.Calculated);
                        w.DimY2.SetValue((strake.Thickness.Value ?? 0));
                        w.DimY2.SetStatusValue(EnumInputType.Calculated);
                        w.DimDakL.SetValue(((strake.Thickness.Value ?? 0) < strake.MinThickness.Value)
                                         ? (strake.Thickness.Value ?? 0) + strake.CorrosionAddition.Value
                                         : (strake.Thickness.Value ?? 0) - strake.CorrosionAddition.Value);
                        w.DimDakL.SetStatusValue(EnumInputType.Calculated);
                        w.DimThetaD.SetValue(w.EPPandHorizontalPlaneAngle);
                        w.DimThetaD.SetStatusValue(EnumInputType.Medium);
                        w.DimSpan.SetValue(f1.DimSpan.Value);
                        w.DimSpan.SetStatusValue(EnumInputType.Medium);
                    }
                }
            }
        }
    }
}

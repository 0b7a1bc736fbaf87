using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Csrs.DataModel.Entities;
using CSRS.DAC;
using CSRS.HDF;

namespace TORNENO.RuleEngineWrapper.DAC
{
    // DataAccess members the callers use that DataAccess.cs does not hold, over the FE model
    // database and result store of the rule engine (stand-in: stubs/RuleEngine).
    public partial class DataAccess
    {
        /// <summary>Sets the error code of the last call; 0 clears the error.</summary>
        private void fillErrMsg(int code)
        {
            errCode_ = code;
            addErrMsg_ = null;
        }

        public bool femDBOpened()
        {
            return FemDb.Opened;
        }

        public bool openFemDB()
        {
            FemDb.Opened = true;
            return true;
        }

        public void closeFemDB()
        {
            FemDb.Opened = false;
        }

        /// <summary>
        /// Adds the stiffener net properties of the FE model database to netList: those mapped onto
        /// the model from another model when mapped is set, else the model's own.
        /// </summary>
        public bool getNetPropList(List<StiffenerNetProperties> netList, bool mapped)
        {
            fillErrMsg(0);
            foreach (NetAttr a in mapped ? FemDb.MappedNetAttrs : FemDb.NetAttrs)
            {
                netList.Add(new StiffenerNetProperties
                {
                    ProfileName = a.ProfileName, Stiffener_prop_type = a.PropType, Area = a.Area, I1 = a.I1, I2 = a.I2, I12 = a.I12,
                    Yoffset = a.Yoffset, Zoffset = a.Zoffset, J = a.J, DW = a.Dw, Corrosion = a.Corrosion, ZTop = a.ZTop,
                    ZBtm = a.ZBtm, Yc = a.Yc, Xc = a.Xc, Web_Area = a.WebArea,
                });
            }
            return true;
        }

        /// <summary>Writes the given net properties back over the model's own, matched by profile name.</summary>
        /// <summary>The net properties of the named measure: the model root's are the profiles' own (unmapped).</summary>
        public bool getNetPropList(List<StiffenerNetProperties> netList, string measureName) => getNetPropList(netList, false);

        public bool updateNetPropList(List<StiffenerNetProperties> netList)
        {
            fillErrMsg(0);
            foreach (StiffenerNetProperties p in netList)
            {
                NetAttr a = FemDb.NetAttrs.Find(n => n.ProfileName == p.ProfileName);
                if (a == null)
                    FemDb.NetAttrs.Add(a = new NetAttr { ProfileName = p.ProfileName });
                a.PropType = p.Stiffener_prop_type; a.Area = p.Area; a.I1 = p.I1; a.I2 = p.I2; a.I12 = p.I12;
                a.Yoffset = p.Yoffset; a.Zoffset = p.Zoffset; a.J = p.J; a.Dw = p.DW; a.Corrosion = p.Corrosion;
                a.ZTop = p.ZTop; a.ZBtm = p.ZBtm; a.Yc = p.Yc; a.Xc = p.Xc; a.WebArea = p.Web_Area;
            }
            return true;
        }

        /// <summary>Adds the opening definitions of the FE model database, each as a fine mesh sub-structure.</summary>
        public bool GetOpeningDefsForFM(List<StrengthFMSubStructure> openingDefs)
        {
            fillErrMsg(0);
            foreach (KeyValuePair<string, string> def in FemDb.OpeningDefs)
            {
                var opening = new StrengthFMSubStructure { DisplayText = def.Key };
                opening.FEMFileName.Value = def.Value;
                openingDefs.Add(opening);
            }
            return true;
        }

        public void SetPressureDbFilename(string fileName)
        {
            ResultDb.PressureDb = fileName;
        }

        public void SetParentPressureDbFilename(string fileName)
        {
            ResultDb.ParentPressureDb = fileName;
        }

        /// <summary>Reads the FE data the modeller wrote into the named block; error 1 when there is none.</summary>
        public bool ReadFeData(string shmName)
        {
            fillErrMsg(0);
            if (!SharedMemory.FeBlocks.TryGetValue(shmName, out FeData data))
            {
                fillErrMsg(1);
                return false;
            }
            c2cs.bzwv().CopyFrom(data);
            return true;
        }

        /// <summary>The type of the element in the FE data (1 a beam, 2 a shell ...); 0 when there is no such element.</summary>
        public int elemType(int elementId)
        {
            return c2cs.bzwv().ElementTypes.TryGetValue(elementId, out int type) ? type : 0;
        }

        /// <summary>0 when the node is in the FE data, else 1.</summary>
        public int ValidateNode(int nodeId)
        {
            return c2cs.bzwv().Nodes.Contains(nodeId) ? 0 : 1;
        }

        /// <summary>Adds the plate thickness of each given element that the FE data holds.</summary>
        public void GetPlateThickness(List<int> elementIds, List<float> thickness)
        {
            Lookup(c2cs.bzwv().Thickness, elementIds, thickness);
        }

        /// <summary>Adds the yield stress of the material of each given property that the FE data holds.</summary>
        public void GetMaterial(List<int> propertyIds, List<float> yieldStress)
        {
            Lookup(c2cs.bzwv().YieldStress, propertyIds, yieldStress);
        }

        private static void Lookup(Dictionary<int, float> table, List<int> ids, List<float> values)
        {
            foreach (int id in ids)
                if (table.TryGetValue(id, out float v))
                    values.Add(v);
        }

        /// <summary>Reads the groups of the named block: each group's name, entity ids and entity types.</summary>
        public bool ReadGroup(string shmName, List<string> names, List<List<int>> ids, List<List<int>> types)
        {
            fillErrMsg(0);
            SharedMemory.OpenGroups = shmName;
            if (!SharedMemory.Groups.TryGetValue(shmName, out List<GroupData> groups))
                return false;
            foreach (GroupData g in groups)
            {
                names.Add(g.Name);
                ids.Add(new List<int>(g.Ids));
                types.Add(new List<int>(g.Types));
            }
            return true;
        }

        public void CloseGroup()
        {
            SharedMemory.OpenGroups = null;
        }

        /// <summary>Writes the element list into the named block for the modeller; CloseElist frees it.</summary>
        public bool WriteElist(string shmName, List<int> elements)
        {
            SharedMemory.ElementLists[shmName] = new List<int>(elements);
            SharedMemory.OpenElementList = shmName;
            return true;
        }

        public void CloseElist()
        {
            if (SharedMemory.OpenElementList != null)
                SharedMemory.ElementLists.Remove(SharedMemory.OpenElementList);
            SharedMemory.OpenElementList = null;
        }

        public void OpenDispShMem(string shmName)
        {
            SharedMemory.OpenDisplacements = shmName;
        }

        public void CloseDispShMem()
        {
            SharedMemory.OpenDisplacements = null;
        }

        public bool openBalDB() { ResultDb.Opened.Add("bal"); return true; }
        public void closeBalDB() { ResultDb.Opened.Remove("bal"); }
        public bool openLtgDB() { ResultDb.Opened.Add("ltg"); return true; }
        public void closeLtgDB() { ResultDb.Opened.Remove("ltg"); }
        public bool openTgtDB() { ResultDb.Opened.Add("tgt"); return true; }
        public void closeTgtDB() { ResultDb.Opened.Remove("tgt"); }

        /// <summary>Fills the balancing series of dto's load case from the balance database; 1 when it holds none.</summary>
        public int getBalData(BalancingDTO dto)
        {
            return ReadSeries("bal", dto);
        }

        /// <summary>Fills the series of dto's load case from the loading database; 1 when it holds none.</summary>
        public int getLtgData(BalancingDTO dto)
        {
            return ReadSeries("ltg", dto);
        }

        /// <summary>Sets each list of dto named as a series of its load case in the database.</summary>
        private int ReadSeries(string db, BalancingDTO dto)
        {
            fillErrMsg(0);
            if (!ResultDb.Opened.Contains(db) || !ResultDb.Series.TryGetValue(db, out var cases) || !cases.TryGetValue(dto.LoadCaseId, out var series))
            {
                fillErrMsg(1);
                return 1;
            }
            foreach (PropertyInfo p in typeof(BalancingDTO).GetProperties())
                if (p.PropertyType == typeof(List<double>) && series.TryGetValue(p.Name, out List<double> values))
                    p.SetValue(dto, new List<double>(values));
            return 0;
        }

        /// <summary>
        /// Fills the target record of its load case (LC_ID) from the target database: the midship,
        /// frame-wise and shear force targets, and the adjustments they ask for; 1 when it holds
        /// none.
        /// </summary>
        public int getTgtDef(RuleEngineHGT target)
        {
            fillErrMsg(0);
            if (!ResultDb.Opened.Contains("tgt") || !ResultDb.Series.TryGetValue("tgt", out var cases) || !cases.TryGetValue(target.LC_ID, out var series))
            {
                fillErrMsg(1);
                return 1;
            }
            target.targetVBMDefault = series["targetVBM"][0];
            target.targetHBMDefault = series["targetHBM"][0];
            target.vsfTargetAft = series["vsfTargetAft"][0];
            target.vsfTargetFwd = series["vsfTargetFwd"][0];
            target.tmTarget = series["tmTarget"][0];
            target.tlTarget = series["tlTarget"][0];
            target.VBMAft = series["VBMAftFrames"].Select((f, i) => new KeyValuePair<int, double>((int)f, series["VBMAft"][i])).ToList();
            target.VBMFwd = series["VBMFwdFrames"].Select((f, i) => new KeyValuePair<int, double>((int)f, series["VBMFwd"][i])).ToList();
            bool shear = target.vsfTargetAft != 0 || target.vsfTargetFwd != 0;
            target.bmAdjustmentCondition = target.bmAdjustmentCondition ?? "A";
            target.hBMAdjustmentCondition = target.hBMAdjustmentCondition ?? "N";
            target.vsfAdjustment = target.vsfAdjustment ?? (shear ? "A" : "N");
            target.vsfAdjustMethod = target.vsfAdjustMethod ?? (shear ? "Method 2" : "Not Required");
            target.vsfAdjustmentPosition = target.vsfAdjustmentPosition ?? (shear ? "BOTH" : "NA");
            target.tmAdjust = target.tmAdjust ?? "N";
            return 0;
        }

        /// <summary>Writes the target record (as the user edited it) into the target database.</summary>
        public int updateTgt(RuleEngineHGT target)
        {
            if (!ResultDb.Opened.Contains("tgt"))
                return 1;
            if (!ResultDb.Series.TryGetValue("tgt", out var cases))
                ResultDb.Series["tgt"] = cases = new Dictionary<int, Dictionary<string, List<double>>>();
            cases[target.LC_ID] = new Dictionary<string, List<double>>
            {
                { "targetVBM", new List<double> { target.targetVBMDefault } },
                { "targetHBM", new List<double> { target.targetHBMDefault } },
                { "vsfTargetAft", new List<double> { target.vsfTargetAft } },
                { "vsfTargetFwd", new List<double> { target.vsfTargetFwd } },
                { "tmTarget", new List<double> { target.tmTarget } },
                { "tlTarget", new List<double> { target.tlTarget } },
                { "VBMAftFrames", (target.VBMAft ?? new List<KeyValuePair<int, double>>()).Select(p => (double)p.Key).ToList() },
                { "VBMAft", (target.VBMAft ?? new List<KeyValuePair<int, double>>()).Select(p => p.Value).ToList() },
                { "VBMFwdFrames", (target.VBMFwd ?? new List<KeyValuePair<int, double>>()).Select(p => (double)p.Key).ToList() },
                { "VBMFwd", (target.VBMFwd ?? new List<KeyValuePair<int, double>>()).Select(p => p.Value).ToList() },
            };
            return 0;
        }

        /// <summary>Starts the yield results of the model at the given path, dropping those held unless keepResults.</summary>
        public bool CreateYeildData(string modelPath, bool keepResults)
        {
            ResultDb.YieldData = modelPath;
            if (!keepResults)
                ResultDb.YieldFF.Clear();
            return true;
        }

        /// <summary>The yield utilisation factor of the element; 0 when there is none.</summary>
        public float GetYeildFFValue(int elementId)
        {
            return ResultDb.YieldFF.TryGetValue(elementId, out float ff) ? ff : 0f;
        }

        public void DeleteAvgSet(List<int> avgSetIds)
        {
            ResultDb.AvgSets.ExceptWith(avgSetIds);
        }

        /// <summary>Adds to results the series the loading database holds for each of the load cases.</summary>
        public void GetReportLoadCaseResults(List<int> loadCaseIds, List<ReportLoadCaseResults> results)
        {
            if (!ResultDb.Series.TryGetValue("ltg", out var cases))
                return;
            foreach (int id in loadCaseIds)
                if (cases.TryGetValue(id, out var series))
                {
                    var result = new ReportLoadCaseResults { LoadCaseId = id };
                    foreach (var named in series)
                        result.Series.Add(named.Key, new List<double>(named.Value));
                    results.Add(result);
                }
        }

        /// <summary>
        /// Adds to results the local loads the engine holds for each compartment in each load case,
        /// each value set on the result's member of its name.
        /// </summary>
        public void GetReportLocalLoadsResults(List<int> loadCaseIds, List<int> compartmentIds, List<ReportLocalLoadsResults> results)
        {
            foreach (int lc in loadCaseIds)
                foreach (int comp in compartmentIds)
                    if (ResultDb.LocalLoads.TryGetValue((lc, comp), out var values))
                    {
                        var result = new ReportLocalLoadsResults { LoadCaseId = lc, CompartmentId = comp };
                        foreach (var named in values)
                        {
                            FieldInfo field = typeof(ReportLocalLoadsResults).GetField(named.Key);
                            field?.SetValue(result, System.Convert.ChangeType(named.Value, field.FieldType));
                        }
                        results.Add(result);
                    }
        }
    }
}

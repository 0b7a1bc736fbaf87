using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root model of the tank volumes computed for the FE models.
    /// </summary>
    [Serializable]
    public class TankVolumeModel : BaseItem
    {
        public TankVolumeModel()
        {
            TankVolumeCollection = new ObservableCollection<TankVolumeData>();
        }

        public ObservableCollection<TankVolumeData> TankVolumeCollection { get; set; }

        /// <summary>
        /// Set when the project or the model changed since the volumes were last computed.
        /// </summary>
        public bool IsProjectChanged { get; set; }

        /// <summary>The models whose volumes were calculated, and the output saved of each run (by key).</summary>
        public HashSet<int> EvaluatedModels { get; } = new HashSet<int>();

        public HashSet<string> SavedOutputs { get; } = new HashSet<string>();

        /// <summary>A volume row of the tank in the model (the existing one, else a new one added to the project).</summary>
        public static TankVolumeData CreateTankVolume(int modelId, int tankId)
        {
            TankVolumeModel model = GetInstance();
            TankVolumeData data = model.TankVolumeCollection.FirstOrDefault(t => t.ModelID == modelId && t.TankID == tankId);
            if (data == null)
            {
                data = new TankVolumeData { ModelID = modelId, TankID = tankId };
                model.TankVolumeCollection.Add(data);
            }
            return data;
        }

        public static void RemoveTankVolume(int modelId, int tankId)
        {
            TankVolumeModel model = GetInstance();
            foreach (TankVolumeData data in model.TankVolumeCollection.Where(t => t.ModelID == modelId && t.TankID == tankId).ToList())
                model.TankVolumeCollection.Remove(data);
        }

        /// <summary>Whether the volumes of the model must be calculated again (never calculated, or the project changed since).</summary>
        public bool HasProjectOrModelChangedAfterLastRuleEngineRun(int modelId)
        {
            return IsProjectChanged || !EvaluatedModels.Contains(modelId);
        }

        /// <summary>The model's volumes are up to date once every row of it holds a full volume.</summary>
        public void UpdateDataStatus(int modelId)
        {
            var rows = TankVolumeCollection.Where(t => t.ModelID == modelId).ToList();
            if (rows.Count > 0 && rows.All(t => t.VFull.Value.HasValue))
                EvaluatedModels.Add(modelId);
            else
                EvaluatedModels.Remove(modelId);
        }

        public void SaveOutputFiles(string key)
        {
            SavedOutputs.Add(key);
        }

        /// <summary>
        /// The tank volumes of the project's Root.
        /// </summary>
        /// <summary>The tank detection's names: the project's model, its volume rows, and that a tank search changed the tanks.</summary>
        public static TankVolumeModel Instance => GetInstance();
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<TankVolumeData> TankVolumeDatas => TankVolumeCollection;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<TankVolumeData> TankVolumeSetOfRecords => TankVolumeCollection;
        public bool IsButtonChangeCommand { get; set; }

        public static TankVolumeModel GetInstance()
        {
            return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").TankVolumeModel;
        }
    }
}

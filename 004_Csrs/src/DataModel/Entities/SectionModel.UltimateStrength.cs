using System;
using Csrs.Common.Base;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The names the hull girder ultimate strength pieces (017) read the section's plates (EPPs),
    /// strakes and stiffeners under, on the lists the section holds.
    /// </summary>
    public partial class SectionModel
    {
        [Newtonsoft.Json.JsonIgnore] public List<EPPModel> EPP => EppList;
        [Newtonsoft.Json.JsonIgnore] public List<EPPModel> EPPs => EppList;
        [Newtonsoft.Json.JsonIgnore] public List<EPPModel> EPPModels => EppList;
        [Newtonsoft.Json.JsonIgnore] public List<EPPModel> EPPLocations => EppList;
        public List<EPPModel> GetEPPs() => EppList;
        public List<EPPModel> GetEPPModelCollection() => EppList;
        public List<EPPModel> FindAll(Predicate<EPPModel> match) => EppList.FindAll(match);
        public EPPModel FirstOrDefault(Func<EPPModel, bool> match) => EppList.FirstOrDefault(match);

        [Newtonsoft.Json.JsonIgnore] public List<StrakeModel> StrakeModels => StrakeList;
        public List<StrakeModel> GetStrakes() => StrakeList;
        public List<StrakeModel> GetStrakeModels() => StrakeList;

        [Newtonsoft.Json.JsonIgnore] public List<StiffenerProperty> Stiffeners => StiffenersList;
        [Newtonsoft.Json.JsonIgnore] public List<StiffenerProperty> StiffenerPropertyList => StiffenersList;
        [Newtonsoft.Json.JsonIgnore] public List<StiffenerProperty> StiffenerModuleInformations => StiffenersList;
        public List<StiffenerProperty> GetStiffenerObjectCollection() => StiffenersList;

        /// <summary>The EPP ids of each strake, by strake id, and of each stiffener, by stiffener id.</summary>
        [Newtonsoft.Json.JsonIgnore] public Dictionary<int, List<int>> StrakeEPPs => EppIDlistForStrakeID;
        [Newtonsoft.Json.JsonIgnore] public Dictionary<int, List<int>> StrakeIDsWithPanelDetail => EppIDlistForStrakeID;
        [Newtonsoft.Json.JsonIgnore] public Dictionary<int, List<int>> InverseIndex => EppListForStiffenerID;

        /// <summary>The heights (z) of the strakes' ends: the section's vertical extent.</summary>
        [Newtonsoft.Json.JsonIgnore] public IEnumerable<double> CoOrdinateZ => StrakeList.SelectMany(s => new[] { s.StartZ.Value, s.EndZ.Value });

        /// <summary>The section's id under the names the ultimate strength pieces pass to the model queries.</summary>
        [Newtonsoft.Json.JsonIgnore] public int Blockid => SectionID.Value;

        /// <summary>The highest and the lowest strake of the section (by their higher end), and the id of the top one (the beam strake).</summary>
        [Newtonsoft.Json.JsonIgnore] public StrakeModel TopStrake => StrakeList.OrderByDescending(s => Math.Max(s.StartZ.Value, s.EndZ.Value)).FirstOrDefault();
        [Newtonsoft.Json.JsonIgnore] public StrakeModel BottomStrake => StrakeList.OrderBy(s => Math.Max(s.StartZ.Value, s.EndZ.Value)).FirstOrDefault();
        [Newtonsoft.Json.JsonIgnore] public int BeamStrakeID => TopStrake?.StrakeID.Value ?? 0;
        [Newtonsoft.Json.JsonIgnore] public int Cid => SectionID.Value;
        [Newtonsoft.Json.JsonIgnore] public List<EPPModel> EPPModel => EppList;
        [Newtonsoft.Json.JsonIgnore] public List<StiffenerProperty> StiffenerProperty => StiffenersList;
        [Newtonsoft.Json.JsonIgnore] public List<StiffenerProperty> stiffenerPropertyList => StiffenersList;

        /// <summary>The vertical neutral axis (m) of the section's net properties: the ultimate strength's starting neutral axis.</summary>
        public SectionalProperties MidShipDepthModel() => SectProp_Net ?? SectProp_Grs ?? new SectionalProperties();
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> YNA => new DataAttribute<double>(MidShipDepthModel().m_NAz);
        /// <summary>The material zones of the section (bottom, deck ...).</summary>
        public List<MaterialZone> MaterialZones() => MaterialZone?.ToList() ?? new List<MaterialZone>();
        /// <summary>A maximum curvature and strain limits given for the section (none unless set): the ultimate strength then starts from them.</summary>
        public MaxCurvatureInfo MaxCurvature { get; set; }
        public MaxCurvatureInfo MaxCurvatureModel() => MaxCurvature;
        /// <summary>The points of the section's 3D model (none: the section is 2D).</summary>
        public SectionPoints D3dLCGPoints() => new SectionPoints();

        public class MaxCurvatureInfo
        {
            public Dictionary<Csrs.Common.CommonEntities.Enumeration.StructureType, double> MaxStrains { get; set; }
            public double? Curvature { get; set; }
            public MaxCurvatureInfo maxCurvatureAndDisplacements() => this;
            public Dictionary<Csrs.Common.CommonEntities.Enumeration.StructureType, double> restoreMaxStrainVal() => MaxStrains;
            public DataAttribute<double> restoreMaxCurvatureVal() => Curvature.HasValue ? new DataAttribute<double>(Curvature.Value) : null;
        }

        public class SectionPoints
        {
            public int NeutralAxisPoint() => 0;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The members SectionModel.cs calls and nobody holds, written from their calls.
    /// </summary>
    public partial class SectionModel
    {
        /// <summary>
        /// The frame number of the section this one was cloned from; empty for a section that is not a clone.
        /// </summary>
        public string CloneFrameNo { get; set; }
        /// <summary>The section's id and name, as the deck loading screen's list shows them.</summary>
        [Newtonsoft.Json.JsonIgnore] public int SecID => SectionID.Value;
        [Newtonsoft.Json.JsonIgnore] public string StructuralSectionNumber => SectionName.Value;
        /// <summary>The section as a model item, by its id (StiffenerCalculator asks the geometry for its curvature).</summary>
        [Newtonsoft.Json.JsonIgnore] public int ItemId => SectionID.Value;
        /// <summary>The active section, and the project's compartments (as the stiffener corrosion tree looks them up).</summary>
        public static SectionModel Current => LongModelinglModel.Instance.ActiveSectionModel;
        [Newtonsoft.Json.JsonIgnore] public IEnumerable<CompartmentInformation> Compartments => (IEnumerable<CompartmentInformation>)Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.CompartmentInformationModel?.Compartments ?? new List<CompartmentInformation>();
        /// <summary>The shear flow spaces (cells) of the section, as the shear flow procedure names them.</summary>
        [Newtonsoft.Json.JsonIgnore] public List<ShearSpaceModel> SpaceList => LongShearFlowModel.ShearSpaceList;

        /// <summary>
        /// Heights (mm) of the keel side and the deck side of the transverse bulkhead stools at the
        /// forward and at the aft bulkhead of the section's hold, as the TCB stool volume reads them.
        /// </summary>
        public DataAttribute<double> KeelHeight { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> DeckHeight { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> AftKeelHeight { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> AftDeckHeight { get; set; } = new DataAttribute<double>();

        /// <summary>
        /// True when the section's hold is closed by a forward and an aft bulkhead.
        /// </summary>
        public DataAttribute<bool> HasForeAftBhds { get; set; } = new DataAttribute<bool>();

        /// <summary>
        /// Sectional properties (neutral axis height, moments of inertia) and local orientation of
        /// the section, as IntermediateHullGirder.Initialize reads them.
        /// </summary>
        public SectionalProperties m_stiffenerDefinition;
        public Point3D m_LocalOrientation;

        /// <summary>
        /// A list of the section (material zones, geometries, strakes, ...) was set: the section's
        /// dirty flags are seeded, so later changes can be flagged.
        /// </summary>
        private void SetSectionModelDirtyInfo(object changed)
        {
            SetSectionModelDirtyInfo();
        }

        /// <summary>
        /// A new section starts with no compartment breadths for filling levels.
        /// </summary>
        private void CreateInitCompartmentBredth()
        {
            CompartmentBredthForFillinglevels = new Dictionary<int, Dictionary<double, double>>();
        }

        /// <summary>
        /// Once the section has its parent, its field rules (FrameNo and Offset zero or positive) are registered.
        /// </summary>
        private void RegisterCalculationRules()
        {
            AddValidationRules();
        }

        /// <summary>
        /// The error of the field key as the section's validator gives it ("" or "N0000" when none,
        /// "code,key" to file it under another key).
        /// </summary>
        private string GetGlobalErrorvalue(string key)
        {
            return Validator == null ? string.Empty : Validator.Validate(new object[] { key, this }) ?? string.Empty;
        }

        /// <summary>
        /// The web frame types whose ranges (closed at both ends) hold the frame frameNo.
        /// </summary>
        private List<FrameType> GetFrameType(NDataAttribute<int> frameNo)
        {
            Root root = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            var table = root?.WebFrameTableModel?.WebFSCollection;
            if (table == null || !frameNo.HasValue)
            {
                return new List<FrameType>();
            }
            return table.Keys.Where(ft => table[ft].Any(p => p.StartFrame.Value <= frameNo.Value && frameNo.Value <= p.EndFrame.Value)).ToList();
        }

        /// <summary>
        /// XL, the longitudinal location of the section: the location of its frame plus the offset
        /// (mm, so divided by 1000), as the midship check takes it.
        /// </summary>
        private void GetValueForLLP(DataAttribute<int?> offset)
        {
            Root root = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            FrameLocation frame = root?.FrameTableModel?.FLCollection?.FirstOrDefault(p => Convert.ToDouble(p.FrameNumber.Value) == Convert.ToDouble(FrameNo.Value));
            if (frame != null)
            {
                m_xl.Value = Convert.ToDouble(frame.DistanceFromAP.Value) + (Convert.ToDouble(offset.Value) / 1000);
            }
        }

        /// <summary>True when the section's view holds changes (its navigation node is then enabled).</summary>
        public bool SectionViewChangesMade { get; set; }

        /// <summary>True for a section defined for a sea state.</summary>
        public bool IsSeaState { get; set; }

        /// <summary>The node index shown in a new section's name.</summary>
        public int NodeIndex { get; set; }

        /// <summary>Mesh size the section's geometries start with.</summary>
        public double MeshSize { get; set; }

        /// <summary>Breadth of the section at its waterline (m), as last computed for a draught.</summary>
        public decimal WLBHmax { get; set; }

        /// <summary>
        /// The compartment each strake bounds, from the strakes of each 2-D space and the compartment of
        /// that space.
        /// </summary>
        public Dictionary<int, int> ParentStrakeOfStiffenerToCompartmentMap
        {
            get
            {
                var map = new Dictionary<int, int>();
                foreach (var space in StrakeIDListForSpaceID)
                {
                    if (CompartmentIDForSpaceID.TryGetValue(space.Key, out int compartmentId))
                    {
                        foreach (int strakeId in space.Value)
                        {
                            map[strakeId] = compartmentId;
                        }
                    }
                }
                return map;
            }
        }

        /// <summary>
        /// The moulded lines at the section (right and left y) and the heights of the hull
        /// girder's neutral axis at port and starboard side (m), as the rule manager prepares them.
        /// </summary>
        public DataAttribute<double> Bi { get; set; } = new DataAttribute<double>(0.0, "Moulded line, right", "mm");
        public DataAttribute<double> Bj { get; set; } = new DataAttribute<double>(0.0, "Moulded line, left", "mm");
        public DataAttribute<double> NeturalAxisLen_PortSide { get; set; } = new DataAttribute<double>(0.0, "Neutral axis at port side", "m");
        public DataAttribute<double> NeturalAxisLen_StbSide { get; set; } = new DataAttribute<double>(0.0, "Neutral axis at starboard side", "m");

        // The section and deck heights as the tank testing rules (017 InternalPressure.PressureHandlers) read them.
        public static SectionModel GetSectionModel(int sectionId) => LongModelinglModel.Instance.GetSection(sectionId);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> BulkheadDeckZ => DeckHeight;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> DeckZ => DeckHeight;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<int> FrameNumber => FrameNo;
        [Newtonsoft.Json.JsonIgnore] public List<StrakeModel> Strakes => StrakeList;
        // The names the shear flow calculator reads: the section's id, its position along the ship (m), and the
        // calculators hung on it (AddChild) that the hull girder shear assessment runs.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> Identifier => SectionID;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> Displacement => X;
        [Newtonsoft.Json.JsonIgnore] public List<ADataModelRuleCalculator> Calculators { get; } = new List<ADataModelRuleCalculator>();
        /// <summary>Hangs a calculator on the section; one of the same kind hung before gives way to it.</summary>
        public void AddChild(ADataModelRuleCalculator calculator) { Calculators.RemoveAll(c => c.GetType() == calculator.GetType()); Calculators.Add(calculator); }
        [Newtonsoft.Json.JsonIgnore] public Csrs.Common.StructuralObjects.ObservableCollectionExtention<GeometryModel> Geometries => GeometryList;
        /// <summary>The section's double bottom height (m), as the hull girder shear assessment reads it.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> HDept => Hdb;
        /// <summary>The section's frame and x-coordinate (m) under the names the hull girder shear assessment's loads step reads.</summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<int> PositionID => FrameNo;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> AxialLocation => X;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> Id => SectionID;
        /// <summary>The hold breadths and hopper height per loading condition under the names InternalPressure.HoldInformation reads.</summary>
        [Newtonsoft.Json.JsonIgnore] public Dictionary<EnumLoadingCondition, double> BHs => BH;
        [Newtonsoft.Json.JsonIgnore] public Dictionary<EnumLoadingCondition, double> HHPLs => HHPL;
        [Newtonsoft.Json.JsonIgnore] public Dictionary<EnumLoadingCondition, double> BIBs => BIB;
    }
}

using System.Collections.Generic;

// The other names the solver's pieces give the section model's members.
namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowModel
    {
        // Neutral axis height and moment of inertia of the section, as the flow formulas take them.
        public double E { get => NeutralAxisHeight; set => NeutralAxisHeight = value; }
        public double Ex { get => NeutralAxisHeight; set => NeutralAxisHeight = value; }
        public double Pressure { get => NeutralAxisHeight; set => NeutralAxisHeight = value; }
        public double v { get => SectionMI; set => SectionMI = value; }
        public double EIz { get => SectionMI; set => SectionMI = value; }
        public double Axial { get => SectionMI; set => SectionMI = value; }

        public int sectionId { get => SectionID; set => SectionID = value; }
        public int Frame { get => FrameNo; set => FrameNo = value; }
        public int FrameNumber { get => FrameNo; set => FrameNo = value; }

        /// <summary>
        /// The single shear space the elements read from the stage-2 files belong to.
        /// </summary>
        public int SectionShearSpaceId { get; set; }

        public List<ShearSpaceModel> ShearSpaceLst { get => ShearSpaceList; set => ShearSpaceList = value; }
        public List<ShearSpaceModel> ShearSpaceModelIDLst { get => ShearSpaceList; set => ShearSpaceList = value; }
        public List<ShearSpaceModel> CellLstDSF { get => ShearSpaceList; set => ShearSpaceList = value; }
        public List<ShearElement> ElementStatusDSF { get => ShearElementList; set => ShearElementList = value; }
        public List<StiffenerProperty> stiffenerpropertylist { get => StiffenersList; set => StiffenersList = value; }
        public List<StiffenerProperty> stiffenerListDSF { get => StiffenersList; set => StiffenersList = value; }
        public List<StiffenerProperty> stiffenerListDetermSF { get => StiffenersList; set => StiffenersList = value; }
        public Dictionary<int, List<int>> SideStiffenersMap { get => Stiff_Elements; set => Stiff_Elements = value; }

        /// <summary>
        /// The closed cells of the section.
        /// </summary>
        public List<ClosedCell> ClosedCellFormation() => SpaceLst;
    }
}

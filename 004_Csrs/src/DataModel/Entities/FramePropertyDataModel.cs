using System;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Frame properties of one FE model.
    /// </summary>
    [Serializable]
    public class FramePropertyDataModel : BaseItem
    {
        /// <summary>
        /// The frame's stored results (ModelManager.ResetFramesCalculations clears them).
        /// </summary>
        public NDataAttribute<double> F14LF { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> F14LFG { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> F14LD { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> F14LDG { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> F14LE { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> F14LEG { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> F14LS { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> F14LSG { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> F14Field1 { get; set; } = new NDataAttribute<double>();
        public bool Is2DDSectionMin { get; set; }
        public bool Is2DDSectionCalculated { get; set; }
        public bool Is2DDSectionCalculationsDone { get; set; }

        /// <summary>
        /// The FE model the frame property belongs to.
        /// </summary>
        public int ProjectID { get; set; }

        /// <summary>
        /// The frame the properties are for, its distance from AP (m), and whether the FE model
        /// has the frame.
        /// </summary>
        public int FrameNumber { get; set; }

        public double FrameDistance { get; set; }

        public bool IsFrameOnFEModel { get; set; }

        /// <summary>
        /// Whether the frame is a web frame, and whether it is a fractional frame (the boundary
        /// constraint check takes only whole web frames).
        /// </summary>
        public bool IsWebFrame { get; set; }

        public bool IsFractional { get; set; }

        /// <summary>
        /// The frame's web thickness (its section's neutral axis height as the boundary constraints
        /// read it), web height and flange width.
        /// </summary>
        public double FWEBTHICK { get; set; }

        public double FWEBHT { get; set; }

        public double FFLANGEWIDTH { get; set; }

    
        /// <summary>The frame's properties are calculated (its 2D section calculations done).</summary>
        public bool IsApplicable => Is2DDSectionCalculationsDone;

        /// <summary>The hull girder targets screen's forms: the project's frame properties, and whether this frame's are calculated.</summary>
        public static ObservableCollection<FramePropertyDataModel> CalculateFramePropertyCollection() =>
            CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FramePropertyModel.FramePropertyDataModels ?? new ObservableCollection<FramePropertyDataModel>();

        public bool IsCalculateFrameProperty() => IsApplicable;

        /// <summary>The batch re-run's names of what a boundary end takes of the frame (as the boundary conditions screen reads
        /// it: web thickness, web height, flange width), and the frame table's location of the frame.</summary>
        public DataAttribute<double> SHFHOG => new DataAttribute<double>(FWEBTHICK);
        public DataAttribute<double> SHFHOGN => new DataAttribute<double>(FWEBTHICK);
        public DataAttribute<double> SHFSAG => new DataAttribute<double>(FWEBHT);
        public DataAttribute<double> BM => new DataAttribute<double>(FFLANGEWIDTH);
        public FrameLocation FrameLocation =>
            CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FrameTableModel.FLCollection?.FirstOrDefault(f => f.FrameNumber.Value == FrameNumber)
            ?? new FrameLocation { FrameNumber = { Value = FrameNumber } };

        /// <summary>The frame's id, as the frame section request names it: its frame number.</summary>
        public int Id => FrameNumber;

        /// <summary>
        /// The frame section's properties as the frame property calculation gives them: section moduli at deck and
        /// bottom (m3), moments of inertia about the horizontal (Y) and vertical (Z) neutral axes (m4), the neutral
        /// axes' heights above base and distances off centreline (m), stiffener, plate and total areas (m2); each with
        /// the value its first calculation gave (Initial*), which a recalculation starts from.
        /// </summary>
        public DataAttribute<double> SectionModulusAtDeck { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> SectionModulusAtBottom { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> MomentInertiaYNeutral { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> MomentInertiaZNeutral { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> NeutralAxisY { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> NeutralAxisZ { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> TotalStiffenerSectionArea { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> TotalPlateSectionArea { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> TotalSectionArea { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> InitialSectionModulusAtDeck { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> InitialSectionModulusAtBottom { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> InitialMomentInertiaYNeutral { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> InitialMomentInertiaZNeutral { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> InitialNeutralAxisY { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> InitialNeutralAxisZ { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> InitialTotalStiffenerSectionArea { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> InitialTotalPlateSectionArea { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> InitialTotalSectionArea { get; set; } = new DataAttribute<double>();
}
}

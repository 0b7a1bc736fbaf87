using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Shear force results for one frame position, keyed by design load scenario.
    /// </summary>
    public class TotalSFOutput : BaseItem
    {
        private NDataAttribute<int> m_frameNumber;
        private NDataAttribute<int> m_offset;
        private NDataAttribute<double> m_xLRatio;
        private NDataAttribute<double> m_x;
        private ObservableDictionary<EnumDesignLoadScenario, TotalSFItem> m_SFItem;

        public TotalSFOutput()
        {
            ModelType = EnumModelType.SDS;
            m_frameNumber = RegisterNewNullProperty<int>("FrameNumber", ValidateData, "Frame Number", inputType: EnumInputType.OtherInput);
            m_offset = RegisterNewNullProperty<int>("Offset", ValidateData, "Offset", "mm", EnumInputType.OtherInput);
            m_xLRatio = RegisterNewNullProperty<double>("XLRatio", ValidateData, "X/LRatio", inputType: EnumInputType.OtherInput);
            m_x = RegisterNewNullProperty<double>("X", ValidateData, "X", inputType: EnumInputType.OtherInput);
            // SFItem starts as null, not as an empty dictionary. Callers must assign it before
            // reading it or adding scenarios.
            m_SFItem = null;
        }

        public NDataAttribute<int> FrameNumber { get => m_frameNumber; set => m_frameNumber = value; }
        public NDataAttribute<int> Offset { get => m_offset; set => m_offset = value; }
        public NDataAttribute<double> XLRatio { get => m_xLRatio; set => m_xLRatio = value; }
        public NDataAttribute<double> X { get => m_x; set => m_x = value; }
        public ObservableDictionary<EnumDesignLoadScenario, TotalSFItem> SFItem { get => m_SFItem; set => m_SFItem = value; }
        /// <summary>The shear force view model's names (BasicData): the scenario results, the x position and the frame.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableDictionary<EnumDesignLoadScenario, TotalSFItem> Values => SFItem;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Position => X;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<int> FrameNo => FrameNumber;
        /// <summary>
        /// This is the visitor entry point. The calculator's RunRule overload for TotalSFOutput
        /// does the work, and this class does nothing itself.
        /// </summary>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.RunRule(this);
        }
    
        /// <summary>The report charts' names: the shear factor (the first scenario's Fp), the items by scenario and the position.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double?> SFFactor => new DataAttribute<double?>(SFItem?.Values.FirstOrDefault()?.Fp.Value);
        [Newtonsoft.Json.JsonIgnore]
        public ObservableDictionary<EnumDesignLoadScenario, TotalSFItem> TotalSFItems => SFItem;
        [Newtonsoft.Json.JsonIgnore]
        public double XL => X.Value;
        private DataAttribute<int> m_positionId;
        /// <summary>
        /// The station's position id, as the hull girder shear assessment reads it: the station's
        /// frame until the assessment sets there the frame of the bulkhead bounding the section.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> PositionID { get => m_positionId ?? (m_positionId = new DataAttribute<int>(FrameNumber.Nvalue ?? 0)); set => m_positionId = value; }
        [Newtonsoft.Json.JsonIgnore]
        public ObservableDictionary<EnumDesignLoadScenario, TotalSFItem> ShearForceValues => SFItem;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> AxialLocation => X;
        /// <summary>A copy of the station (its frame, offset, position, values and position id).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableDictionary<EnumDesignLoadScenario, TotalSFItem> Items => SFItem;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> EvaluatedAtX => X;
        public TotalSFOutput GetClone()
        {
            TotalSFOutput clone = new TotalSFOutput { SFItem = SFItem };
            clone.FrameNumber.Nvalue = FrameNumber.Nvalue;
            clone.Offset.Nvalue = Offset.Nvalue;
            clone.XLRatio.Nvalue = XLRatio.Nvalue;
            clone.X.Nvalue = X.Nvalue;
            clone.PositionID = new DataAttribute<int>(PositionID.Value);
            return clone;
        }
}
}

using System.Collections.ObjectModel;
using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// What the BC load case control view sets on a pattern and no other piece holds: the load
    /// case settings a new user pattern starts with, its plastic envelope and corrosion criteria,
    /// its loads per assessment and its flags.
    /// </summary>
    public partial class LoadPattern
    {
        public DataAttribute<bool> IsSFLoadCaseSelected { get; set; } = new DataAttribute<bool>(false);
        public bool IsBMLoadCaseSelected { get; set; }
        public bool NumberYears { get; set; }
        public DataAttribute<bool> IsSaveLoadCase { get; set; } = new DataAttribute<bool>(false);
        public STBMLoadCaseSetting STBMLoadCase { get; set; } = new STBMLoadCaseSetting();
        public STSFLoadCaseSetting STSFLoadCase { get; set; } = new STSFLoadCaseSetting();
        public HarbourLoadCaseSetting HarbourLoadCase { get; set; } = new HarbourLoadCaseSetting();
        public FatigueLoadCaseSetting FatigueLoadCase { get; set; } = new FatigueLoadCaseSetting();
        public ObservableCollection<LDCSCargoHolds> SFCargoHolds { get; set; } = new ObservableCollection<LDCSCargoHolds>();
        /// <summary>Set on a user's copy of a system defined pattern.</summary>
        public bool IsCopiedFromSystemDefine { get; set; }
        public DataAttribute<bool> IsCustomHydrostatic { get; set; } = new DataAttribute<bool>(false);
        public LDCSPlasticEnvelope ldcsPlasticEnvelope { get; set; } = new LDCSPlasticEnvelope();
        public LDCSCorrosion ldcsCorrosion { get; set; } = new LDCSCorrosion();
        public PatternLoadSetting HullExtAssess { get; set; } = new PatternLoadSetting();
        public PatternLoadSetting SecdMembersStress { get; set; } = new PatternLoadSetting();
        public PatternLoadSetting StrengthTHExSt { get; set; } = new PatternLoadSetting();

        /// <summary>The GM or Kr criterion goes back to its default: the loading manual value takes the default value.</summary>
        public void ResetCriteria(string criterion)
        {
            if (criterion == "GM")
                GM.LM.Value = GM.Default.Value;
            else if (criterion == "Kr")
                Kr.LM.Value = Kr.Default.Value;
        }
    }

    /// <summary>The pattern whose change the strength tabs still have to take (cleared when they are left).</summary>
    public partial class LoadCaseControlModel
    {
        public LoadPattern IfLoadingPatternChanged { get; set; }
    }

    /// <summary>What the BC load case control view sets on a load case and no other piece holds.</summary>
    public partial class LoadCase
    {
        public DataAttribute<string> Comment { get; set; } = new DataAttribute<string>(string.Empty);
        public LoadCaseMass LoadCaseMass { get; set; } = new LoadCaseMass();
        public LoadCaseOrigins Origins { get; set; } = new LoadCaseOrigins();
        /// <summary>Set when the case's boundary conditions were read from the database.</summary>
        public DataAttribute<bool> EBCFromDB { get; set; } = new DataAttribute<bool>(false);
        /// <summary>Set when an edit leaves the case's ultimate strength results behind.</summary>
        public bool UEOutOfDate { get; set; }
        public DataAttribute<double> TCorrosionMargin { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> VonMises_CF { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<string> HullExtAssessLoad { get; set; } = new DataAttribute<string>(string.Empty);
        public DataAttribute<string> SecdMemberLoad { get; set; } = new DataAttribute<string>(string.Empty);
        public DataAttribute<string> StrengthTHExStLoad { get; set; } = new DataAttribute<string>(string.Empty);
        public bool S_EnableBucklingTemplates { get; set; }
        public bool BucklingTHExStLoad { get; set; }
    }

    /// <summary>The still water bending moment load case setting of a pattern.</summary>
    public class STBMLoadCaseSetting
    {
        public DataAttribute<bool> IsSTBMLoadCaseSelected { get; } = new DataAttribute<bool>(false);
        public DataAttribute<string> BMCurrentMinPeak { get; } = new DataAttribute<string>(string.Empty);
        public DataAttribute<bool> IsSTBMLoadCaseEdited { get; } = new DataAttribute<bool>(false);
        public DataAttribute<int> RowAttributeVisibility { get; } = new DataAttribute<int>(0);
    }

    /// <summary>The still water shear force load case setting of a pattern.</summary>
    public class STSFLoadCaseSetting
    {
        public DataAttribute<bool> IsSTSFLoadCaseEdited { get; } = new DataAttribute<bool>(false);
        public DataAttribute<bool> IsSTSFLoadCaseRulechanged { get; } = new DataAttribute<bool>(false);
        public DataAttribute<bool> IsValidLoadPattern { get; } = new DataAttribute<bool>(false);
        public DataAttribute<int> STSFRulesVisibility { get; } = new DataAttribute<int>(0);
    }

    /// <summary>The harbour load case setting of a pattern.</summary>
    public class HarbourLoadCaseSetting
    {
        public DataAttribute<bool> IsLoadCaseSelected { get; } = new DataAttribute<bool>(false);
        public DataAttribute<bool> IsLoadCaseValid { get; } = new DataAttribute<bool>(false);
        public DataAttribute<bool> IsOrginalLoadCaseValid { get; } = new DataAttribute<bool>(false);
        public DataAttribute<int> RulesVisibility { get; } = new DataAttribute<int>(0);
    }

    /// <summary>The fatigue load case setting of a pattern (a new pattern gets an empty one; nothing reads it).</summary>
    public class FatigueLoadCaseSetting
    {
    }

    /// <summary>The load a pattern gives one assessment.</summary>
    public class PatternLoadSetting
    {
        public DataAttribute<string> Load { get; } = new DataAttribute<string>(string.Empty);
    }

    /// <summary>A pattern's plastic envelope criteria (-1: not applied); harbour conditions switch the wind off.</summary>
    public class LDCSPlasticEnvelope
    {
        public DataAttribute<bool> PlasticEnvelope { get; } = new DataAttribute<bool>(true);
        public DataAttribute<double> Axial_CF { get; } = new DataAttribute<double>(-1);
        public DataAttribute<double> Shear_CF { get; } = new DataAttribute<double>(-1);
        public DataAttribute<double> VonMises_CF { get; } = new DataAttribute<double>(-1);
        public bool IsWindActive { get; private set; } = true;

        public void SetWindInactive()
        {
            IsWindActive = false;
        }
    }

    /// <summary>A pattern's corrosion criteria (-1: not applied).</summary>
    public class LDCSCorrosion
    {
        public DataAttribute<bool> UseTNetResults { get; } = new DataAttribute<bool>(true);
        public DataAttribute<double> TCorrosionMargin { get; } = new DataAttribute<double>(-1);
        public DataAttribute<double> RequiredYoungModulusTMarginPercent { get; } = new DataAttribute<double>(-1);
        public DataAttribute<double> TSectionModulusCorrosionMargin { get; } = new DataAttribute<double>(-1);
        public bool IsWindActive { get; private set; } = true;

        public void SetWindInactive()
        {
            IsWindActive = false;
        }
    }

    /// <summary>The masses of a user load case (a new case gets an empty set; nothing reads them).</summary>
    public class LoadCaseMass
    {
    }

    /// <summary>The origins of a user load case (a new case gets an empty set; nothing reads them).</summary>
    public class LoadCaseOrigins
    {
    }
}

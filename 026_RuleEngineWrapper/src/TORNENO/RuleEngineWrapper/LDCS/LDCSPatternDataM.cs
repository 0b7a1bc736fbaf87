using System;
using System.Collections.Generic;
using Csrs.DataModelEntities.Model;

namespace TORNENO.RuleEngineWrapper.LDCS
{
    // Saved pattern data of the LDCS helper (ModelPatterns). Their content is not read or changed on
    // the wrapper side: each wrapper carries its data-model object, and the conversions keep it.

    public class GeneralPatternDataM
    {
        private GeneralPatternData m_data = new GeneralPatternData();

        public Int32 ConvertToDataModel() { return 0; }
        public Int32 ConvertFromDataModel() { return 0; }
        public void SetDataModel(GeneralPatternData gpd) { m_data = gpd; }
        public GeneralPatternData GetDataModel() { return m_data; }
    }

    /// <summary>A saved load pattern: its general data and whether the user defined it.</summary>
    public class LoadPatternM
    {
        public GeneralPatternDataM generalPatternData;
        public bool isUserDefined;

        private GeneralPatternData m_data;

        public void SetDataModel(GeneralPatternData gpd) { m_data = gpd; }

        public Int32 ConvertFromDataModel()
        {
            if (generalPatternData == null)
                generalPatternData = new GeneralPatternDataM();
            generalPatternData.SetDataModel(m_data);
            isUserDefined = m_data.isUserDefined;
            return 0;
        }
    }

    public class LDCSLoadCaseM
    {
        private LDCSLoadCase m_data = new LDCSLoadCase();

        public Int32 ConvertToDataModel() { return 0; }
        public Int32 ConvertFromDataModel() { return 0; }
        public void SetDataModel(LDCSLoadCase lc) { m_data = lc; }
        public LDCSLoadCase GetDataModel() { return m_data; }
    }

    public class TankPatternM
    {
        private TankPattern m_data = new TankPattern();

        public Int32 ConvertToDataModel() { return 0; }
        public Int32 ConvertFromDataModel() { return 0; }
        public void SetDataModel(TankPattern tp) { m_data = tp; }
        public TankPattern GetDataModel() { return m_data; }
    }

    /// <summary>One row of the filtered master pattern table, as the engine receives it.</summary>
    public class MasterFilteredPatternM
    {
        public int pattern_id;
        public string pattern_grp_name;
        public string pattern_name;
        public int parm_id;
        public string parm_grp_name;
        public string parm_sub_grp_name;
        public string parm_name;
        public string parm_value;
    }

    /// <summary>The data access input of a LOAD_PATTERNS command: id counters and master tables.</summary>
    public class DACDataInputM
    {
        public int maxLid;
        public int maxPid;
        public int userMaxLid;
        public int userMaxPid;
        public List<MasterFilteredPatternM> masterFilteredPatternTableM;
        public Dictionary<string, Dictionary<string, string>> masterLCFMapM;
    }

    /// <summary>A load case as the GUI shows it (engine output) or the user enters it (engine input).</summary>
    public class GUILoadCaseM
    {
        public int load_case_id;
        public int pattern_id;
        public string pattern_name;
        public string loadcase_name;
        public string condition;
        public string edw_name;
        public double draught;
        public double gm;
        public double kr;
        public string swbm_adj;
        public string swbm_sign;
        public float swbm_cbmlc;
        public float swsf_csflc;
        public string swsf_adj;
        public string max_cflc;
        public string swsf_location;
        public string swsf_option;
        public int swbm_editable;
        public int is_user_defined;
        public int is_sys_defined;

        private GUILoadCase m_guiLoadCase = new GUILoadCase();

        public int ConvertToDataModel()
        {
            GUILoadCase d = m_guiLoadCase;
            d.load_case_id = load_case_id;
            d.pattern_id = pattern_id;
            d.pattern_name = pattern_name;
            d.condition = condition;
            d.edw_name = edw_name;
            d.draught = (float)Math.Round(draught, 3);
            d.gm = (float)Math.Round(gm, 3);
            d.kr = (float)Math.Round(kr, 3);
            d.swbm_adj = swbm_adj;
            d.swbm_sign = swbm_sign;
            d.swbm_cbmlc = swbm_cbmlc;
            d.swsf_csflc = swsf_csflc;
            d.swsf_adj = swsf_adj;
            d.max_cflc = max_cflc;
            d.swsf_location = swsf_location;
            d.swsf_option = swsf_option;
            d.swbm_editable = swbm_editable;
            d.is_user_defined = is_user_defined;
            d.is_sys_defined = is_sys_defined;
            return 0;
        }

        public GUILoadCase GetDataModel() { return m_guiLoadCase; }
    }
}

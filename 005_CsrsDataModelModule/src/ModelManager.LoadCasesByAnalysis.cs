//UTF-8
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using Csrs.DataModelEntities.Model;
using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Base;
using Csrs.Common.Constants;
using Csrs.Stage2.Common;
using Csrs.DataModelEntities;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {

        #region Load Cases

        /// <summary>
        /// Builds a new collection holding one new LoadCase per entry in Globalloadcases, in the
        /// same order. The Analysis argument plays no part, so nothing is filtered out, and an
        /// empty input gives an empty collection.
        /// </summary>
        public static ObservableCollectionExtention<LoadCase> GetLoadCasesbyAnalysisType(string Analysis, ObservableCollectionExtention<LoadCase> Globalloadcases)
        {
            ObservableCollectionExtention<LoadCase> loadcase = new ObservableCollectionExtention<LoadCase>();
            foreach (LoadCase lcd in Globalloadcases)
            {
                var lc = new LoadCase();
                if (lc != null)
                {
                    lc.name = lcd.name;
                    lc.ActualCondition = lcd.ActualCondition;
                    // LoadCondition and LoadCaseID are set through their Value members on the new
                    // object rather than replaced, so a fresh LoadCase must already hold those
                    // objects or these lines throw.
                    lc.LoadCondition.Value = lcd.LoadCondition.Value;
                    lc.AbsCondition = lcd.AbsCondition;
                    lc.LoadCaseID.Value = lcd.LoadCaseID.Value;
                    lc.LoadCaseType = lcd.LoadCaseType;
                    lc.LSType = lcd.LSType;
                    lc.condition = lcd.condition;
                    lc.lcfValueMap = lcd.lcfValueMap;
                    lc.ldcsTankDataMap = lcd.ldcsTankDataMap;
                    loadcase.Add(lc);
                }
            }
            return loadcase;
        }

        /// <summary>
        /// Returns a new list of field-by-field copies of the pressure load cases that pass the
        /// filter below. The input list itself is not changed.
        /// </summary>
        public static List<LoadCaseData> GetPressureLoadCasesbyAnalysisType(string Analysis, List<LoadCaseData> GlobalLstPressureLoadCase)
        {

            List<LoadCaseData> lst = new List<LoadCaseData>();

            foreach (LoadCaseData lcd in GlobalLstPressureLoadCase)
            {
                // An entry is dropped only when both AnalysisType is 1 and LoadCaseID is 1000 or
                // more. For example, type 1 with ID 1005 is skipped, type 1 with ID 12 is kept,
                // and type 2 with ID 1005 is kept.
                if ((lcd.AnalysisType != 1) || (lcd.LoadCaseID < 1000))
                {
                    // Only the fields assigned below are carried over, so any other LoadCaseData
                    // field keeps its default.
                    var lc = new LoadCaseData();

                    lc.LSType = lcd.LSType;
                    lc.AnalysisType = lcd.AnalysisType;
                    lc.LoadCondition = lcd.LoadCondition;
                    lc.CondType = lcd.CondType;
                    lc.PatternName = lcd.PatternName;
                    lc.LCName = lcd.LCName;
                    lc.Remark = lcd.Remark;

                    lc.otCondition = lcd.otCondition;
                    lc.condition = lcd.condition;

                    lc.AbsCondition = lcd.AbsCondition;
                    lc.IGLVariable = lcd.IGLVariable;
                    lc.BMDataItem = lcd.BMDataItem;
                    lc.LSperC = lcd.LSperC;
                    lc.ULSperC = lcd.ULSperC;
                    lc.FLSperC = lcd.FLSperC;
                    lc.ActualCondition = lcd.ActualCondition;
                    lc.LoadCaseID = lcd.LoadCaseID;
                    lc.lcfValueMap = lcd.lcfValueMap;
                    lc.ldcsTankDataMap = lcd.ldcsTankDataMap;
                    lst.Add(lc);
                }
            }
            return lst;
        }

        #endregion Load Cases
    }
}

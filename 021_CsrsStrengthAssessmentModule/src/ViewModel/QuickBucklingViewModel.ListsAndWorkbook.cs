using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Stage2.Common;
using TORNENO.RuleEngineWrapper.DAC;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// Members of the quick buckling screen that its pieces read and no piece declares, written
    /// from their callers: the attribute and option lists FillDropDownLists builds and the bound
    /// lists they fill, the project's TB log folder, and the Patran messages (the panels written
    /// for the quick buckling, the panel selected).
    /// </summary>
    public partial class QuickBucklingViewModel
    {
        // The attribute rows by panel kind and the option lists FillDropDownLists builds.
        private ObservableCollection<Attribute> commonAttributes, currentMessageTypeOptionsFormVersion, panelStiffenerSectionFormVersion8,
            currentInformationFormVersion8, envelopingPlatePanelFormVersion8, stiffenerSectionFormVersion8, midPlateFormVersion8;
        private List<KeyValuePair<string, string>> stifferProfileNSideItemsSource, corrosionAdditionItemsSource, imkItemsSource, endBoundaryItemsSource,
            webEndBoundaryItemsSource, endSnipesItemsSource, materialTypeOptionsItemsSource, reductionFactorOptionsItemsSource, assessmentMethodOptionsItemsSource;
        /// <summary>The project's stiffener profiles (name and name).</summary>
        private List<KeyValuePair<string, string>> stiffenerProfileItemsSource = new List<KeyValuePair<string, string>>();

        /// <summary>The TB log folder of the project: the EPP workbooks of the quick buckling and their log copies.</summary>
        private static string TBLogFolder
        {
            get { return Path.Combine(ModelManager.GetProjectModel().ProjectFolder.Value, "TB_LogFiles"); }
        }

        /// <summary>The lists the view binds take the lists just built.</summary>
        private void RefreshAttributeValues()
        {
            GetProjectStiffeners();
            AttributesListCommon = commonAttributes;
            AttributesListforPanelType = currentMessageTypeOptionsFormVersion;
            AttributesListEPP = panelStiffenerSectionFormVersion8;
            AttributesListCBHD = envelopingPlatePanelFormVersion8;
            AttributesListVSHL = stiffenerSectionFormVersion8;
            AttributesListSideFrame = midPlateFormVersion8;
            StiffenerAttributes = commonAttributes;
            AssessmentMethods = assessmentMethodOptionsItemsSource;
            AssessmentMethodsForEPP = stifferProfileNSideItemsSource;
            SPBAssessmentMethods = new List<KeyValuePair<string, string>>(stifferProfileNSideItemsSource);
            MaterialTypes = materialTypeOptionsItemsSource;
            CurvedPBList = reductionFactorOptionsItemsSource;
            StfItemsList = corrosionAdditionItemsSource;
            Fend = endBoundaryItemsSource;
            WebFlange = imkItemsSource;
            EndBoundaries = webEndBoundaryItemsSource;
            EndSniped = endSnipesItemsSource;
            Stiffeners = stiffenerProfileItemsSource;
            if (SinglePanelBucklingModel == null)
                SinglePanelBucklingModel = new QuickBucklingModel();
        }

        private void m_socketServices_ErrorDetected(object sender, MessageEventArgs e)
        {
            UiThread.Run(() => m_dialogService.ShowMessageBox("Quick Buckling", e.Message.Trim(), MessageBoxButton.OK, MessageBoxImage.Error));
        }

        /// <summary>
        /// Patran wrote the panels asked for (block 16, a group of each panel): their attributes
        /// go to the EPP workbook the screen edits. Patran's selection of a panel shows its
        /// details (csrs_panels|PanelsSelected|display|state|direction|type|ids|values).
        /// </summary>
        private void m_socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            if (e.Message.StartsWith("csrs_panels|PanelIDs_written|"))
                UiThread.Run(WritePanelsToWorkbook);
            else if (e.Message.StartsWith("csrs_panels|PanelsSelected|"))
                UiThread.Run(() => ShowSelectedPanel(e.Message));
        }

        private void WritePanelsToWorkbook()
        {
            var groups = new List<string>();
            var stiffeners = new List<List<int>>();
            m_Panels = new List<List<int>>();
            var dal = new DataAccess();
            dal.ReadGroup("16", groups, m_Panels, stiffeners);
            dal.CloseGroup();
            m_SelPanelIds = m_Panels.Where(p => p.Count > 0).Select(p => p[0]).Distinct().ToList();
            if (m_SelPanelIds.Count == 0)
                return;
            PanelIds = string.Join(",", m_SelPanelIds);
            ExcelDump();
            BindExcelData();
        }

        private void ShowSelectedPanel(string message)
        {
            string[] fields = message.Split('|');
            if (fields.Length < 8)
                return;
            string[] ids = fields[6].Split(',');
            string[] values = fields[7].Split(',');
            m_IdsToValuesPair = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < ids.Length && i < values.Length; i++)
                if (!string.IsNullOrEmpty(ids[i]) && !string.IsNullOrEmpty(values[i]))
                    m_IdsToValuesPair.Add(new KeyValuePair<string, string>(ids[i], values[i]));
            if (int.TryParse(fields[5], out int _))
                SelectPanelType(new KeyValuePair<string, string>("1", fields[5]));
            ExecuteShowDetail();
        }
    }
}

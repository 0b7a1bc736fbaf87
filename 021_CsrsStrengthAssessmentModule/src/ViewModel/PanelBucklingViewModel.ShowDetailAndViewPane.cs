using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.DataModelEntities;
using Csrs.StrengthAssessmentModule.ViewModel;
using Infragistics.Documents.Excel;
using Microsoft.Practices.Unity;
using Csrs.StrengthAssessmentModule.Views;
using TORNENO.RuleEngine;
using TORNENO.RuleEngineWrapper.DAC;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelBucklingViewModel : BaseViewModel
    {
        #region Public Methods     
        public void ExecuteShowDetail()
        {
            if (m_IdsToValuesPair != null && m_IdsToValuesPair.Count > 0)
            {
                // Drops an entry with an empty key. If there is none, FirstOrDefault returns a
                // default pair, and removing a pair that is not in the collection does nothing.
                m_IdsToValuesPair.Remove(m_IdsToValuesPair.FirstOrDefault(x => x.Key == ""));

                KeyValuePair<string, string> remove_22_and_23_later = new KeyValuePair<string, string>("", "");

                DetailViewData = new ObservableCollection<Attribute>();
                Attribute attr = new Attribute(string.Empty);
                ObservableCollection<Attribute> attrs = DetailViewData;
                Attribute panelId = new Attribute("Panel ID");
                panelId.Value =  PanelIds;
                attrs.Add(panelId);

                ObservableCollection<Attribute> attrs2 = DetailViewData;
                Attribute elements = new Attribute("Elements List");
                elements.Value =  ElementIds;
                attrs2.Add(elements);

                // Key "22" is taken out before the loop so it gets no row of its own, and it is
                // put back after the loop so later users of m_IdsToValuesPair still find it.
                if (m_IdsToValuesPair.Any(x => x.Key == "22"))
                {
                    remove_22_and_23_later = new KeyValuePair<string, string>(m_IdsToValuesPair.FirstOrDefault(x => x.Key == "22").Key, m_IdsToValuesPair.FirstOrDefault(x => x.Key == "22").Value);
                    m_IdsToValuesPair.Remove(m_IdsToValuesPair.FirstOrDefault(x => x.Key == "22"));
                }

                // Key "23" holds ltor, which is shown only from stage 8 upward. Below stage 8 it
                // is removed for good and is not restored.
                if (m_IdsToValuesPair.Any(x => x.Key == "23") && ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2021)
                {
                    m_IdsToValuesPair.Remove(m_IdsToValuesPair.Where(x => x.Key == "23").First());
                }

                string strValue;
                foreach (KeyValuePair<string, string> pair in m_IdsToValuesPair)
                {
                    attr = null;
                    if (pair.Key == "1")
                    {
                        attr = new Attribute("Panel Type");
                        strValue = SelectedPanelType.Name;
                    }
                    else
                    {

                        int iTemp = int.TryParse(pair.Key, out iTemp) ? iTemp : -1;

                        // A key that does not parse as an integer stops the method right here.
                        // DetailViewData is then left unsorted and the two display columns are not
                        // rebuilt.
                        if (iTemp == -1)
                        {
                            return;
                        }
                        // Keys of 2000 and above belong to the second stiffener set. Subtracting
                        // 1000 gives the matching property ID, so key 2005 is looked up as
                        // property 1005.
                        if (iTemp >= 2000)
                        {
                            iTemp = iTemp - 1000;
                            // Throws if no panel attribute has this property ID, because
                            // FirstOrDefault then returns null.
                            attr = new Attribute(SelectedPanelAttribute.FirstOrDefault(x => x.PropertyID == iTemp.ToString()).Name);

                            if (attr.Name.Equals("Corrosion Addition"))
                            {
                                attr.Name = "Corrosion Addition (mm)";//changes the corrosion addition name to the units beside it
                            }


                            attr.Name = "Stf2 " + attr.Name;

                            strValue = pair.Value;
                            List<KeyValuePair<string, string>> detailInSuppCollection = m_IdToItemsSourceList.FirstOrDefault(x => x.Key == iTemp.ToString()).Value;
                            if (detailInSuppCollection != null && detailInSuppCollection.Count > 0)
                            {
                                strValue = detailInSuppCollection.FirstOrDefault(j => j.Key == pair.Value).Value;
                            }
                        }
                        else
                        {
                            strValue = pair.Value;

                            //adds the ltor attribute
                            if (ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2021)
                            {

                                if (!SelectedPanelProperties.Any(x => x.PropertyID == "23"))
                                {
                                    SelectedPanelProperties.Add(new Attribute("ltor")
                                    {
                                        PropertyID = "23",
                                        Abbreviation = "LTOR",
                                        Note1 = "<S>l</S><U>tor</U><S></S>"
                                    }
                                    );
                                }
                            }

                            //removes the ltor attribute
                            if (ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2021)
                            {
                                if (SelectedPanelProperties.Any(x => x.PropertyID == "23"))
                                {
                                    SelectedPanelProperties.Remove(SelectedPanelProperties.Where(x => x.PropertyID == "23").First());
                                }
                            }


                            // The attribute is searched for in properties, optional openings,
                            // double bottom tank, SWL locations and double bottom floor, in that
                            // order. The first match wins. Anything not found in these is treated
                            // as a first stiffener set attribute.
                            attr = SelectedPanelProperties.FirstOrDefault(j => j.PropertyID == pair.Key);
                            if (attr == null)
                            {
                                attr = SelectedOptionalOpenings.FirstOrDefault(j => j.PropertyID == pair.Key);
                            }
                            if (attr == null)
                            {
                                attr = SelectedDoubleBottomTank.FirstOrDefault(j => j.PropertyID == pair.Key);
                            }
                            if (attr == null)
                            {
                                attr = SelectedSWLLocationsAndTypes.FirstOrDefault(j => j.PropertyID == pair.Key);
                            }
                            if (attr == null)
                            {
                                attr = SelectedDoubleBottomFloor.FirstOrDefault(j => j.PropertyID == pair.Key);
                            }
                            if (attr == null)
                            {
                                attr = new Attribute(SelectedPanelAttribute.FirstOrDefault(j => j.PropertyID == pair.Key).Name);
                                if (attr.Name.Equals("Corrosion Addition"))
                                {

                                    attr.Name = "Corrosion Addition (mm)";//changes the corrosion addition name to the units beside it

                                }

                                attr.Name = "Stf1 " + attr.Name;
                            }
                        }
                        //check if ui needs to update a combobox
                        if (m_ControlTypeToIdDictionary.ContainsKey(pair.Key))
                        {
                            List<KeyValuePair<string, string>> detailInSuppCollection = m_IdToItemsSourceList.FirstOrDefault(x => x.Key == pair.Key).Value;
                            if (detailInSuppCollection != null && detailInSuppCollection.Count > 0)
                            {
                                strValue = detailInSuppCollection.FirstOrDefault(j => j.Key == pair.Value).Value;
                            }


                        }
                    }

                    if (attr != null)
                    {
                        // A radius of 99999 or more, or of zero or less, is shown as "∞". Only the
                        // first space-separated token is parsed, so "120000 mm" displays as ∞.
                        if (attr.Name.Equals("Radius (mm)") && decimal.TryParse(strValue.Split(' ')[0], out decimal decTemp))
                        {
                            if (decTemp >= 99999 || decTemp <= decimal.Zero)
                            {
                                strValue = "∞";
                            }
                        }
                        if (!string.IsNullOrEmpty(strValue) && strValue.Equals("Fix"))
                        {
                            // Adds a trailing space so that "Fix" is shown as "Fix ".
                            strValue = "Fix ";
                        }
                        ObservableCollection<Attribute> detailData = DetailViewData;
                        Attribute attribute = new Attribute(attr.Name);
                        attribute.Value =  strValue;
                        detailData.Add(attribute);
                    }

                }
                // Restores the "22" entry removed before the loop. If "22" was absent, both the
                // key and the value stay empty and nothing is added.
                if (remove_22_and_23_later.Key != string.Empty && remove_22_and_23_later.Value != string.Empty)
                {
                    m_IdsToValuesPair.Add(new KeyValuePair<string, string>(remove_22_and_23_later.Key, remove_22_and_23_later.Value));
                }
                if (!string.IsNullOrEmpty(Stf1List))
                {
                    ObservableCollection<Attribute> addStfDetailProp = DetailViewData;
                    Attribute stfMaterialDetailProp = new Attribute("Stf 1 Elements");
                    stfMaterialDetailProp.Value =  Stf1List;
                    addStfDetailProp.Add(stfMaterialDetailProp);


                }

                if (!string.IsNullOrEmpty(Stf2List))
                {
                    ObservableCollection<Attribute> addStfDetailProp = DetailViewData;
                    Attribute stfMaterialDetailProp = new Attribute("Stf 2 Elements");
                    stfMaterialDetailProp.Value =  Stf2List;
                    addStfDetailProp.Add(stfMaterialDetailProp);
                }


                DetailViewData = SortShowDetailAttributes(DetailViewData);

            }
            else
            {
                DetailViewData = new ObservableCollection<Attribute>();
                ObservableCollection<Attribute> attrs = DetailViewData;
                Attribute panelId = new Attribute("Panel ID");
                panelId.Value =  PanelIds;
                attrs.Add(panelId);

            }

            LeftColumnInterface = new ObservableCollection<Attribute>();
            RightColumnInterface = new ObservableCollection<Attribute>();

            //sets the column Interface that will be displayed in the ui
            LeftColumnInterface.AddRange(DetailViewData.Take(16).ToObservableCollection());
            RightColumnInterface.AddRange(DetailViewData.Skip(16).ToObservableCollection());
            
        }
        #endregion

        #region Helper Functions

        /// <summary>
        /// Function to add the Items of the observable collection in the order
        /// </summary>
        /// <param name="attributes">The unordered collection of show details</param>
        /// <returns>An ordered observable collection</returns>
        internal static ObservableCollection<Attribute> SortShowDetailAttributes(ObservableCollection<Attribute> attributes)
        {
            ObservableCollection<Attribute> ordered = new ObservableCollection<Attribute>();
            SetAttributeIfExists(attributes, ordered, "Panel ID");
            SetAttributeIfExists(attributes, ordered, "Panel Type");
            // Builds the display order as: panel ID, panel type, other parameters, element lists,
            // then stiffener 1 rows and stiffener 2 rows. The "stf" prefix test is
            // case-insensitive, so "Stf 1 Elements" is kept out of the first loop.
            foreach (var attribute in attributes)
            {
                if (attribute.Name != "Panel ID" &&
                    attribute.Name != "Panel Type" &&
                    !attribute.Name.StartsWith("stf", StringComparison.InvariantCultureIgnoreCase))
                {
                    ordered.Add(attribute);//for boundary conditions and other parameters
                }
            }
            SetAttributeIfExists(attributes, ordered, "Stf 1 Elements");
            SetAttributeIfExists(attributes, ordered, "Stf 2 Elements");
            foreach (var attribute in attributes)
            {
                // The "Stf 1 Elements" row does not match "stf1" because of the space, so the
                // element-list rows are not added twice.
                if (attribute.Name.StartsWith("stf1", StringComparison.InvariantCultureIgnoreCase))
                {
                    ordered.Add(attribute);//for stifteners I
                }
            }
            foreach (var attribute in attributes)
            {
                if (attribute.Name.StartsWith("stf2", StringComparison.InvariantCultureIgnoreCase))
                {
                    ordered.Add(attribute);//for stiffeners II
                }
            }

            return ordered;
        }

        /// <summary>
        /// Searches for the attributes in the attributes collection and adds it to the temp collcetion.
        /// </summary>
        /// <param name="attributes">The container that asks attribute items which is to be bound in the interface</param>
        /// <param name="TempCollection">The collection the found attribute is added to</param>
        /// <param name="name">Name of the attribute to be searched in the attributes collection</param>
        private static void SetAttributeIfExists(ObservableCollection<Attribute> attributes, ObservableCollection<Attribute> TempCollection, string name)
        {
            Attribute attribute = null;
            // Adds only the first attribute with this exact name. Matching is case-sensitive.
            if ((attribute = attributes.FirstOrDefault(x => x.Name == name)) != null)
            {
                TempCollection.Add(attribute);
            }
        }

        /// <summary>
        /// Exports the results of the panels for the selected load case,
        /// or for all load cases when the worst case is selected, to Excel.
        /// </summary>
        private void ExcelExportPostPatran()
        {
            List<int> anyelementarg = new List<int>();
            // Called only for its side effect of refreshing the ltor entry in
            // SelectedPanelProperties before the export. It also rebuilds the detail columns.
            ExecuteShowDetail();//we are doing this just to ensure that the LtOr details are loaded
            // Collects the first ID of each panel, with duplicates removed. Every inner list in
            // m_Panels must have at least one element.
            m_Panels.ForEach(a => anyelementarg.Add(a[0]));
            anyelementarg = anyelementarg.Distinct().ToList();

            List<int> enumerationList = new List<int>();
            bool bSkiponce = false;


            //if worst case has been shown when the user presses the excel button we want to use the worst case results date
            if (SelectedLoadCaseId.LoadCaseIdString == m_strWorstLC)
            {
                // all load cases except the last one
                for (int i = 0; i < LoadCaseIds.Count - 1; i++)
                {
                    bSkiponce = true;
                    enumerationList.Add((LoadCaseIds.ToArray()[i]).LoadCaseId);
                }
            }
            else
            {
                enumerationList.Add(SelectedLoadCaseId.LoadCaseId);
            }

            CSRSExcelExport csrsExcelExport = new CSRSExcelExport(WorkbookFormat.Excel2007MacroEnabled, FEDataModel.Instance.ModelId, bSkiponce, enumerationList, anyelementarg);
            UpdatePatranView();
        }

        /// <summary>
        /// Evaluates the buckling of the panels and starts Patran
        /// when the evaluation succeeded.
        /// </summary>
        private void BucklingEvaluationPostPatran()
        {
            ExecuteShowDetail();//just to ensure that the LtOr details are loaded

            IProgressbar progressbar = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            progressbar.SetProgressMessage("Evaluating Panels...");
            // Runs the rule engine behind an indeterminate progress bar. Patran is started only
            // when the return code is 0, but the comparison table is exported whatever the result.
            int rc = progressbar.SetIndeterminateProgress<int>(BucklingEvaluationRuleEngineInvocation, null, null);

            CartesianComparisonTableExport();

            if (rc == 0) CallPatranPlotOnRange();
        }

        private void InitializeViewPane()
        {
            if (PrimeDataItem != null && PrimeDataItem.LatestResults != null && PrimeDataItem.LatestResults.Count > 0)
            {
                // Selects the load case of the first result row.
                // SingleOrDefault throws if more than one load case has that number.
                SelectedLoadCaseId = LoadCaseIds.SingleOrDefault(a => PrimeDataItem.LatestResults.First().LCID == a.LoadCaseId);


            }

            // Throws when ComponentCollection is empty.
            SelectedComponent = ComponentSource.First();
        }

        /// <summary>
        /// Resets the state of the view pane.
        /// </summary>
        private void UnInitializeViewPane()
        {
            SelectedLoadCaseId = null;
            SelectedComponent = null;
        }
        /// <summary>
        /// When a UI commad button is pressed, sets the patran progress bar
        /// for visual indicator that the patran process is busy
        /// </summary>
        /// <param name="message">The message to display next to the 
        ///                       busy icon for when it is displayed</param>
        private static void SetPatranBusy(string message)
        {
            IProgressbar patranStatusIndicator = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            patranStatusIndicator.SetProgressForPatran(message);
        }
        /// <summary>
        /// When a primary patran window has been closed, sets the 
        /// patran progress bar to free to indicate the process has 
        /// terminated.
        /// </summary>
        private void SetPatranFree()
        {
            IProgressbar patranStatusIndicator = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            patranStatusIndicator.CloseProgressForPatran();
        }
        /// <summary>
        /// Reads the panel group with its panels and stiffeners.
        /// </summary>
        private void ReadPanels()
        {
            DataAccess csrsDal = new DataAccess();
            m_Panels = new List<List<int>>();
            m_Stiffeners = new List<List<int>>();

            // Reads group 16 into m_Groups, m_Panels and m_Stiffeners. m_Panels and m_Stiffeners
            // are replaced with new lists first, so earlier contents are discarded.
            csrsDal.ReadGroup(16.ToString(), m_Groups, m_Panels, m_Stiffeners);

            csrsDal.CloseGroup();
        }


        #endregion
    }
}

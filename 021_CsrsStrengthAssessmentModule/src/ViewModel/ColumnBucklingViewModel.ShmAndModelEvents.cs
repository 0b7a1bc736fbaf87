/*
 * Sends a column's element list to the buckling script and tells the external process over the
 * socket, sets the matching group tree node's status from stored evaluation results, builds
 * localized enum lookups, and clears validation errors on sections no column uses.
 * WriteElementsToSHM and UpdateGroupNodeStatus both find their node under the "Beam Column Group"
 * FE member, matching its Name to the column's LinkedToLDR.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.DataModelModule;
using Csrs.Interfaces;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.RuleEngineWrapper.DAC;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class ColumnBucklingViewModel : BaseViewModel
    {
        private void WriteElementsToSHM(ColumnDefinition column)
        {
            // Created only on first use and then reused by later calls.
            m_Dac = m_Dac ?? new DataAccess();

            // If the write fails, the dialog is shown and the method returns, so no modify command
            // is sent for that column.
            if (!m_Dac.WriteElist(((int)AnalysisScriptType.Buckle).ToString(), column.PanelOne.ToList()))
            {
                //shown error message
                m_dialogService.ShowDialog("Column Buckling", StrResources.GetString("GCB0016"), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // First throws if there is no "Beam Column Group" member or no node named after
            // LinkedToLDR.
            ColumnBucklingNodeModel node = WorkbenchHelper.GetFEMemberModels().First(p => p.TypeDescription == "Beam Column Group").Nodes.First(p => p.Name == column.LinkedToLDR) as ColumnBucklingNodeModel;
            // Builds a pipe-delimited command: "csrs_group.modify|<node Id>|SHM|<Buckle script
            // number>".
            StringBuilder sb = new StringBuilder("csrs_group.modify");
            sb.AppendFormat("|{0}", node.Id);
            sb.AppendFormat("|{0}", "SHM");
            sb.AppendFormat("|{0}", (int)AnalysisScriptType.Buckle);

            m_SocketServices.Emit(sb.ToString());
        }

        private void UpdateGroupNodeStatus(ColumnDefinition column)
        {
            ColumnBucklingNodeModel node = WorkbenchHelper.GetFEMemberModels().First(p => p.TypeDescription == "Beam Column Group").Nodes.First(p => p.Name == column.LinkedToLDR) as ColumnBucklingNodeModel;
            // Status table: stored results plus HasShmComputed gives Computed, and stored results
            // without it give OutOfSync. With no results, having PanelOne elements gives
            // EditPending; otherwise the status is Undetermined.
            if (DataAccess.GetColumnEvaluationResult(column.LinkedToLDR).Any()) //has shm computed
            {
                node.SetStatus(ColumnBucklingNodeModel.HasShmComputed(column.LinkedToLDR) ? GroupTreeNodeStatus.Computed : GroupTreeNodeStatus.OutOfSync);
            }
            else
            {
                node.SetStatus(column.PanelOne.Any() ? GroupTreeNodeStatus.EditPending : GroupTreeNodeStatus.Undetermined);
            }
        }

        /// <summary>
        /// Maps each enum member to the Value of the first LocalizeAttribute on its field, for use
        /// as display text.
        /// </summary>
        private IDictionary<T, string> GetEnumValues<T>()
        {
            Dictionary<T, string> list = new Dictionary<T, string>();

            foreach (var item in Enum.GetValues(typeof(T)))
            {
                string desc = string.Empty;
                var elementFields = item.GetType().GetField(item.ToString());
                var localize = (LocalizeAttribute[])elementFields.GetCustomAttributes(typeof(LocalizeAttribute), false);

                desc = localize.FirstOrDefault().Value;
                list.Add((T)item, desc);
            }
            return list;
        }

        private void RemoveErrorsForUnusedSection()
        {
            // ToList takes a snapshot before the loop. A null column or null SectionDefinition
            // counts as not using the section.
            foreach (var section in this.ColumnSectionData.Where(section => !this.ColumnData.Any(c => c?.SectionDefinition?.Equals(section) == true)).ToList())
            {
                section.ClearErrors();
                section.SectionCount.ClearErrors();
            }
        }

        public override void OnModelActivated(int modelID)
        {
            // Reloads the computed columns each time a model becomes active.
            LoadComputedColumns();
        }

        protected override void UnSubscribeEvents()
        {
            // Detaches the socket and aggregator handlers so they stop reaching this view model.
            m_SocketServices.MessageReceived -= m_SocketServices_MessageReceived;
            m_SocketServices.ErrorDetected -= m_SocketServices_ErrorDetected;
            m_eventAggregator.GetEvent<ModelActivatedEvent>().Unsubscribe(OnModelActivated);
        }

        private void m_SocketServices_ErrorDetected(object sender, MessageEventArgs e)
        {
            //no implementation
        }

        private Csrs.DataModelEntities.Model.LoadCase GetLoadCaseBasedonID(int iLoadCaseID)
        {
            // Each Id goes through Convert.ToInt32 before comparison. Returns null if no load case
            // matches.
            return Csrs.DataModelEntities.Model.Analysis.GetLoadCases().FirstOrDefault(p => Convert.ToInt32(p.Id) == iLoadCaseID);
        }
    }
}

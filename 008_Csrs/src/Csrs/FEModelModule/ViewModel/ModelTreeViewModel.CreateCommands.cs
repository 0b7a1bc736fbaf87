/*
 * Handlers for the group tree's create, delete, evaluate, import and post commands, plus the
 * section and compartment queries other views use. Each edit changes the local node collections
 * and sends a pipe-separated command string through m_SocketComm; section creation also publishes
 * CreateSectionEvent. The CanExecute handlers gate creation and import on CurrentModel being
 * loaded, while evaluation asks each node's BusinessObjectMediator. Posting gathers the selected
 * nodes, sends them, switches to the FEM view when needed and passes their business object ids on
 * to tank selection.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.RuleEngineWrapper.DAC;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Text;
using System.Windows;
using Unity.Resolution;

namespace Csrs.FEModelModule.ViewModel
{
	public partial class ModelTreeViewModel : BaseViewModel, IGroupTreeService, IGroupTreeSync
	{
		private void CreateDefaultSectionsCommand_Execute(FolderModel folder)
		{
			var commandStr = new StringBuilder("csrs_group.creategroups_sections");
			List<string> structureSectionsForProject = GetStructuresectionsForProject();
			// Separator after the verb, so two sections with ids A and B give
			// "csrs_group.creategroups_sections|A|B|".
			commandStr.Append("|");
			bool anySectionAdded = false;
			foreach (string item in structureSectionsForProject)
			{
				anySectionAdded = true;
				// Lazily creates the child list so a folder with no children yet can still receive
				// the new groups.
				folder.Children = ((folder.Children == null) ? new ObservableCollection<GroupNodeModel>() : folder.Children);
				GroupModel groupModel = new GroupModel();
				groupModel.NodeStatus = GroupTreeNodeStatus.EmptyGroup;
				groupModel.DisplayText = item;
				folder.Children.Add(groupModel);
				commandStr.AppendFormat("{0}|", groupModel.ItemIDName);
			}
			// With an empty section list nothing is sent and no event is published, so the bare
			// prefix never reaches the socket.
			if (anySectionAdded)
			{
				m_SocketComm.SendCommand(commandStr.ToString());
				m_eventAggregator.GetEvent<CreateSectionEvent>().Publish(1);
			}
		}

		private bool CreateCommand_CanExecute(ScreeningFolderModel folder)
		{
			// Creation is enabled only once a model exists and its state is Loaded.
			if (CurrentModel == null || CurrentModel.ModelState.Value != FEDataModelState.Loaded)
			{
				return false;
			}
			return true;
		}

		private void CreateCommand_Execute(ScreeningFolderModel folder)
		{
			// Dispatches on the folder's display text; folders with any other name do nothing.
			if (folder.DisplayText == "Fine Mesh Screening")
			{
				folder.BusinessObjectMediator.ExecuteOperation(GroupTreeCommand.CreateNode);
			}
			else if (folder.DisplayText == "Fatigue Screening")
			{
				// Resolves the named fatigue service with this folder injected as its groupNode
				// constructor argument, then asks it to add a new entry.
				m_UnityContainer.Resolve<IGTFatigueScrnServices>("GroupTreeFatigueScrnServices", new ResolverOverride[1]
				{
					new ParameterOverride("groupNode", folder)
				}).TriggerAddNew();
			}
		}

		private void DeleteFineMeshStructure(IEnumerable<ScreeningNodeModel> lstGroupsToDelete)
		{
			// Each node is deleted separately; a failure is reported with code GGT0002 and the
			// loop moves on to the next node.
			foreach (ScreeningNodeModel item in lstGroupsToDelete)
			{
				try
				{
					item.BusinessObjectMediator.ExecuteOperation(GroupTreeCommand.DeleteNode);
				}
				catch (Exception err)
				{
					ExceptionHandler.ProcessExceptions(new CsrsException(err, "Unable to process Delete Group " + item.DisplayText, "GGT0002"));
				}
			}
		}

		private void DeleteFatigueScrnStructure(IEnumerable<FatigueFMSubStructure> groups)
		{
			foreach (FatigueFMSubStructure group in groups)
			{
				try
				{
					FatigueFMSubStructure item = group;
					ScreeningFolderModel screeningFolderModel = item.Parent as ScreeningFolderModel;
					string[] files = item.GetFiles();
					if (files != null)
					{
						foreach (string file in files)
						{
							// The map name joins the file name, the current model id and a fixed
							// suffix, so the same file under another model maps to a different
							// name.
							string key = file + CurrentModel.ModelId.Value.ToString() + "FatigueScreeningModel";
							if (MemoryMappedFile.OpenExisting(key) != null)
							{
								MemoryMappedFile.OpenExisting(key).Dispose();
							}
						}
					}
					// The delete command is sent only when the item was actually removed from its
					// parent's list; otherwise the failure is reported and nothing goes to the
					// socket.
					if (screeningFolderModel.GroupTreeItems.Remove(item))
					{
						StringBuilder stringBuilder = new StringBuilder("csrs_group.delete");
						stringBuilder.AppendFormat("|{0}|", group.ItemIDName);
						m_SocketComm.SendCommand(stringBuilder.ToString());
						continue;
					}
					ExceptionHandler.ProcessExceptions(new CsrsException(string.Empty, "Unable to process Delete Group " + group.DisplayText));
				}
				catch (Exception err)
				{
					ExceptionHandler.ProcessExceptions(new CsrsException(err, "Unable to process Delete Group " + group.DisplayText, "GGT0002"));
				}
			}
			// Runs once after the whole loop, whether or not any deletion succeeded, so the
			// fatigue view rebuilds from the remaining items.
			m_UnityContainer.Resolve<IFatigueScrnGTInteractions>("FatigueFMScreeningViewModel", new ResolverOverride[0]).RefreshAfterDelete();
		}

		private bool CreateColumnCommand_CanExecute(ColumnBucklingFolderModel folder)
		{
			if (CurrentModel == null || CurrentModel.ModelState.Value != FEDataModelState.Loaded)
			{
				return false;
			}
			return true;
		}

		private void CreateColumnCommand_Execute(ColumnBucklingFolderModel folder)
		{
			folder.BusinessObjectMediator.ExecuteOperation(GroupTreeCommand.CreateNode);
		}

		private bool EvaluateColumnCommand_CanExecute(ColumnBucklingNodeModel node)
		{
			// Enabled only when this node's mediator reports that an evaluation can run.
			return node.BusinessObjectMediator.CanExecuteOperation(GroupTreeCommand.RunEvaluation);
		}

		private void EvaluateColumnCommand_Execute(ColumnBucklingNodeModel node)
		{
			node.BusinessObjectMediator.ExecuteOperation(GroupTreeCommand.RunEvaluation);
		}

		private bool EvaluateAllColumnsCommand_CanExecute(ColumnBucklingFolderModel folder)
		{
			if (folder.GroupTreeItems != null)
			{
				// True as soon as any child can be evaluated; a folder with no item list yields
				// false.
				return folder.GroupTreeItems.Any((GroupNodeModel n) => ((ColumnBucklingNodeModel)n).BusinessObjectMediator.CanExecuteOperation(GroupTreeCommand.RunEvaluation));
			}
			return false;
		}

		private void EvaluateAllColumnsCommand_Execute(ColumnBucklingFolderModel folder)
		{
			// The folder's own mediator runs the evaluation for the whole folder rather than
			// looping over the children here.
			folder.BusinessObjectMediator.ExecuteOperation(GroupTreeCommand.RunEvaluation);
		}

		private bool ImportOpeningCommand_CanExecute(ScreeningFolderModel folder)
		{
			if (CurrentModel == null || CurrentModel.ModelState.Value != FEDataModelState.Loaded)
			{
				return false;
			}
			return true;
		}

		private void ImportOpeningCommand_Execute(ScreeningFolderModel folder)
		{
			DataAccess dataAccess = new DataAccess();
			List<StrengthFMSubStructure> openingDefs = new List<StrengthFMSubStructure>();
			dataAccess.GetOpeningDefsForFM(openingDefs);
			// m_OpeningDefs is replaced only when the data access returned at least one
			// definition; an empty result keeps the previous list and shows a message instead.
			if (openingDefs.Count > 0)
			{
				m_OpeningDefs.Clear();
				Extensions.AddRange<StrengthFMSubStructure>(m_OpeningDefs, openingDefs);
				folder.IsExpanded = true;
				return;
			}
			MessageBox.Show(CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0017"), "Opening Definition not found", MessageBoxButton.OK, MessageBoxImage.Asterisk);
		}

		private List<string> GetStructuresectionsForProject()
		{
			Csrs.DataModel.Entities.ProjectModel currentProject = Root.ProjectModel;
			// Each branch keeps the names whose flag for that variant is set: DHOT with two
			// longitudinal bulkheads uses Item2, other DHOT Item3, ore carrier Item4, single-skin
			// hull Item5, everything else Item6. The first check reads ProjectShipType, the second
			// the project's GetShipType.
			if (ProjectShipType == ShipType.DHOT)
			{
				if (currentProject.GetHullType() == HullType.WithTwoLongBHDs)
				{
					return allSectionsTuples.Where((Tuple<string, bool, bool, bool, bool, bool> x) => x.Item2).Select((Tuple<string, bool, bool, bool, bool, bool> x) => x.Item1).ToList();
				}
				return allSectionsTuples.Where((Tuple<string, bool, bool, bool, bool, bool> x) => x.Item3).Select((Tuple<string, bool, bool, bool, bool, bool> x) => x.Item1).ToList();
			}
			if (currentProject.GetShipType() == ShipType.OreCarrier)
			{
				return allSectionsTuples.Where((Tuple<string, bool, bool, bool, bool, bool> x) => x.Item4).Select((Tuple<string, bool, bool, bool, bool, bool> x) => x.Item1).ToList();
			}
			if (currentProject.GetHullType() == HullType.SingleSkin)
			{
				return allSectionsTuples.Where((Tuple<string, bool, bool, bool, bool, bool> x) => x.Item5).Select((Tuple<string, bool, bool, bool, bool, bool> x) => x.Item1).ToList();
			}
			return allSectionsTuples.Where((Tuple<string, bool, bool, bool, bool, bool> x) => x.Item6).Select((Tuple<string, bool, bool, bool, bool, bool> x) => x.Item1).ToList();
		}

		public bool CreateNewSection(string sectionName)
		{
			GroupModel groupModel = new GroupModel();
			groupModel.NodeStatus = GroupTreeNodeStatus.EmptyGroup;
			groupModel.DisplayText = sectionName;
			// Looks up the "Structure Sections" folder under the first root folder; First throws
			// if either is absent.
			FolderModel folderModel = ((FolderModel)RawDataList.First()).Children.First((GroupNodeModel x) => x.DisplayText == "Structure Sections") as FolderModel;
			folderModel.Children = folderModel.Children ?? new ObservableCollection<GroupNodeModel>();
			StringBuilder stringBuilder = new StringBuilder("csrs_group.creategroups_sections");
			stringBuilder.AppendFormat("|{0}|", groupModel.ItemIDName);
			// The create command goes out before the node joins the tree, and the method reports
			// true whenever it gets this far.
			m_SocketComm.SendCommand(stringBuilder.ToString());
			folderModel.Children.Add(groupModel);
			m_eventAggregator.GetEvent<CreateSectionEvent>().Publish(1);
			return true;
		}

		public List<string> GetSelectedGroups()
		{
			return new List<string>();
		}

		public ObservableCollection<GroupNodeModel> GetSelectedCompartments()
		{
			ObservableCollection<GroupNodeModel> observableCollection = new ObservableCollection<GroupNodeModel>();
			FolderModel folderModel = ((FolderModel)RawDataList.First()).Children.First((GroupNodeModel x) => x.DisplayText == "Compartments") as FolderModel;
			// Selecting the Compartments folder itself selects every compartment under it.
			if (IsCompartmentOrGoldSelected.Any((GroupNodeModel x) => x.DisplayText == "Compartments"))
			{
				foreach (GroupNodeModel item in folderModel.Children)
				{
					observableCollection.Add(item);
				}
			}
			else
			{
				foreach (GroupNodeModel child in folderModel.Children)
				{
					GroupNodeMatcher matcher = new GroupNodeMatcher();
					matcher.item = child;
					// Otherwise a child is kept when any selected node satisfies the matcher's
					// Matches test for that child.
					if (IsCompartmentOrGoldSelected.Any(matcher.Matches))
					{
						observableCollection.Add(matcher.item);
					}
				}
			}
			return observableCollection;
		}

		public void PostSelectedGroups()
		{
			PostContext postContext = new PostContext();
			List<int> list = new List<int>();
			// The folder types given to PostContext, which IsPosted then uses to filter the
			// selected nodes.
			postContext.folders = new List<Type>
			{
				typeof(FolderModel),
				typeof(ColumnBucklingFolderModel),
				typeof(ScreeningFolderModel)
			};
			List<GroupNodeModel> postedNodes = IsCompartmentOrGoldSelected.Where(postContext.IsPosted).ToList();
			StringBuilder stringBuilder = new StringBuilder("csrs_group.post|");
			foreach (GroupNodeModel item in postedNodes)
			{
				stringBuilder.AppendFormat("{0}|", item.ItemIDName);
				list.Add(item.BusinessObjectID);
			}
			// With nothing posted an empty field is still appended, so the command keeps a
			// trailing separator after the verb.
			if (!postedNodes.Any())
			{
				stringBuilder.AppendFormat("{0}|", "");
			}
			m_SocketComm.SendCommand(stringBuilder.ToString());
			// Navigates to FEMView when the main region holds something other than an IFEMView or
			// when the grid region currently shows a compartment view.
			if (!(m_UnityContainer.Resolve<object>("MainContentRegion") is IFEMView) || m_UnityContainer.Resolve<object>("ModelGridRegion").GetType().ToString().Contains("CompartmentView"))
			{
				m_navMediator.Navigate("FEModelModule", "FEMView", null);
			}
			// Forwards the posted nodes' business object ids so the tanks view selects the same
			// items.
			CsrsFrameworkHelper.ResolveContainerObject<IGroupsTreeSync>("GroupsTanksSync").SelectTanks(list);
		}
	}
}

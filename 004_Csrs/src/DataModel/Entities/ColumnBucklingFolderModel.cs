/*
 * A group-tree folder node that starts with an empty child collection. It gets its operations
 * mediator from the Unity container under a folder-specific registration name and passes itself in
 * as groupNode.
 */
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Microsoft.Practices.Unity;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
	public class ColumnBucklingFolderModel : GroupNodeModel
	{
		public ColumnBucklingFolderModel()
		{
			GroupTreeItems = new ObservableCollection<GroupNodeModel>();
			BusinessObjectMediator = Csrs.Common.CsrsFrameworkHelper.VM_UnityContainer.Resolve<IGroupTreeOperationsMediator>(
				"ColumnBucklingFolderOperationsMediator", new ParameterOverride("groupNode", this));
		}
		/// <summary>
		/// Clone's copy path; it neither resolves a mediator nor creates GroupTreeItems itself.
		/// </summary>
		protected ColumnBucklingFolderModel(ColumnBucklingFolderModel group) : base(group)
		{

		}

		public override GroupNodeModel Clone()
		{
			return new ColumnBucklingFolderModel(this);
		}

		#region private attributes

		[JsonIgnore]
		public override IGroupTreeOperationsMediator BusinessObjectMediator { get; protected set; }
		#endregion

	}
}

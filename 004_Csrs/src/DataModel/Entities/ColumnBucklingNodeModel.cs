using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using System.Linq;

namespace Csrs.DataModel.Entities
{
	public class ColumnBucklingNodeModel : GroupModel
	{
		public ColumnBucklingNodeModel()
		{
			// Resolved by name with this node injected as groupNode.
			BusinessObjectMediator = Csrs.Common.CsrsFrameworkHelper.VM_UnityContainer.Resolve<IGroupTreeOperationsMediator>(
				"ColumnBucklingGroupOperationsMediator", new ParameterOverride("groupNode", this));
		}
		/// <summary>
		/// Copying does not resolve a handler; only the public constructor does.
		/// </summary>
		protected ColumnBucklingNodeModel(ColumnBucklingNodeModel group) : base(group)
		{

		}
		public override GroupNodeModel Clone()
		{
			return new ColumnBucklingNodeModel(this);
		}

		#region private attributes

		/// <summary>
		/// Excluded from JSON since the handler is runtime wiring.
		/// </summary>
		[JsonIgnore]
		public override IGroupTreeOperationsMediator BusinessObjectMediator { get; protected set; }
		#endregion

		// The column buckling screen's names: the column of the group (by its node), the node's
		// check mark, the Patran collector of the group, and its status.
		public static ColumnBucklingNodeModel CreateNew() => new ColumnBucklingNodeModel();
		[JsonIgnore]
		public ColumnDefinition Column => Root.GetCurrent().ColumnBucklingModel.ColumnBucklingData.SelectMany(d => d.Columns).FirstOrDefault(c => c.GroupNodeID == ID);
		public bool Checked { get; set; }
		[JsonIgnore]
		public string CollectorID => Name;
		public void SetStatus(GroupTreeNodeStatus status) => NodeStatus = status;
		/// <summary>Whether the named column holds evaluation results.</summary>
		public static bool HasShmComputed(string columnName) => Root.GetCurrent().ColumnBucklingModel.ColumnBucklingData.SelectMany(d => d.Columns).Any(c => c.Name.Value == columnName && c.Evaluation.EvalResults.Any());

	}
}

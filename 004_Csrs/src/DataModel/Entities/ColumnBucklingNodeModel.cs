using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;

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

	}
}

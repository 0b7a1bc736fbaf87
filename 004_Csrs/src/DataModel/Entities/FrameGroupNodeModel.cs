/*
 * A frame group in the group tree. A new node resolves its operations mediator from the Unity
 * container, passing itself in as groupNode, and starts with the EmptyGroup status.
 */
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
	public class FrameGroupNodeModel : GroupModel
	{
		public FrameGroupNodeModel()
		{
			BusinessObjectMediator = Csrs.Common.CsrsFrameworkHelper.VM_UnityContainer.Resolve<IGroupTreeOperationsMediator>("FrameGroupOperationsMediator"
				, new ParameterOverride("groupNode", this));
			NodeStatus = GroupTreeNodeStatus.EmptyGroup;
		}
		/// <summary>
		/// Clone's copy path; it neither sets EmptyGroup nor resolves a mediator here.
		/// </summary>
		protected FrameGroupNodeModel(FrameGroupNodeModel group) : base(group)
		{

		}
		public override GroupNodeModel Clone()
		{
			return new FrameGroupNodeModel(this);
		}


		#region private attributes

		[JsonIgnore]
		public override IGroupTreeOperationsMediator BusinessObjectMediator { get; protected set; }
		#endregion

	}
}

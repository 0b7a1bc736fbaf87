/*
 * A group-tree group with add, replace and remove flags. Each setter stores its value and then
 * raises a change notification, even when the value is unchanged.
 */
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.DataModel.Entities
{
	public class RelDispGroup : GroupModel
	{
		private bool canAdd;
		private bool canReplace;
		private bool canRemove;

		public RelDispGroup()
		{

		}

		protected RelDispGroup(RelDispGroup group) : base(group)
		{

		}

		public override GroupNodeModel Clone()
		{
			return new RelDispGroup(this);
		}
		public bool CanAdd 
		{
			get
			{
				return canAdd;
			}
			set
			{
				canAdd = value;
				// The string must match the property name, or views bound to CanAdd will not
				// refresh.
				FirePropertyChanged("CanAdd");
			}
		}
		public bool CanReplace
		{
			get
			{
				return canReplace;
			}
			set
			{
				canReplace = value;
				FirePropertyChanged("CanReplace");
			}
		}
		public bool CanRemove
		{
			get
			{
				return canRemove;
			}
			set
			{
				canRemove = value;
				FirePropertyChanged("CanRemove");
			}
		}
	}
}

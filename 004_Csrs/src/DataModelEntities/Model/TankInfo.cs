/*
 * Holds one tank's id, name, content, design text and load status.
 */
namespace Csrs.DataModelEntities.Model
{
	public class TankInfo
	{
		public int tankId;

		public string tankName;

		public string tankContent;

		public string tankDesign;

		public ModelEnum.LOADSTATUS loadStatus;
	}
}

/*
 * Holds one tank's settings within a named pattern: cargo formula, value and actual value, integer
 * ballast values, density formula and value, role flags, and enum-typed position, location,
 * analysis type, load status and ballast location.
 */
namespace Csrs.DataModelEntities.Model
{
	public class TankPattern
	{
		public string patternName;

		public int tankID;

		public string cargoFormula;

		public float cargoValue;

		public float cargoActualValue;

		/// <summary>
		/// Ballast values are integers, while the cargo values above are floats.
		/// </summary>
		public int ballastValue;

		public int ballastActualValue;

		public string cargoDensityFormula;

		public float cargoDensityValue;

		public bool isCargo;

		public bool isCargoBallast;

		public bool isBallast;

		public bool isSlop;

		public bool isForepeak;

		public ModelEnum.Position position;

		public ModelEnum.OTLocation location;

		public ModelEnum.AnalysisType analysisType;

		public ModelEnum.LOADSTATUS cargoLoadStatus;

		public ModelEnum.BCLocation ballastLoc;
	}
}

/*
 * Defines public static string values for cargo mass in holds: plain labels such as "MFull" and
 * "Ballast", and formula texts built from MH, MHD and MBLK.
 */
namespace Csrs.DataModelEntities.Model
{
	public class CargoMassHoldDD
	{
		public static string None = "0";
		public static string MFULL = "MFull";
		public static string MH = "MH";
		public static string HALF_MH = "0.5*MH";
		public static string MHD = "MHD";
		public static string BALLAST = "Ballast";
		public static string MBLK = "MBLK";
		public static string BC_FORMULA1 = "MBLK+0.1*MH";
		public static string BC_FORMULA2 = "MHD+0.1*MH";
		/// <summary>
		/// These two entries are the same formula text with a trailing p or f.
		/// </summary>
		public static string BC_FORMULA2p = "(MHD+0.1*MH)p";
		public static string BC_FORMULA2f = "(MHD+0.1*MH)f";
	}
}

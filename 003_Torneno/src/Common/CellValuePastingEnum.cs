namespace Csrs.Common
{
	/// <summary>
	/// Cell Pasting Enums 
	/// </summary>
	public enum CellValuePastingEnum : int
	{
		Continue = 0,
		/// <summary>
		/// Skips only the current cell; the rest of the paste carries on.
		/// </summary>
		CancelAndContinue = 1,
		Abort = 2,
		Stop = 3,
		// Members the fatigue assessment uses.
		IgnoreValue,
		Valid,
		// The tank detection grid's names: the value is taken, or left out.
		Accept = Continue,
		Reject = IgnoreValue,
		// The compartment grid's name: the cell is not pasted, the paste carries on.
		NO = CancelAndContinue,
		IsInvalid = CancelAndContinue
	}





}

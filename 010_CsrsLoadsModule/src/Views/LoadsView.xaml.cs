/*
 * Lists three ballast loading conditions, visible only within this assembly.
 */
namespace Csrs.LoadsModule.Views {
	internal enum BallastLoadingCondition {
		NoBallast,
		DpBallast,
		NotDpBallast
	}
}

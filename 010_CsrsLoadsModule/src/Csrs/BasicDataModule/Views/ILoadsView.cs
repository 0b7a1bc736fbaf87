/*
 * Lets callers show or hide a view's graphics region and splitter.
 */
namespace Csrs.BasicDataModule.Views {
	public interface ILoadsView {
		void GraphicsRegionVisibility(bool canShow);

		void SplitterVisibility(bool canShow);
	}
}

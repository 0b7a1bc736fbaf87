/*
 * Declares a view contract whose two methods each take a boolean show flag.
 */
namespace Csrs.BasicDataModule.Views
{
    public interface IBasicDataView
    {
        void GraphicsRegionVisibility(bool canShow);
        void SplitterVisibility(bool canShow);
    }
}

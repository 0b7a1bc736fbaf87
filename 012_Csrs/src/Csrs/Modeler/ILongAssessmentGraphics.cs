/*
 * Declares the ultimate-strength graphics: an init call, plotting of ordinary stiffener, hard
 * corner and stiffened plate elements, highlighting and selection of elements, zoom and legend
 * visibility.
 */
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using System.Collections.Generic;

namespace Csrs.Modeler
{
    public interface ILongAssessmentGraphics
    {
        void InitUltimateGraphics();

        /// <summary>
        /// Two overloads: one takes lists of doubles keyed by int, the other a typed element
        /// collection.
        /// </summary>
        void PlotOrdStiffElements(Dictionary<int, List<double>> OrdStiffElement);

        void PlotOrdStiffElements(ObservableCollectionExtention<OrdStiffElementModel> OrdStiffElementList);

        void PlotHardCornerElements(ObservableCollectionExtention<HardCornerElement> HardCornerElementList);

        void PlotStiffenedPlateElements(ObservableCollectionExtention<StiffPlateElementModel> StiffPlateElementList);

        void HighLightSelectedUltimateElement(int mode, List<string> highlightListIds, bool bSelect = true);

        void ClearSelection();

        void SetSelectedSection(int id);

        void ZoomOut(int pixels);

        void UltimateLegendVisible(bool visible);
    }
}

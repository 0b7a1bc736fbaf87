/*
 * Builds the section's label managers. Each Create method hands this section, the longitudinal
 * flag and any layer numbers to the static factory of its manager interface, and returns the
 * result without storing it.
 */
namespace Csrs.Modeler
{
    /// <summary>The label managers SectionGeometry creates (the Create* calls of its pieces).</summary>
    internal partial class SectionGeometry
    {
        private INodeLabelManager CreateNodeLabelManager(bool isLongitudinal) => INodeLabelManager.GetNodeLabelManager(this, isLongitudinal);

        /// <summary>
        /// Passes the two layer numbers through unchanged, in the order they are given.
        /// </summary>
        private IStrakeLabelManager CreateStrakeLabelManager(bool isLongitudinal, int strakeLayer, int additionalLayer) =>
            IStrakeLabelManager.GetStrakeLabelManager(this, isLongitudinal, strakeLayer, additionalLayer);

        private IStiffenerLabelManager CreateStiffenerLabelManager(bool isLongitudinal, int idLayer, int propertiesLayer) =>
            IStiffenerLabelManager.GetStiffenerLabelManager(this, isLongitudinal, idLayer, propertiesLayer);

        private IEPPLabelManager CreateEPPLabelManager(bool isLongitudinal, int eppLayer1, int eppLayer2) =>
            IEPPLabelManager.GetEPPLabelManager(this, isLongitudinal, eppLayer1, eppLayer2);

        private ICompartmentLabelManager CreateCompartmentLabelManager(bool isLongitudinal) =>
            ICompartmentLabelManager.GetCompartmentLabelManager(this, isLongitudinal);
    }
}

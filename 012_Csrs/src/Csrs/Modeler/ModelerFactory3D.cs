using devDept.Eyeshot;

namespace Csrs.Modeler
{
    /// <summary>
    /// The modeler factory of the report graphics (written from its caller, 015's Graphics view,
    /// which loads it into its section viewport for the contact diagram): a cross-section view of
    /// the report's own, apart from the sketcher's shared one.
    /// </summary>
    public class ModelerFactory3D : AbsractModelerFactory
    {
        private static ModelerFactory3D s_instance;

        public static ModelerFactory3D Instance() => s_instance ?? (s_instance = new ModelerFactory3D());

        internal override TwoDimView Create2DView(EViews type) => new Modeler2DView(false);
    }
}

/*
 * Gives callers a common base for stiffener label managers. Static factories hand out the
 * longitudinal or the transverse manager, and every overridable member does nothing, or reports
 * zero labels, unless a derived manager replaces it. The short members at the end only forward to
 * those overridable members.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Labels;
using devDept.Geometry;

namespace Csrs.Modeler
{
    abstract class IStiffenerLabelManager
    {
        protected IStiffenerLabelManager()
        { }

        public static IStiffenerLabelManager GetStiffenerLabelManager(SectionGeometry section,
            bool IsLongitudinal,
            int stiffenerIDLabelLayer,
            int stiffenerPropertiesLabelLayer)
        {
            // When IsLongitudinal is false this overload returns null; the transverse manager
            // comes only from the parameterless overload.
            IStiffenerLabelManager _labelManager = null;
            if(IsLongitudinal)
            {
               _labelManager = LongStiffenerLabelManager.GetLongStiffenerLabelManager(section, stiffenerIDLabelLayer, stiffenerPropertiesLabelLayer);
            }
            return _labelManager;
        }
        public static IStiffenerLabelManager GetStiffenerLabelManager()
        {
            return TransStiffenerLabelManager.GetTransStiffenerLabelManager();
        }

        /// <summary>
        /// The default bodies are empty, so a derived manager overrides only the operations it
        /// supports.
        /// </summary>
        public virtual void SetDisplayMode(DisplayModes modes)
        {

        }
        public virtual void AddStiffenerLabel<T>(T stiffener)
        {

        }
        public virtual void RemoveStiffenerLabel<T>(T stiffener)
        {

        }
        public virtual void ShowLabels(bool show)
        {

        }
        public virtual int GetLabelsCount()
        {
            return 0;
        }
        public virtual void UpdateStiffenerLabelText(StiffenerProperty _stiffenerProperty)
        {

        }
        public virtual void UpdateStiffenerLabel<T>(T t)
        {

        }

        // The forms SectionGeometry and the sketcher call, on the members above.
        public int Count => GetLabelsCount();
        /// <summary>
        /// The display mode is set before the labels are made visible, so they appear in the new
        /// mode.
        /// </summary>
        public void FillLabels(DisplayModes modes) { SetDisplayMode(modes); ShowLabels(true); }
        public void ShowLabel(bool show) => ShowLabels(show);
        public void UpdateMaterial(StiffenerProperty stiffener) => UpdateStiffenerLabelText(stiffener);
    }
}

/*
 * Base for strake label managers: a static factory picks the concrete subclass, and virtual hooks
 * default to doing nothing, returning zero or returning null, so subclasses override only what
 * they support. The public wrapper members at the end forward to these hooks, and FillLabels
 * applies the display mode before showing the labels.
 */
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot.Entities;
using System.Collections.Generic;

namespace Csrs.Modeler
{
    internal abstract class IStrakeLabelManager
    {
        public static IStrakeLabelManager GetStrakeLabelManager(SectionGeometry section, bool IsLongitudinal, int strakeLayer1, int strakeLayer2)
        {
            IStrakeLabelManager strakeLabelsManager = null;
            // Only longitudinal sections get a manager; otherwise the factory returns null and
            // callers must check for it.
            if (IsLongitudinal)
            {
                strakeLabelsManager = LongStrakeLabelManager.GetStrakeLabelManager(section, strakeLayer1, strakeLayer2);
            }
            return strakeLabelsManager;
        }
        protected IStrakeLabelManager()
        { }

        public virtual void SetDisplayMode(DisplayModes modes) { }
        public virtual void AddStrakeLabel<T>(T Strake) { }
        public virtual void RemoveStrakeLabel<T>(T Strake) { }
        public virtual void ShowLabels(bool show) { }
        public virtual void UpdateLabel(LongStrake _longStrake, Csrs.DataModel.Entities.StrakeModel _strakeModel) { }
        public virtual int GetLabelsCount() { return 0; }
        /// <summary>
        /// The default returns null rather than an empty list, so callers using the base must
        /// handle null.
        /// </summary>
        public virtual List<StrakeLabel> GetLabels() { return null; }

        // The forms SectionGeometry and the sketcher call, on the members above.
        public int Count => GetLabelsCount();
        public void FillLabels(DisplayModes modes) { SetDisplayMode(modes); ShowLabels(true); }
        public void ShowLabel(bool show) => ShowLabels(show);
        public void HighlightStrake(LongStrake strake, Csrs.DataModel.Entities.StrakeModel strakeModel) => UpdateLabel(strake, strakeModel);
    }
}

/*
 * Labels are kept by one static instance tied to a single section. Asking for a different section
 * first removes the old section's labels from its viewport and then starts afresh with the new
 * layers. Each stiffener id has two Text entities in the YZ plane: the display id (or the numeric
 * id) at the root, and the profile and material text 150 below it. Callers may pass either a
 * StiffenerProperty or a drawn LongStiffener; a drawn one is resolved through the selected
 * section's stiffener list. Both update calls are full re-adds at the model's current position.
 */
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    /// <summary>
    /// Keeps the labels of a section's longitudinal stiffeners: the id at the stiffener root and,
    /// below it, the profile and material (written from the callers of IStiffenerLabelManager).
    /// One manager is kept per section, as for the strake labels.
    /// </summary>
    internal class LongStiffenerLabelManager : IStiffenerLabelManager
    {
        /// <summary>
        /// This instance is shared by all sections, and only one section's labels exist at a time.
        /// </summary>
        private static LongStiffenerLabelManager m_instance;
        private readonly SectionGeometry m_section;
        private readonly int m_idLayer;
        private readonly int m_propertiesLayer;
        private readonly Dictionary<int, StiffenerLabel> m_labels = new Dictionary<int, StiffenerLabel>();

        private LongStiffenerLabelManager(SectionGeometry section, int idLayer, int propertiesLayer)
        {
            m_section = section;
            m_idLayer = idLayer;
            m_propertiesLayer = propertiesLayer;
        }

        internal static IStiffenerLabelManager GetLongStiffenerLabelManager(SectionGeometry section, int idLayer, int propertiesLayer)
        {
            // For the same section the existing manager is returned, and the layer arguments are
            // ignored.
            if (m_instance != null && m_instance.m_section == section)
                return m_instance;
            // The ids are copied with ToList because Remove changes the dictionary while the loop
            // runs.
            m_instance?.m_labels.Keys.ToList().ForEach(m_instance.Remove);
            m_instance = new LongStiffenerLabelManager(section, idLayer, propertiesLayer);
            return m_instance;
        }

        /// <summary>The stiffener's record: the model itself, or the model of a drawn stiffener with the same id.</summary>
        private StiffenerProperty Model<T>(T stiffener) =>
            stiffener as StiffenerProperty
            ?? (stiffener is LongStiffener drawn ? m_section.SelectedSection?.StiffenersList.FirstOrDefault(s => s.ID.Value == drawn.ID) : null);

        public override void AddStiffenerLabel<T>(T stiffener)
        {
            var model = Model(stiffener);
            // Nothing is labelled for a stiffener that cannot be resolved, for example an
            // unrelated type, no selected section, or no matching id.
            if (model == null)
                return;
            int id = model.ID.Value;
            // Removing first keeps a re-add from leaving duplicate text entities in the viewport.
            Remove(id);
            var root = new Point3D(0, model.StiffenerY.Value, model.StiffenerZ.Value);
            var idText = new Text(Plane.YZ, root, model.StiffDisplayID.Value ?? id.ToString(), 100) { LayerIndex = m_idLayer };
            // The properties line sits 150 lower in Z, so a root at Z 2000 puts it at Z 1850.
            var below = new Point3D(0, root.Y, root.Z - 150);
            var properties = new Text(Plane.YZ, below, model.StiffProfile.Value + " " + model.Material.Value, 80) { LayerIndex = m_propertiesLayer };
            m_labels[id] = new StiffenerLabel(idText, properties, model);
            m_section.m_viewPort.Entities.Add(idText);
            m_section.m_viewPort.Entities.Add(properties);
        }

        public override void RemoveStiffenerLabel<T>(T stiffener)
        {
            var model = Model(stiffener);
            if (model != null)
                Remove(model.ID.Value);
        }

        private void Remove(int id)
        {
            // An unknown id does nothing.
            if (!m_labels.TryGetValue(id, out StiffenerLabel label))
                return;
            m_section.m_viewPort.Entities.Remove(label.m_ID);
            m_section.m_viewPort.Entities.Remove(label.m_AdditionalText);
            m_labels.Remove(id);
        }

        /// <summary>
        /// The old texts are removed and new ones are built from the current model values.
        /// </summary>
        public override void UpdateStiffenerLabel<T>(T stiffener) => AddStiffenerLabel(stiffener);

        public override void UpdateStiffenerLabelText(StiffenerProperty stiffener) => AddStiffenerLabel(stiffener);

        /// <summary>
        /// The id text and the properties text are always shown or hidden together.
        /// </summary>
        public override void ShowLabels(bool show)
        {
            foreach (var label in m_labels.Values)
                label.m_ID.Visible = label.m_AdditionalText.Visible = show;
        }

        public override int GetLabelsCount() => m_labels.Count;
    }

    /// <summary>The stiffener labels of the transverse sketcher: it labels no stiffener (every member keeps the base default).</summary>
    internal class TransStiffenerLabelManager : IStiffenerLabelManager
    {
        /// <summary>
        /// The transverse sketcher uses one shared instance that never creates labels.
        /// </summary>
        private static readonly TransStiffenerLabelManager m_instance = new TransStiffenerLabelManager();

        internal static IStiffenerLabelManager GetTransStiffenerLabelManager() => m_instance;
    }
}

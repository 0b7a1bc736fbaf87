using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Windows;


namespace Csrs.Modeler
{
    /// <summary>
    /// A class to manage node life labels on the SDS sectin
    /// </summary>
    abstract class INodeLabelManager
    {
        /// <summary>
        /// Base for section node label managers. Every operation is an empty default, so a subclass
        /// overrides only what it supports.
        /// </summary>
        protected INodeLabelManager()
        {
        }
        /// <summary>
        /// Based on weather SectionGeometry is using is LOD or SBD it returns original instance of LSBDLabelManager
        /// 
        /// </summary>
        /// <param name="section">Section geometry</param>
        /// <param name="IsLongitudinal">To decide whether LOD or SBD is in question</param>
        /// <returns></returns>
        public static INodeLabelManager GetNodeLabelManager(SectionGeometry section,bool IsLongitudinal)
        {
            // Only the longitudinal case yields a manager. Otherwise null is returned, so callers
            // must handle null.
            INodeLabelManager manager = null;
            if (IsLongitudinal)
            {
                manager = LongNodeLabelManager.GetNodeLabelManager(section);

            }
            return manager;
        }


        /// <summary>
        /// Sets the visibility of the labels
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="IsVisible"></param>
        virtual public void SetVisibility(int ID, bool IsVisible)
        {
            
        }
        virtual public void CreateLabels()
        {
            
        }
        virtual public void ReCreateLabels()
        {
            
        }
        virtual public void AddNodeLabel(int ID)
        {
            
        }
        virtual public void RemoveNodeLabel(int ID)
        {
            
        }
        virtual public void UpdateGeometry(ModelGeometry modelGeom)
        {
            
        }
        /// <summary>
        /// To show or hide all the labels managed by LSBDLabelManager
        /// </summary>
        /// <param name="show">Value where the label is to be shown or hidden</param>
        virtual public void ShowLabels(bool show)
        {
            
        }
        /// <summary>
        /// The base manager holds no labels, so the count is zero.
        /// </summary>
        virtual public int GetLabelsCount()
        {
            return 0;
        }

        // The forms SectionGeometry and the sketcher call, on the members above.
        public int Count => GetLabelsCount();
        public void FillLabels() => CreateLabels();
        public void ShowLabel(bool show) => ShowLabels(show);
        public void ShowAllLabels(bool show) => ShowLabels(show);
        public void AddLabel(int ID) => AddNodeLabel(ID);
        public void RemoveLabel(int ID) => RemoveNodeLabel(ID);
        public void ShowAttachedGeomLabel(int ID, bool IsVisible) => SetVisibility(ID, IsVisible);
        public void UpdateNodeLabels(int ID) { RemoveNodeLabel(ID); AddNodeLabel(ID); }
        public void ChangeSelectedGeometry(ModelGeometry modelGeom) => UpdateGeometry(modelGeom);
        
    }

}

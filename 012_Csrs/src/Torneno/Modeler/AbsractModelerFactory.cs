using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using OpenGL;
using System.Windows.Forms;

namespace Csrs.Modeler
{
    #region AbstractModelerFactory
    /// <summary>
    /// Class used to create instances of Respective views
    /// </summary>
    public abstract class AbsractModelerFactory
    {
        /// <summary>
        /// Method to create Concrete 2D view instance based on the respective view
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal abstract TwoDimView Create2DView(EViews type);
    }
    #endregion
}

/*
 * Bundles the Eyeshot text entities drawn for one stiffener with the StiffenerProperty they
 * describe, so code holding a label can reach the data behind it.
 */
using devDept.Eyeshot.Entities;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Serialization;
using System.Drawing;
using devDept.Eyeshot;
using Enums = Csrs.Common.CommonEntities.Enumeration;
using System.Windows.Media;
using Color = System.Drawing.Color;
using devDept.Geometry;

namespace Csrs.Modeler
{
    // Long. Stiffner label design..
    internal class StiffenerLabel
    {
        // Label's are simple texts....which refers stiffener id. 
        internal Text m_ID;
        internal Text m_AdditionalText;
        internal StiffenerProperty m_StiffenerProperty;
        /// <summary>
        /// Stores the given references as passed, with no null checks.
        /// </summary>
        internal StiffenerLabel(Text Id, Text additionalText,StiffenerProperty _stiffModel)
        {
            this.m_ID = Id;
            this.m_AdditionalText = additionalText;
            this.m_StiffenerProperty = _stiffModel;
        }
    }
}

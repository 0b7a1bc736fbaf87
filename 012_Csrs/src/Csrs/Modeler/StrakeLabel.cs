using Csrs.DataModel.Entities;
using devDept.Eyeshot.Entities;

namespace Csrs.Modeler
{
    internal class StrakeLabel
    {
        /// <summary>
        ///  In graphics Lables(text) are created to display Strake's name
        /// </summary>
        internal LinearDim m_DimLine;
        internal Text m_AdditionalText;
        //Each Strake is associated with a Lable so that when ever the Label needs to be updated 
        //then corrsponding label can be accessed
        internal StrakeModel m_StrakeModel;
        internal StrakeLabel(LinearDim dimLine, Text additionalText, StrakeModel strakeModel)
        {
            // The dimension line, the extra text and the strake record are stored together so one
            // lookup updates both entities.
            this.m_DimLine = dimLine;
            this.m_AdditionalText = additionalText;
            this.m_StrakeModel = strakeModel;
        }
    }
}

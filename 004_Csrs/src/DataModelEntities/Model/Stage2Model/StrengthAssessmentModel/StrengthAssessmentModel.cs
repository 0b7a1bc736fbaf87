using Csrs.Common.Base;
using System;
using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using System.Xml.Serialization;


namespace Csrs.DataModelEntities.Model.Stage2Model.StrengthAssessmentModel
{
    /// <summary>
    /// This type adds nothing to BaseItem. It supplies a public parameterless constructor and is
    /// marked for binary serialization.
    /// </summary>
    [Serializable]
    public class StrengthAssessmentModel : BaseItem
    {
       
        public StrengthAssessmentModel()
        {
        }



    }
}

using System;
using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// A loading pattern of the LDCS load case control, as the built parts use it. (LoadPattern.cs belongs to another
    /// version of the program: it rests on LDCSDraught/GmLoadModel/LoadControlKr.SetCaseIDAndUpdateParent,
    /// SetAllParentsRelation, FormatAllErrors, ErrorsByAttribute and LDCS tank Mass known nowhere in this program, and is
    /// not built.)
    /// </summary>
    [Serializable]
    public class LoadPattern : BaseItem
    {
    }
}

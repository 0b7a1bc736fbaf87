/*
 * Basic data report options; these carry only the inherited selection flag.
 */
using System;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportBasicDataOptions : ReportBaseModel
    {
    }
}

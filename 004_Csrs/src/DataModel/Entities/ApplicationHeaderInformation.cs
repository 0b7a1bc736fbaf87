using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Header written with the project: the application version and the start and end of the session.
    /// </summary>
    [Serializable]
    public class ApplicationHeaderInformation : BaseItem
    {
        public string AppVer { get; set; }

        public DateTime StartPoint { get; set; }

        public DateTime EndPoint { get; set; }
    }
}

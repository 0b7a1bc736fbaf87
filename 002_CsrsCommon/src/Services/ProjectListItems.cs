using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Csrs.DataLayer.Model
{
    /// <summary>
    /// A project in the recent or recovered list: its name, database file, time of the last
    /// save and the model folders next to it.
    /// </summary>
    [Serializable]
    public partial class RecentProjectItem
    {
        public string Name { get; set; }

        public string ProjectDBFileName { get; set; }

        public DateTime ModifiedDT { get; set; }

        public List<string> ModelNames { get; set; }

        [XmlIgnore]
        public string projName { get { return Name; } set { Name = value; } }

        [XmlIgnore]
        public string projDBFileName { get { return ProjectDBFileName; } set { ProjectDBFileName = value; } }

        [XmlIgnore]
        public DateTime dateAndTime { get { return ModifiedDT; } set { ModifiedDT = value; } }
    }

    /// <summary>
    /// Settings kept for the user between sessions.
    /// </summary>
    [Serializable]
    public class UserPreferences
    {
        /// <summary>
        /// Folder of the last project opened or saved.
        /// </summary>
        public string ProjectPath { get; set; }

        /// <summary>
        /// Name of the theme applied at start.
        /// </summary>
        public string ApplicationTheme { get; set; }
    }
}

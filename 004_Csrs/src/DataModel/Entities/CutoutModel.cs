/*
 * Describes one cutout profile as typed attribute objects on top of BaseItem: a resource type, a
 * profile type, an integer ID, a description, five heights and a width. The constructor creates
 * every attribute with RegisterNewProperty. Each property then hands the same object to callers,
 * so values are read and changed through those objects rather than through plain fields.
 */
using System;

using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    public class CutoutModel : BaseItem
    {
        #region Members
        /// <summary>
        /// Each field holds an attribute wrapper, not a raw value; the five heights and the width
        /// are typed int, so they hold only whole numbers, with "mm" given as their unit at
        /// construction.
        /// </summary>
        private DataAttribute<ResourceType> m_resourceType;
        private DataAttribute<CutoutProfileType> m_cutoutType;
        private DataAttribute<int> m_cutoutID;
        private DataAttribute<string> m_description;
        private DataAttribute<int> m_height1;
        private DataAttribute<int> m_height2;
        private DataAttribute<int> m_height3;
        private DataAttribute<int> m_height4;
        private DataAttribute<int> m_height5;
        private DataAttribute<int> m_width;

        #endregion

        #region Constructor

        public CutoutModel()
        {
            // Each call passes, in order, a key equal to the property name, the ValidateData
            // method from the base class, and a display label; the heights and the width add "mm"
            // as a fourth argument. Key and label are not always the same text, as with
            // "CutoutType" and "Cutout Profile Type".
            m_resourceType = RegisterNewProperty<ResourceType>("ResourceType", ValidateData, "ResourceType");
            m_cutoutType = RegisterNewProperty<CutoutProfileType>("CutoutType", ValidateData, "Cutout Profile Type");
            m_cutoutID = RegisterNewProperty<Int32>("CutoutID", ValidateData, "CutoutID");
            m_description = RegisterNewProperty<String>("Description", ValidateData, "Description");
            m_height1 = RegisterNewProperty<int>("Height1", ValidateData, "Height, H1", "mm");
            m_height2 = RegisterNewProperty<int>("Height2", ValidateData, "Height, H2", "mm");
            m_height3 = RegisterNewProperty<int>("Height3", ValidateData, "Height, H3", "mm");
            m_height4 = RegisterNewProperty<int>("Height4", ValidateData, "Height, H4", "mm");
            m_height5 = RegisterNewProperty<int>("Height5", ValidateData, "Height, H5", "mm");
            m_width = RegisterNewProperty<int>("Width", ValidateData, "Weight,W","mm");
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter replaces the whole attribute object built by the constructor instead of
        /// changing its value, so after an assignment the property returns the caller's object, not
        /// the one RegisterNewProperty returned; every property below works the same way.
        /// </summary>
        public DataAttribute<ResourceType> ResourceType
        {
            get { return m_resourceType; }
            set { m_resourceType = value; }
        }

        public DataAttribute<CutoutProfileType> CutoutType
        {
            get { return m_cutoutType; }
            set { m_cutoutType = value; }
        }

        public DataAttribute<Int32> CutoutID
        {
            get { return m_cutoutID; }
            set { m_cutoutID = value; }
        }

        public DataAttribute<String> Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public DataAttribute<int> Height1
        {
            get { return m_height1; }
            set { m_height1 = value; }
        }

        public DataAttribute<int> Height2
        {
            get { return m_height2; }
            set { m_height2 = value; }
        }

        public DataAttribute<int> Height3
        {
            get { return m_height3; }
            set { m_height3 = value; }
        }

        public DataAttribute<int> Height4
        {
            get { return m_height4; }
            set { m_height4 = value; }
        }

        public DataAttribute<int> Height5
        {
            get { return m_height5; }
            set { m_height5 = value; }
        }

        public DataAttribute<int> Width
        {
            get { return m_width; }
            set { m_width = value; }
        }
        #endregion
    }
}

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The default passes of the constructor.
    /// </summary>
    public partial class StiffenersModel
    {
        // The forms the stiffener library screen reads a library stiffener in: its number, its
        // own record and profile, its designation (the description), whether it was entered by
        // hand, how many multi-stiffeners use it, and the PMA or multi-stiffener it was made for.
        public int Id => StiffProfID.Value;
        public StiffenersModel Stiffener => this;
        public StiffenersModel Profile => this;
        public string Designation => Description.Value;
        public void GetDesignation(string designation) => Description.Value = designation;
        public Csrs.Common.CommonEntities.Enumeration.EnumInputType StiffenerType => Description.InputType;
        public bool IsManual => StiffenerType == Csrs.Common.CommonEntities.Enumeration.EnumInputType.Manual;
        public int ProfilesCount => WebStiffenerCount;
        public int ParentId { get; set; }
        public string GroupName => Description.Value;

        /// <summary>
        /// Registration already leaves every attribute at its default (the default of its type;
        /// null for the nullable ones), and no other defaults are known for a new stiffener, so
        /// neither pass (before or after ProfileType is set) changes a value.
        /// </summary>
        private void InitializeDefaultValues(bool beforeProfileType)
        {
        }

        /// <summary>
        /// The attributes keep the unit and input type given at registration.
        /// </summary>
        private void InitializeDefaultAttributes()
        {
        }
    }
}

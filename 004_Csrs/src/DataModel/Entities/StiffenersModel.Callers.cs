namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The default passes of the constructor.
    /// </summary>
    public partial class StiffenersModel
    {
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

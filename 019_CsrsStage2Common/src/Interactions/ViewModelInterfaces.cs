using System.ComponentModel;

namespace Csrs.Stage2.Common.Interactions
{
    /// <summary>
    /// Represents the Interaction view. Used for displaying custom views.
    /// </summary>
    /// <typeparam name="T">The enitity for which the view will be customized.</typeparam>
    public interface IGenericInteractionView<T>
    {
        /// <summary>
        /// Sets the interaction object for which the
        /// custom view is initialized.
        /// </summary>
        /// <param name="entity">The entity which will be
        /// used to initialize the custom view.</param>
        void SetEntity(T entity);
        /// <summary>
        /// Creates a deep copy of the entity used to
        /// initialize the custom view.
        /// </summary>
        /// <returns>A deep copy of the entity used to
        /// initialize the custom view.</returns>
        T GetEntity();
    }

    /// <summary>
    /// Represents the View Model for the custom view.
    /// </summary>
    /// <typeparam name="T">The entity for which the
    /// view has been customized.</typeparam>
    public interface IGenericViewModel<T> : IGenericInteractionView<T>, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the entity for which the
        /// view has been customized.
        /// </summary>
        T Entity { get; set; }
    }

    /// <summary>
    /// Implemented by the adapters for interactions
    /// to hook up the view model for specific views when the
    /// interaction is triggered.
    /// </summary>
    /// <typeparam name="T">The interaction object used
    /// to trigger the interaction.</typeparam>
    public interface IGenericAdapter<T>
    {
        /// <summary>
        /// Gets the view model for the custom view which
        /// is shown in an interaction.
        /// </summary>
        IGenericViewModel<T> ViewModel { get; }
    }
}

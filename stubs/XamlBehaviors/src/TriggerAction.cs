// Stand-in for Microsoft.Xaml.Behaviors (XAML behaviours): the TriggerAction base classes.
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>An action a trigger runs: Invoke gets the trigger's parameter (e.g. the event args).</summary>
    public abstract class TriggerAction : DependencyObject
    {
        /// <summary>Runs the action, as the trigger it belongs to does when it fires.</summary>
        public void CallInvoke(object parameter)
        {
            Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);
    }

    /// <summary>A trigger action for elements of type T.</summary>
    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
    }
}

/*
 * An attached bool property that makes an element run its own KeyBindings from PreviewKeyDown,
 * before its descendants see the key.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Csrs.Common
{
    public class InputBindingsBehavior
    {
        public static readonly DependencyProperty InputBindingProperty = DependencyProperty.RegisterAttached("InputBinding", typeof(bool),
            typeof(InputBindingsBehavior), new UIPropertyMetadata(false, OnInputBindingChanged));

        public static bool GetInputBinding(UIElement obj)
        {
            return (bool)obj.GetValue(InputBindingProperty);
        }

        public static void SetInputBinding(UIElement obj, bool value)
        {
            obj.SetValue(InputBindingProperty, value);
        }

        private static void OnInputBindingChanged(DependencyObject dep, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)dep;
            // Runs on every change of the value, true or false, and adds the handler each time.
            element.PreviewKeyDown += InputBindingsBehavior_PreviewKeyDown;
        }

        static void InputBindingsBehavior_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            UIElement uie = (UIElement)sender;

            // Modifiers must match exactly, so Ctrl+S does not fire a binding for S alone. The
            // first match in collection order wins.
            var binding = uie.InputBindings.OfType<KeyBinding>().FirstOrDefault(kb => kb.Key == e.Key && kb.Modifiers == e.KeyboardDevice.Modifiers);
            if (binding != null)
            {
                // The key is marked handled before CanExecute is checked, so a matching binding
                // swallows the key even when its command cannot run.
                e.Handled = true;
                if (binding.Command.CanExecute(binding.CommandParameter))
                {
                    binding.Command.Execute(binding.CommandParameter);
                }
            }
        }
    }
}

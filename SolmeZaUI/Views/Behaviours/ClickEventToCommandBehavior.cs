/*
 * Runs a bound command when any mouse button is pressed on the attached element, passing null as
 * the parameter. The handler is added on attach and removed on detach.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace SolmeZaUI.Views.Behaviours
{
    /*
     * Usage example for view model command binding without an actual control (e.g. a multibinding to an href text and a command):
     * <c:ClickEventToCommandBehavior Command="{Binding UpdateAutocomplete}" />
     */
    public class ClickEventToCommandBehavior : Behavior<UIElement>
    {
        public static DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command",
            typeof(ICommand),
            typeof(ClickEventToCommandBehavior));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.MouseDown += OnMouseDown;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.MouseDown -= OnMouseDown;
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Command == null)
            {
                return;
            }

            // A null command or a refused CanExecute(null) leaves the press without effect. The
            // event is not marked handled, so it keeps routing.
            if (Command.CanExecute(null))
            {
                Command.Execute(null);
            }
        }
    }
}

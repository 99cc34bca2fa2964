/*
 * Keeps a PasswordBox's text and a bindable plain string in step in both directions. Typing pushes
 * the box's password into Password, and a value set through the binding is written into the box.
 */
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace SolmeZaUI.Views.Behaviors
{
    public class PlainTextPasswordBoxBehavior : Behavior<PasswordBox>
    {
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register(
            "Password",
            typeof(string),
            typeof(PlainTextPasswordBoxBehavior),
            new FrameworkPropertyMetadata(PasswordPropertyChangedCallback)
            {
                BindsTwoWayByDefault = true
            });

        public string Password
        {
            get => (string)GetValue(PasswordProperty);
            set => SetValue(PasswordProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.PasswordChanged += OnPasswordChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.PasswordChanged -= OnPasswordChanged;
        }

        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            // Raised on every edit, so the bound string sees each keystroke.
            Password = AssociatedObject.Password;
        }

        private static void PasswordPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (PlainTextPasswordBoxBehavior) sender;
            // The inequality check stops a loop: writing the box raises PasswordChanged, which
            // sets Password to the same string, and the callback then finds the two equal. With no
            // box attached, the value is only stored.
            if (behavior.AssociatedObject != null && behavior.AssociatedObject.Password != (string) e.NewValue)
            {
                behavior.AssociatedObject.Password = (string)e.NewValue;
            }
        }
    }
}

/*
 * Exposes a PasswordBox's content as a bindable SecureString, in one direction only. Each
 * PasswordChanged publishes a fresh copy to Password. A value set on Password is never written
 * into the box, since the property has no change callback.
 */
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace SolmeZaUI.Views.Behaviours
{
    public class BindablePasswordBoxBehavior : Behavior<PasswordBox>
    {
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register(
            "Password",
            typeof(SecureString),
            typeof(BindablePasswordBoxBehavior),
            new FrameworkPropertyMetadata
            {
                BindsTwoWayByDefault = true
            });

        public SecureString Password
        {
            get => (SecureString)GetValue(PasswordProperty);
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
            // Each edit hands the binding a new copy for the receiver to own, rather than the
            // box's own secure string.
            Password = AssociatedObject.SecurePassword.Copy();
        }
    }
}

/*
 * Custom control exposing a Password string dependency property. The property is registered to
 * bind two-way by default, so a binding on it writes edits back to its source without declaring
 * Mode=TwoWay.
 */
using System.Windows;
using System.Windows.Controls;


namespace SolmeZaUI.Views.Controls
{
    /// <summary>
    /// Interaction logic for DataGridPassword.xaml
    /// </summary>
    public partial class DataGridPassword
    {
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register(
           "Password", typeof(string), typeof(DataGridPassword), new FrameworkPropertyMetadata
           {
               BindsTwoWayByDefault = true
           });

        public string Password
        {
            get { return (string)GetValue(PasswordProperty); }
            set { SetValue(PasswordProperty, value); }
        }

        public DataGridPassword()
        {
            InitializeComponent();
        }
    }
}

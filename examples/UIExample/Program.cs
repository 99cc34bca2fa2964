/*
 * Shows the field selection dialog modally over four anonymous-typed fields, at most three of
 * which may be chosen and one of which is preselected. The chosen ids are printed only when the
 * dialog is accepted.
 */
using System;
using System.Windows;
using SolmeZaUI.ViewModels;
using SolmeZaUI.Views;

namespace UIExample
{
    /// <summary>
    /// The caller's part: shows the field selection dialog over a few fields, then the ids chosen.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF windows need a single-threaded apartment; without this attribute, creating the
        /// window throws InvalidOperationException.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var app = new Application();
            var model = new UISelectFieldsModel
            {
                WindowTitle = "Select fields",
                MaximumFields = 3,
                DataSource = new[]
                {
                    new { Id = "ga:city", Label = "City", Description = "The city of the session.", Group = "Dimensions" },
                    new { Id = "ga:device", Label = "Device", Description = "Desktop, mobile or tablet.", Group = "Dimensions" },
                    new { Id = "ga:sessions", Label = "Sessions", Description = "The number of sessions.", Group = "Metrics" },
                    new { Id = "ga:users", Label = "Users", Description = "The number of users.", Group = "Metrics" }
                },
                SelectedFields = "ga:sessions"
            };

            // ShowDialog returns a nullable bool, so comparing it with true treats both false and
            // null as not accepted.
            if (new UISelectFieldsWindow(model).ShowDialog() == true)
            {
                // This reads SelectedFields from the same model the window was given, so any value
                // the window wrote to it is what gets shown.
                MessageBox.Show(model.SelectedFields, "Chosen ids");
            }
        }
    }
}

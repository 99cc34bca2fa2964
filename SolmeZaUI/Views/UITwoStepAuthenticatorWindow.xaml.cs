using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

using SolmeZaUI.ViewModels;
using SolmeZaUI.WPF.Controls;

namespace SolmeZaUI.Views
{
	/// <summary>
	/// A dialog that shows the application's sign-in page.
	/// </summary>
	public partial class UITwoStepAuthenticatorWindow : Window
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UITwoStepAuthenticatorWindow" /> class.
		/// </summary>
		public UITwoStepAuthenticatorWindow(UITwoStepViewModel model)
		{
			Model = model;
			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the view model.
		/// </summary>
		public UITwoStepViewModel Model
		{
			get;
			set;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			Browser.SuppressScriptErrors(true);
			Browser.Navigate(Model.AuthUrl);
		}

		private void Browser_Navigated(object sender, NavigationEventArgs e)
		{
			string url = e.Uri.ToString();

			// Reset on every page, so a value remains only while the current address carries the
			// code.
			Model.RedirectUrl = "";

			// Example: with the name code, ?state=1&code=abc#top captures abc. The name must
			// follow ?, & or #.
			Regex r = new Regex("[&#?]" + Model.AuthCodeName + "=([^&#]+)");

			Match m = r.Match(url);

			if (m.Success)
			{
				Model.RedirectUrl = url;
				Model.AuthCode = m.Groups[1].Value;

				// Setting this closes the dialog.
				DialogResult = true;
			}
		}

		private void Window_Closed(object sender, System.EventArgs e)
		{
			// A window closed by a captured code keeps its redirect address for the caller.
			if (DialogResult != true)
			{
				Model.RedirectUrl = "";
			}
		}
	}
}

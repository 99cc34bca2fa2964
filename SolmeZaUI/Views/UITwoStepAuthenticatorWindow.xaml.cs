using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

using SolmeZaUI.ViewModels;
using SolmeZaUI.WPF.Controls;

namespace SolmeZaUI.Views
{
	/// <summary>
	/// Представляет диалоговое окно, которое показывает страницу авторизации приложения.
	/// </summary>
	public partial class UITwoStepAuthenticatorWindow : Window
	{
		/// <summary>
		/// Инициализирует экземпляр класса <see cref="UITwoStepAuthenticatorWindow" />.
		/// </summary>
		public UITwoStepAuthenticatorWindow(UITwoStepViewModel model)
		{
			Model = model;
			InitializeComponent();
		}

		/// <summary>
		/// Возвращает или задает модель представления.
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

			if (m.Success == true)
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

namespace SolmeZaUI.ViewModels
{
	/// <summary>
	/// The view model of the two-step sign-in window.
	/// </summary>
	public class UITwoStepViewModel
	{
		/// <summary>
		/// Gets or sets the address the two-step sign-in opens.
		/// </summary>
		public string AuthUrl
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the redirect address.
		/// </summary>
		public string RedirectUrl
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the name of the authorization code.
		/// </summary>
		public string AuthCodeName
		{
			// Inserted into the match pattern as is, so it is read as regular expression text.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the authorization code.
		/// </summary>
		public string AuthCode
		{
			// Set only when a loaded address matches.
			get;
			set;
		}
	}
}

namespace SolmeZaUI.ViewModels
{
	/// <summary>
	/// Представляет модель представления для окна двух шагового процесса.
	/// </summary>
	public class UITwoStepViewModel
	{
		/// <summary>
		/// Получает или устанавливает адрес для перехода двух шагового процесса.
		/// </summary>
		public string AuthUrl
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или устанавливает адрес перенаправления.
		/// </summary>
		public string RedirectUrl
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или устанавливает имя кода авторизации.
		/// </summary>
		public string AuthCodeName
		{
			// Inserted into the match pattern as is, so it is read as regular expression text.
			get;
			set;
		}

		/// <summary>
		/// Получает или устанавливает код авторизации.
		/// </summary>
		public string AuthCode
		{
			// Set only when a loaded address matches.
			get;
			set;
		}
	}
}

namespace ValviVik.PrireZa.BOL.Ranger
{
	/// <summary>
	/// Translates the words a report asks for in its LANGxxx formulas into the current UI
	/// language.
	/// </summary>
	public static class MultiLanguageHelperBOL
	{
		/// <summary>
		/// The text of a keyword in the current UI language: the shared keywords first, then the
		/// business layer's resources; a word neither knows comes back as given.
		/// </summary>
		public static string Translate(string key)
		{
			if (string.IsNullOrEmpty(key))
				return key;
			string text = CommonResources.Keywords.ResourceManager.GetString(key);
			if (string.IsNullOrEmpty(text))
				text = Properties.Resources.ResourceManager.GetString(key);
			return string.IsNullOrEmpty(text) ? key : text;
		}
	}
}

namespace WelraVia
{
	/// <summary>
	/// Fixed names used when reading Notes documents.
	/// </summary>
	public static class StaticStrings
	{
		/// <summary>
		/// Name of the item that holds a file attachment of a Notes document; its first value is the
		/// attachment's file name.
		/// </summary>
		public static readonly string fileItemName = "$FILE";
	}
}

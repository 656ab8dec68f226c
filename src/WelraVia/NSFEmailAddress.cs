namespace WelraVia
{
	/// <summary>
	/// One address read from a Notes name item: the display name, the SMTP address when one could
	/// be found (else empty), and the raw text it came from.
	/// </summary>
	public class NSFEmailAddress
	{
		public string Name = "";

		public string Address = "";

		public string DisplayString = "";
	}
}

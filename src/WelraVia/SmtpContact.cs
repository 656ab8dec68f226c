namespace WelraVia
{
	/// <summary>
	/// Element type of an older, unused list of SMTP contacts in SaveData; the map itself is held as
	/// NSSMTPCN rows.
	/// </summary>
	public class SmtpContact
	{
	}
}

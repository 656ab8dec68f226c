namespace WelraVia
{
	/// <summary>
	/// One row of the Notes-name to SMTP map kept by SQLData: a hierarchical Notes name such as
	/// "CN=Jane Doe/O=Acme" and the SMTP address to use for it (empty until the user sets one).
	/// </summary>
	public class NSSMTPCN
	{
		public string cn_address { get; set; } = "";

		public string smtp_address { get; set; } = "";
	}
}

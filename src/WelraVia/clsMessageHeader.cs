using System.Collections.Generic;

namespace WelraVia
{
	/// <summary>
	/// One row of the item list: a mail, calendar entry, document or contact read from a source
	/// database. Every string starts as "" so the display code can test and concatenate it without
	/// null checks, and List_Attachment starts empty.
	/// </summary>
	public class clsMessageHeader
	{
		/// <summary>Running number of the item in its folder.</summary>
		public int no;

		/// <summary>Kind of item: "MAIL", "DOCUMENT", "IMAP", "IPF.Contact" and the like.</summary>
		public string szTYPE = "";

		public string szFrom = "";

		public string szTo = "";

		public string szCc = "";

		public string szBcc = "";

		public string szSubject = "";

		public string szDate = "";

		/// <summary>Attachment state shown in the list, e.g. "Has Attachments".</summary>
		public string szATTSTAT = "";

		public string htmlbody = "";

		public string plainbody = "";

		/// <summary>Calendar fields: place, start and end with their time zones.</summary>
		public string locations = "";

		public string startdate = "";

		public string startdate_timezone = "";

		public string enddate = "";

		public string enddate_timezone = "";

		/// <summary>Files saved from the item, shown in the attachment view.</summary>
		public List<AttachmentList> List_Attachment = new List<AttachmentList>();

		// Contact fields, named as the items of a Notes person document.
		public string AltFullName = "";

		public string AltFullNameLanguage = "";

		public string AltFullNameSort = "";

		public string Anniversary = "";

		public string AreaCodeFromLoc = "";

		public string Assistant = "";

		public string Birthday = "";

		public string BusinessAddress = "";

		public string Categories = "";

		public string CellPhoneNumber = "";

		public string Children = "";

		public string City = "";

		public string Comment = "";

		public string CompanyName = "";

		public string Department = "";

		public string FirstName = "";

		public string Form = "";

		public string FullName = "";

		public string HomeAddress = "";

		public string HomeFAXPhoneNumber = "";

		public string InternetAddress = "";

		public string JobTitle = "";

		public string LastName = "";

		public string Location = "";

		public string MailAddress = "";

		public string MailDomain = "";

		public string MailSystem = "";

		public string Manager = "";

		public string MiddleInitial = "";

		public string MiscPhone1 = "";

		public string MiscPhone2 = "";

		public string MiscPhone3 = "";

		public string NameDisplayPref = "";

		public string OfficeCity = "";

		public string OfficeCountry = "";

		public string OfficeFAXPhoneNumber = "";

		public string OfficePhoneNumber = "";

		public string OfficeState = "";

		public string OfficeStreetAddress = "";

		public string OfficeZIP = "";

		public string PersPager = "";

		public string PhoneNumber = "";

		public string PhoneNumber_6 = "";

		public string ShortName = "";

		public string Spouse = "";

		public string State = "";

		public string StreetAddress = "";

		public string Suffix = "";

		public string Title = "";

		public string WebSite = "";

		public string Zip = "";

		public string country = "";
	}
}

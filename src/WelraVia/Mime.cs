using System;
using System.Collections.Generic;
using System.IO;

namespace WelraVia
{
	/// <summary>
	/// A MIME message (an .eml file) as a tree of MimeEntity, built by the exporters and written
	/// with ToFile, or read back with Parse. Reading and writing are done by MimeKit.
	/// </summary>
	public class Mime
	{
		private MimeEntity _mainEntity = new MimeEntity();

		/// <summary>
		/// The top entity: it carries the message headers and, for a multipart message, the parts.
		/// </summary>
		public MimeEntity MainEntity
		{
			get
			{
				return _mainEntity;
			}
		}

		/// <summary>
		/// Every entity of the message, the main entity first, then the parts depth first.
		/// </summary>
		public MimeEntity[] MimeEntities
		{
			get
			{
				List<MimeEntity> entities = new List<MimeEntity>();
				_mainEntity.Flatten(entities);
				return entities.ToArray();
			}
		}

		/// <summary>
		/// The parts that are attachments: marked "attachment", or carrying a file name.
		/// </summary>
		public MimeEntity[] Attachments
		{
			get
			{
				List<MimeEntity> attachments = new List<MimeEntity>();
				foreach (MimeEntity entity in MimeEntities)
				{
					if (IsAttachment(entity))
					{
						attachments.Add(entity);
					}
				}
				return attachments.ToArray();
			}
		}

		/// <summary>The text of the first text/plain part that is not an attachment, or null.</summary>
		public string BodyText
		{
			get
			{
				return FindBody("text/plain");
			}
		}

		/// <summary>The text of the first text/html part that is not an attachment, or null.</summary>
		public string BodyHtml
		{
			get
			{
				return FindBody("text/html");
			}
		}

		private static bool IsAttachment(MimeEntity entity)
		{
			return !entity.IsMultipart && (entity.ContentDisposition == ContentDisposition_enum.Attachment || entity.ContentDisposition_FileName != null);
		}

		private string FindBody(string mediaType)
		{
			foreach (MimeEntity entity in MimeEntities)
			{
				if (entity.MediaTypeString == mediaType && !IsAttachment(entity))
				{
					return entity.DataText;
				}
			}
			return null;
		}

		/// <summary>
		/// Reads a message file. Header lists, Subject and Date of the main entity are set only
		/// where the file has those headers.
		/// </summary>
		public static Mime Parse(string fileName)
		{
			MimeKit.MimeMessage message = MimeKit.MimeMessage.Load(fileName);
			Mime mime = new Mime();
			MimeEntity main = message.Body != null ? MimeEntity.FromMimeKitEntity(message.Body) : new MimeEntity();
			MimeKit.HeaderList headers = message.Headers;
			main.From = headers.Contains(MimeKit.HeaderId.From) ? ToAddressList(message.From) : null;
			main.To = headers.Contains(MimeKit.HeaderId.To) ? ToAddressList(message.To) : null;
			main.Cc = headers.Contains(MimeKit.HeaderId.Cc) ? ToAddressList(message.Cc) : null;
			main.Bcc = headers.Contains(MimeKit.HeaderId.Bcc) ? ToAddressList(message.Bcc) : null;
			main.Subject = headers.Contains(MimeKit.HeaderId.Subject) ? message.Subject : null;
			if (headers.Contains(MimeKit.HeaderId.Date))
			{
				main.Date = message.Date.LocalDateTime;
			}
			foreach (MimeKit.Header header in headers)
			{
				switch (header.Id)
				{
					case MimeKit.HeaderId.From:
					case MimeKit.HeaderId.To:
					case MimeKit.HeaderId.Cc:
					case MimeKit.HeaderId.Bcc:
					case MimeKit.HeaderId.Subject:
					case MimeKit.HeaderId.Date:
					case MimeKit.HeaderId.MimeVersion:
						break;
					default:
						if (!header.Field.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
						{
							main.Header.Add(header.Field, header.Value);
						}
						break;
				}
			}
			mime._mainEntity = main;
			return mime;
		}

		/// <summary>
		/// Writes the message to a file (created or overwritten). Headers left unset on the main
		/// entity (From, Subject, Date) are left out of the file.
		/// </summary>
		public void ToFile(string fileName)
		{
			MimeKit.MimeMessage message = new MimeKit.MimeMessage();
			MimeEntity main = _mainEntity;
			AddAddresses(message.From, main.From);
			AddAddresses(message.To, main.To);
			AddAddresses(message.Cc, main.Cc);
			AddAddresses(message.Bcc, main.Bcc);
			if (message.From.Count == 0)
			{
				message.Headers.Remove(MimeKit.HeaderId.From);
			}
			if (main.Subject != null)
			{
				message.Subject = main.Subject;
			}
			else
			{
				message.Headers.Remove(MimeKit.HeaderId.Subject);
			}
			if (main.Date != DateTime.MinValue)
			{
				message.Date = new DateTimeOffset(main.Date);
			}
			else
			{
				message.Headers.Remove(MimeKit.HeaderId.Date);
			}
			foreach (KeyValuePair<string, string> field in main.Header)
			{
				if (string.Equals(field.Key.Trim(), "Message-Id", StringComparison.OrdinalIgnoreCase))
				{
					message.Headers.Remove(MimeKit.HeaderId.MessageId);
				}
			}
			main.Header.CopyTo(message.Headers);
			message.Body = main.ToMimeKitEntity(true);
			using (FileStream stream = File.Create(fileName))
			{
				message.WriteTo(stream);
			}
		}

		private static AddressList ToAddressList(MimeKit.InternetAddressList source)
		{
			AddressList list = new AddressList();
			foreach (MimeKit.MailboxAddress mailbox in source.Mailboxes)
			{
				string address = mailbox.Address ?? "";
				// A name that is not an SMTP address was written as one quoted string; unquote it.
				if (address.Length > 1 && address[0] == '"' && address[address.Length - 1] == '"')
				{
					address = MimeKit.Utils.MimeUtils.Unquote(address);
				}
				list.Add(new MailboxAddress(mailbox.Name ?? "", address));
			}
			return list;
		}

		/// <summary>
		/// Adds the mailboxes to a MimeKit list. An address MimeKit does not accept (a Notes name
		/// such as "CN=Jane Doe/O=Acme") is written as one quoted string, so it is kept.
		/// </summary>
		private static void AddAddresses(MimeKit.InternetAddressList target, AddressList source)
		{
			if (source == null)
			{
				return;
			}
			foreach (Address address in source)
			{
				MailboxAddress mailbox = address as MailboxAddress;
				if (mailbox == null || (mailbox.EmailAddress == "" && mailbox.DisplayName == ""))
				{
					continue;
				}
				string name = mailbox.DisplayName;
				try
				{
					target.Add(new MimeKit.MailboxAddress(name, mailbox.EmailAddress));
				}
				catch (MimeKit.ParseException)
				{
					target.Add(new MimeKit.MailboxAddress(name, MimeKit.Utils.MimeUtils.Quote(mailbox.EmailAddress)));
				}
			}
		}
	}
}

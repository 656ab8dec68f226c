using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WelraVia
{
	public enum MediaType_enum
	{
		/// <summary>Any type not named below (read from a parsed message).</summary>
		Unknown = 0,
		Text_plain = 1,
		Text_html = 2,
		Multipart_mixed = 3,
		Application_octet_stream = 4,
	}

	public enum ContentTransferEncoding_enum
	{
		/// <summary>7bit, 8bit, binary or none given: the writer picks a safe one.</summary>
		Unknown = 0,
		Base64 = 1,
		QuotedPrintable = 2,
	}

	/// <summary>
	/// One part of a MIME message. The main entity carries the message headers (From, To, Cc, Bcc,
	/// Date, Subject and extra header fields); a multipart entity holds ChildEntities; any other
	/// entity holds its content, kept decoded in Data. Mime reads and writes these through MimeKit.
	/// </summary>
	public class MimeEntity
	{
		private string _mediaType = "text/plain";

		private string _charset;

		private byte[] _data;

		private readonly MimeEntityCollection _childEntities = new MimeEntityCollection();

		private readonly HeaderFieldCollection _header = new HeaderFieldCollection();

		/// <summary>The header lists are null until set or read from a header that is present.</summary>
		public AddressList From { get; set; }

		public AddressList To { get; set; }

		public AddressList Cc { get; set; }

		public AddressList Bcc { get; set; }

		/// <summary>Null when the entity has no Subject header.</summary>
		public string Subject { get; set; }

		/// <summary>DateTime.MinValue when the entity has no Date header; local time otherwise.</summary>
		public DateTime Date { get; set; } = DateTime.MinValue;

		public MediaType_enum ContentType
		{
			get
			{
				switch (_mediaType)
				{
					case "text/plain": return MediaType_enum.Text_plain;
					case "text/html": return MediaType_enum.Text_html;
					case "multipart/mixed": return MediaType_enum.Multipart_mixed;
					case "application/octet-stream": return MediaType_enum.Application_octet_stream;
					default: return MediaType_enum.Unknown;
				}
			}
			set
			{
				switch (value)
				{
					case MediaType_enum.Text_html: _mediaType = "text/html"; break;
					case MediaType_enum.Multipart_mixed: _mediaType = "multipart/mixed"; break;
					case MediaType_enum.Application_octet_stream: _mediaType = "application/octet-stream"; break;
					default: _mediaType = "text/plain"; break;
				}
			}
		}

		public ContentTransferEncoding_enum ContentTransferEncoding { get; set; }

		public ContentDisposition_enum ContentDisposition { get; set; } = ContentDisposition_enum.NotSpecified;

		/// <summary>The part's file name (Content-Disposition filename, else Content-Type name), or null.</summary>
		public string ContentDisposition_FileName { get; set; }

		public MimeEntityCollection ChildEntities
		{
			get
			{
				return _childEntities;
			}
		}

		/// <summary>Extra header fields, written after the standard ones.</summary>
		public HeaderFieldCollection Header
		{
			get
			{
				return _header;
			}
		}

		internal bool IsMultipart
		{
			get
			{
				return _mediaType.StartsWith("multipart/", StringComparison.Ordinal) || _childEntities.Count > 0;
			}
		}

		internal string MediaTypeString
		{
			get
			{
				return _mediaType;
			}
		}

		/// <summary>
		/// The decoded content; null for a multipart entity and for one that was given no content.
		/// </summary>
		public byte[] Data
		{
			get
			{
				return IsMultipart ? null : _data;
			}
		}

		/// <summary>
		/// The content as text in its charset. Setting it stores the text as UTF-8.
		/// </summary>
		public string DataText
		{
			get
			{
				byte[] data = Data;
				if (data == null)
				{
					return null;
				}
				Encoding encoding = Encoding.UTF8;
				try
				{
					if (!string.IsNullOrEmpty(_charset))
					{
						encoding = Encoding.GetEncoding(_charset);
					}
				}
				catch (ArgumentException)
				{
				}
				return encoding.GetString(data);
			}
			set
			{
				_charset = "utf-8";
				_data = Encoding.UTF8.GetBytes(value ?? "");
			}
		}

		/// <summary>
		/// The content in its Content-Transfer-Encoding (Base64 or quoted-printable), as it stands
		/// in the file.
		/// </summary>
		public byte[] DataEncoded
		{
			get
			{
				byte[] data = Data;
				if (data == null)
				{
					return null;
				}
				MimeKit.ContentEncoding encoding = ToMimeKit(ContentTransferEncoding);
				if (encoding == MimeKit.ContentEncoding.Default)
				{
					return (byte[])data.Clone();
				}
				MimeKit.IO.Filters.IMimeFilter filter = MimeKit.IO.Filters.EncoderFilter.Create(encoding);
				int outIndex;
				int outLength;
				byte[] output = filter.Flush(data, 0, data.Length, out outIndex, out outLength);
				byte[] result = new byte[outLength];
				Buffer.BlockCopy(output, outIndex, result, 0, outLength);
				return result;
			}
		}

		/// <summary>
		/// Takes the file's bytes as the content (an attachment read from disk).
		/// </summary>
		public void DataFromFile(string fileName)
		{
			_data = File.ReadAllBytes(fileName);
			_charset = null;
		}

		private static MimeKit.ContentEncoding ToMimeKit(ContentTransferEncoding_enum encoding)
		{
			switch (encoding)
			{
				case ContentTransferEncoding_enum.Base64: return MimeKit.ContentEncoding.Base64;
				case ContentTransferEncoding_enum.QuotedPrintable: return MimeKit.ContentEncoding.QuotedPrintable;
				default: return MimeKit.ContentEncoding.Default;
			}
		}

		/// <summary>
		/// Builds the MimeKit entity for writing: a multipart with its children, or a part with
		/// content, disposition, file name and transfer encoding. Extra header fields are added to
		/// the part, except on the main entity, whose fields go on the message.
		/// </summary>
		internal MimeKit.MimeEntity ToMimeKitEntity(bool isMain)
		{
			MimeKit.MimeEntity result;
			if (IsMultipart)
			{
				string subtype = _mediaType.StartsWith("multipart/", StringComparison.Ordinal) ? _mediaType.Substring(10) : "mixed";
				MimeKit.Multipart multipart = new MimeKit.Multipart(subtype);
				foreach (MimeEntity child in _childEntities)
				{
					multipart.Add(child.ToMimeKitEntity(false));
				}
				result = multipart;
			}
			else
			{
				MimeKit.MimePart part = new MimeKit.MimePart(MimeKit.ContentType.Parse(_mediaType));
				if (_mediaType.StartsWith("text/", StringComparison.Ordinal))
				{
					part.ContentType.Charset = string.IsNullOrEmpty(_charset) ? "utf-8" : _charset;
				}
				part.Content = new MimeKit.MimeContent(new MemoryStream(_data ?? new byte[0]));
				if (ContentDisposition == ContentDisposition_enum.Attachment || ContentDisposition == ContentDisposition_enum.Inline)
				{
					part.ContentDisposition = new MimeKit.ContentDisposition(ContentDisposition == ContentDisposition_enum.Inline ? MimeKit.ContentDisposition.Inline : MimeKit.ContentDisposition.Attachment);
				}
				if (!string.IsNullOrEmpty(ContentDisposition_FileName))
				{
					part.FileName = ContentDisposition_FileName;
				}
				MimeKit.ContentEncoding encoding = ToMimeKit(ContentTransferEncoding);
				part.ContentTransferEncoding = encoding != MimeKit.ContentEncoding.Default ? encoding : part.GetBestEncoding(MimeKit.EncodingConstraint.SevenBit);
				result = part;
			}
			if (!isMain)
			{
				_header.CopyTo(result.Headers);
			}
			return result;
		}

		/// <summary>
		/// Builds an entity from a parsed MimeKit entity, with its children. The message headers of
		/// the main entity are filled in by Mime.Parse.
		/// </summary>
		internal static MimeEntity FromMimeKitEntity(MimeKit.MimeEntity source)
		{
			MimeEntity entity = new MimeEntity();
			entity._mediaType = source.ContentType.MimeType.ToLowerInvariant();
			if (source.ContentDisposition != null)
			{
				entity.ContentDisposition = source.ContentDisposition.IsAttachment ? ContentDisposition_enum.Attachment : ContentDisposition_enum.Inline;
			}
			MimeKit.Multipart multipart = source as MimeKit.Multipart;
			if (multipart != null)
			{
				foreach (MimeKit.MimeEntity child in multipart)
				{
					entity._childEntities.Add(FromMimeKitEntity(child));
				}
			}
			else
			{
				MemoryStream content = new MemoryStream();
				MimeKit.MimePart part = source as MimeKit.MimePart;
				MimeKit.MessagePart messagePart = source as MimeKit.MessagePart;
				if (part != null)
				{
					entity.ContentDisposition_FileName = part.FileName;
					entity.ContentTransferEncoding = part.ContentTransferEncoding == MimeKit.ContentEncoding.Base64 ? ContentTransferEncoding_enum.Base64
						: part.ContentTransferEncoding == MimeKit.ContentEncoding.QuotedPrintable ? ContentTransferEncoding_enum.QuotedPrintable
						: ContentTransferEncoding_enum.Unknown;
					if (part.Content != null)
					{
						part.Content.DecodeTo(content);
					}
					MimeKit.TextPart textPart = part as MimeKit.TextPart;
					if (textPart != null)
					{
						Encoding encoding;
						textPart.GetText(out encoding);
						entity._charset = encoding.WebName;
					}
				}
				else if (messagePart != null && messagePart.Message != null)
				{
					entity.ContentDisposition_FileName = source.ContentDisposition != null ? source.ContentDisposition.FileName : null;
					messagePart.Message.WriteTo(content);
				}
				entity._data = content.ToArray();
			}
			foreach (MimeKit.Header header in source.Headers)
			{
				// The Content-* fields are already held by the properties above.
				if (!header.Field.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
				{
					entity._header.Add(header.Field, header.Value);
				}
			}
			return entity;
		}

		/// <summary>This entity followed by all entities below it, depth first.</summary>
		internal void Flatten(List<MimeEntity> entities)
		{
			entities.Add(this);
			foreach (MimeEntity child in _childEntities)
			{
				child.Flatten(entities);
			}
		}
	}

	/// <summary>
	/// The child entities of a multipart entity, in order.
	/// </summary>
	public class MimeEntityCollection : IEnumerable<MimeEntity>
	{
		private readonly List<MimeEntity> _items = new List<MimeEntity>();

		public int Count
		{
			get
			{
				return _items.Count;
			}
		}

		/// <summary>
		/// Appends a new, empty entity and returns it for the caller to fill.
		/// </summary>
		public MimeEntity Add()
		{
			MimeEntity entity = new MimeEntity();
			_items.Add(entity);
			return entity;
		}

		internal void Add(MimeEntity entity)
		{
			_items.Add(entity);
		}

		public IEnumerator<MimeEntity> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _items.GetEnumerator();
		}
	}

	/// <summary>
	/// Extra header fields of an entity, in order; a name may occur more than once (Received).
	/// </summary>
	public class HeaderFieldCollection : IEnumerable<KeyValuePair<string, string>>
	{
		private readonly List<KeyValuePair<string, string>> _items = new List<KeyValuePair<string, string>>();

		public int Count
		{
			get
			{
				return _items.Count;
			}
		}

		public void Add(string name, string value)
		{
			_items.Add(new KeyValuePair<string, string>(name, value ?? ""));
		}

		/// <summary>
		/// Adds the fields to a MimeKit header list. A name with spaces around it is written
		/// trimmed; a field whose name is still not a valid header name is left out.
		/// </summary>
		internal void CopyTo(MimeKit.HeaderList headers)
		{
			foreach (KeyValuePair<string, string> field in _items)
			{
				try
				{
					headers.Add(new MimeKit.Header(field.Key.Trim(), field.Value));
				}
				catch (ArgumentException)
				{
				}
			}
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _items.GetEnumerator();
		}
	}
}

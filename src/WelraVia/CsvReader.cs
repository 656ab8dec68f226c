using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WelraVia
{
	/// <summary>
	/// Reads a comma-separated file record by record. Fields may be quoted; a quoted field may hold
	/// commas, line breaks and doubled quotes (""). Lines end in CRLF, LF or CR; blank lines are
	/// skipped. A byte order mark at the start is honoured and not read as text.
	/// </summary>
	public class CsvReader : IDisposable
	{
		private readonly StreamReader _reader;

		private readonly List<string> _fields = new List<string>();

		public CsvReader(string path, Encoding encoding)
		{
			_reader = new StreamReader(path, encoding ?? Encoding.UTF8, true);
		}

		/// <summary>
		/// The fields of the record last read.
		/// </summary>
		public List<string> Fields
		{
			get
			{
				return _fields;
			}
		}

		/// <summary>
		/// Reads the next record into Fields; false at the end of the file.
		/// </summary>
		public bool ReadNextRecord()
		{
			_fields.Clear();
			StringBuilder field = new StringBuilder();
			bool inQuotes = false;
			bool any = false;
			while (true)
			{
				int c = _reader.Read();
				if (c == -1)
				{
					if (any)
					{
						_fields.Add(field.ToString());
					}
					return any;
				}
				if (inQuotes)
				{
					if (c == '"')
					{
						if (_reader.Peek() == '"')
						{
							_reader.Read();
							field.Append('"');
						}
						else
						{
							inQuotes = false;
						}
					}
					else
					{
						field.Append((char)c);
					}
				}
				else if (c == '"')
				{
					inQuotes = true;
					any = true;
				}
				else if (c == ',')
				{
					_fields.Add(field.ToString());
					field.Clear();
					any = true;
				}
				else if (c == '\r' || c == '\n')
				{
					if (c == '\r' && _reader.Peek() == '\n')
					{
						_reader.Read();
					}
					if (any)
					{
						_fields.Add(field.ToString());
						return true;
					}
				}
				else
				{
					field.Append((char)c);
					any = true;
				}
			}
		}

		public void Dispose()
		{
			_reader.Dispose();
		}
	}
}

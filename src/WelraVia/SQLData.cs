using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

namespace WelraVia
{
	/// <summary>
	/// The Notes-name to SMTP-address map, kept in a SQLite file in the user's application-data
	/// folder (WelraVia/WelraVia.sqlite), table CNSMTP with one row per Notes name. The connection
	/// stays open for the life of the program; it is null when the file could not be opened, and
	/// then the list is empty and changes are not kept.
	/// </summary>
	public class SQLData
	{
		public SQLiteConnection sqlite_conn;

		private readonly object _lock = new object();

		/// <summary>
		/// Opens the database, creating the folder, the file and the table on first use.
		/// </summary>
		public void Init()
		{
			try
			{
				string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WelraVia");
				Directory.CreateDirectory(folder);
				SQLiteConnection connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "WelraVia.sqlite"));
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					command.CommandText = "CREATE TABLE IF NOT EXISTS CNSMTP (cn_address TEXT NOT NULL UNIQUE, smtp_address TEXT NOT NULL DEFAULT '')";
					command.ExecuteNonQuery();
				}
				sqlite_conn = connection;
			}
			catch (Exception)
			{
				sqlite_conn = null;
			}
		}

		/// <summary>
		/// All rows, in the order they were added.
		/// </summary>
		public List<NSSMTPCN> GetSTMPCNList()
		{
			List<NSSMTPCN> list = new List<NSSMTPCN>();
			if (sqlite_conn == null)
			{
				return list;
			}
			lock (_lock)
			{
				using (SQLiteCommand command = sqlite_conn.CreateCommand())
				{
					command.CommandText = "SELECT cn_address, smtp_address FROM CNSMTP ORDER BY rowid";
					using (SQLiteDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							NSSMTPCN row = new NSSMTPCN();
							row.cn_address = reader.IsDBNull(0) ? "" : reader.GetString(0);
							row.smtp_address = reader.IsDBNull(1) ? "" : reader.GetString(1);
							list.Add(row);
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Adds a Notes name with its SMTP address; a name already stored is left as it is.
		/// </summary>
		public void AddCNSMTP(NSSMTPCN row)
		{
			Execute("INSERT OR IGNORE INTO CNSMTP (cn_address, smtp_address) VALUES (@cn, @smtp)", row);
		}

		/// <summary>
		/// Sets the SMTP address of a stored Notes name, adding the name if it is not stored yet.
		/// </summary>
		public void EditCNSMTP(NSSMTPCN row)
		{
			if (Execute("UPDATE CNSMTP SET smtp_address = @smtp WHERE cn_address = @cn", row) == 0)
			{
				AddCNSMTP(row);
			}
		}

		private int Execute(string sql, NSSMTPCN row)
		{
			if (sqlite_conn == null || row == null || row.cn_address == null)
			{
				return 0;
			}
			lock (_lock)
			{
				using (SQLiteCommand command = sqlite_conn.CreateCommand())
				{
					command.CommandText = sql;
					command.Parameters.AddWithValue("@cn", row.cn_address);
					command.Parameters.AddWithValue("@smtp", row.smtp_address ?? "");
					return command.ExecuteNonQuery();
				}
			}
		}
	}
}

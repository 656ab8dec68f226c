using System.Collections;
using System.Collections.Generic;

namespace WelraVia
{
	/// <summary>
	/// Base of the entries of an AddressList. Mail headers hold only mailboxes here (group
	/// addresses are flattened into their members when a message is parsed), so every entry can be
	/// cast to MailboxAddress.
	/// </summary>
	public abstract class Address
	{
	}

	/// <summary>
	/// One mailbox of a From, To, Cc or Bcc header: a display name and an address. The address is
	/// kept as given, even when it is a Notes name rather than an SMTP address.
	/// </summary>
	public class MailboxAddress : Address
	{
		private string _displayName;

		private readonly string _emailAddress;

		/// <summary>
		/// A mailbox with no display name: DisplayName is "".
		/// </summary>
		public MailboxAddress(string emailAddress)
			: this("", emailAddress)
		{
		}

		public MailboxAddress(string displayName, string emailAddress)
		{
			_displayName = displayName ?? "";
			_emailAddress = emailAddress ?? "";
		}

		public string DisplayName
		{
			get
			{
				return _displayName;
			}
			set
			{
				_displayName = value ?? "";
			}
		}

		public string EmailAddress
		{
			get
			{
				return _emailAddress;
			}
		}

		public override string ToString()
		{
			return _displayName == "" ? _emailAddress : _displayName + " <" + _emailAddress + ">";
		}
	}

	/// <summary>
	/// The addresses of one header, in order.
	/// </summary>
	public class AddressList : IEnumerable<Address>
	{
		private readonly List<Address> _items = new List<Address>();

		public int Count
		{
			get
			{
				return _items.Count;
			}
		}

		public Address this[int index]
		{
			get
			{
				return _items[index];
			}
		}

		public void Add(Address address)
		{
			if (address != null)
			{
				_items.Add(address);
			}
		}

		public IEnumerator<Address> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _items.GetEnumerator();
		}
	}
}

using System;
using MibeVio.Types;
using remoteclient;

namespace MibeVio.Database
{
	/// <summary>
	/// A database account of a data link (dba, dbo, users or one per NT account), with the NT
	/// accounts that work through it as references.
	/// </summary>
	public class BLEItemDBAccount : BLEItem, IBLEItem
	{
		private BLEItemDataLink dataLink;

		public static BLEItemDBAccount GetInstance(BLEItemDataLink dataLink, string name, string user, string password, enAuthorizationType authorizationType)
		{
			BLEDatabase database = BLEDatabase.GetInstance();
			BLEItemKey key = BLEItem.GetKey(dataLink, name);
			BLEItemDBAccount item = (BLEItemDBAccount)database.GetItem(key);
			if (item == null)
			{
				item = new BLEItemDBAccount(key, dataLink, name);
				database.Register(item);
			}
			item.User				= new BLEItemPropertyString(user);
			item.Password			= new BLEItemPropertyString(password);
			item.AuthorizationType	= authorizationType;
			return item;
		}

		private BLEItemDBAccount(BLEItemKey key, BLEItemDataLink dataLink, string name) : base(key)
		{
			this.dataLink	= dataLink;
			Name			= new BLEItemPropertyString(name);
		}

		public BLEItemDataLink DataLink
		{
			get { return dataLink; }
		}

		public BLEItemPropertyString User { get; private set; }

		public BLEItemPropertyString Password { get; private set; }

		public enAuthorizationType AuthorizationType { get; private set; }

		public static implicit operator DBAccount(BLEItemDBAccount account)
		{
			return account == null ? null : new DBAccount((string)account.User, (string)account.Password, account.AuthorizationType);
		}

		/// <summary>	The account as the XDLO server keeps it, null when it is gone. </summary>
		private IDBAccount GetRemote(IXDLOCOM xdlo)
		{
			IDataLinksGroup group = xdlo.GetDLGroups().Find((string)dataLink.DataLinksGroup.Name);
			IDataLink link = group != null ? group.GetDataLinks().Find((string)dataLink.Name) : null;
			if (link != null)
			{
				IDBAccounts accounts = link.GetDBAccounts();
				for (int i = 1; i <= accounts.Count; i++)
				{
					if (string.Equals(accounts[i].Name, (string)Name, StringComparison.OrdinalIgnoreCase))
						return accounts[i];
				}
			}
			return null;
		}

		/// <summary>
		/// The NT account of that name working through this account: a local reference, or one the
		/// XDLO server holds; null when there is none.
		/// </summary>
		public BLEItemNTAccount Find(string ntAccountName)
		{
			foreach (BLEItemReference reference in References)
			{
				BLEItemNTAccount account = reference.Target as BLEItemNTAccount;
				if (account != null && string.Equals((string)account.Name, ntAccountName, StringComparison.OrdinalIgnoreCase))
					return account;
			}
			IXDLOCOM xdlo = new CDComXDLOClass().GetRemoteXDLO();
			try
			{
				IDBAccount remote = GetRemote(xdlo);
				if (remote != null && remote.IsRefPresent(ntAccountName))
				{
					BLEItemNTAccount account = BLEItemNTAccount.GetInstance(ntAccountName, false, false);
					AddReference(account);
					return account;
				}
			}
			finally
			{
				xdlo.CloseSession();
			}
			return null;
		}

		/// <summary>	Changes the login, password and authorization here and on the XDLO server. </summary>
		public void Update(string user, string password, enAuthorizationType authorizationType)
		{
			User				= new BLEItemPropertyString(user);
			Password			= new BLEItemPropertyString(password);
			AuthorizationType	= authorizationType;

			CDComXDLO dxdlo = new CDComXDLOClass();
			IXDLOCOM xdlo = dxdlo.GetRemoteXDLO();
			IDBAccount remote = GetRemote(xdlo);
			if (remote != null)
			{
				BLEDatabase.history.InfoFormat("Update DBAccount {0} in datalink {1}", Name, dataLink.Name);
				remote.User					= user;
				remote.Password				= password;
				remote.AuthorizationType	= authorizationType;
				dxdlo.Update(xdlo);
			}
			xdlo.CloseSession();
			OnStateChanged();
		}
	}
}

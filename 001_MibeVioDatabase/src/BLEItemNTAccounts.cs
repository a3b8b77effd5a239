using System;
using MibeVio.Types;
using remoteclient;

namespace MibeVio.Database
{
	/// <summary>
	/// The NT accounts granted to a workgroup, or (the instance without workgroup) all NT accounts
	/// known to the console. An NT account belongs to one workgroup, where the XDLO server moves it.
	/// </summary>
	public class BLEItemNTAccounts : BLEItemCollection, IBLEItem
	{
		private BLEItemDataLinksGroup dataLinksGroup;

		/// <summary>	All NT accounts. </summary>
		public static BLEItemNTAccounts GetInstance()
		{
			return GetInstance(null);
		}

		/// <summary>	The NT accounts of the workgroup (all of them for null). </summary>
		public static BLEItemNTAccounts GetInstance(BLEItemDataLinksGroup dataLinksGroup)
		{
			BLEDatabase database = BLEDatabase.GetInstance();
			BLEItemKey key = dataLinksGroup == null ? new BLEItemKey(typeof(BLEItemNTAccounts).FullName) : BLEItem.GetKey(dataLinksGroup, typeof(BLEItemNTAccounts));
			BLEItemNTAccounts item = (BLEItemNTAccounts)database.GetItem(key);
			if (item == null)
			{
				item = new BLEItemNTAccounts(key, dataLinksGroup);
				database.Register(item);
			}
			return item;
		}

		private BLEItemNTAccounts(BLEItemKey key, BLEItemDataLinksGroup dataLinksGroup) : base(key)
		{
			this.dataLinksGroup = dataLinksGroup;
			Name = new BLEItemPropertyString(dataLinksGroup != null ? (string)dataLinksGroup.Name : "NTAccounts");
		}

		public BLEItemDataLinksGroup DataLinksGroup
		{
			get { return dataLinksGroup; }
		}

		public BLEItemNTAccount Find(string name)
		{
			return (BLEItemNTAccount)GetItem(BLEItemNTAccount.GetKey(name));
		}

		public BLEItemNTAccount Add(string name, bool access)
		{
			return Add(name, access, dataLinksGroup != null ? (string)dataLinksGroup.Name : null, false);
		}

		/// <summary>
		/// Grants the NT account (user or NT group) to the workgroup: the XDLO server moves it
		/// there, and it joins this collection and the list of all NT accounts.
		/// </summary>
		public BLEItemNTAccount Add(string name, bool access, string dataLinksGroupName, bool ntgroup)
		{
			BLEItemNTAccount account = BLEItemNTAccount.GetInstance(name, access, ntgroup);
			if (!string.IsNullOrEmpty(dataLinksGroupName))
			{
				CDComXDLO dxdlo = new CDComXDLOClass();
				IXDLOCOM xdlo = dxdlo.GetRemoteXDLO();
				BLEDatabase.history.InfoFormat("NT account {0} in Workgroup {1}", name, dataLinksGroupName);
				xdlo.GetDLGroups().MoveNTAccount(name, dataLinksGroupName);
				dxdlo.Update(xdlo);
				xdlo.CloseSession();
				account.DataLinksGroup = BLEItemDataLinksGroup.GetInstance(dataLinksGroupName);
			}
			AddItem(account);
			if (dataLinksGroup != null)
				GetInstance().AddItem(account);
			return account;
		}
	}

	/// <summary>	An NT account (user or group) granted to a workgroup. </summary>
	public class BLEItemNTAccount : BLEItem, IBLEItem
	{
		public static BLEItemKey GetKey(string name)
		{
			return BLEItem.GetKey(typeof(BLEItemNTAccount), (name ?? "").ToUpperInvariant());
		}

		public static BLEItemNTAccount GetInstance(string name, bool access, bool ntgroup)
		{
			BLEDatabase database = BLEDatabase.GetInstance();
			BLEItemKey key = GetKey(name);
			BLEItemNTAccount item = (BLEItemNTAccount)database.GetItem(key);
			if (item == null)
			{
				item = new BLEItemNTAccount(key, name, access, ntgroup);
				database.Register(item);
			}
			return item;
		}

		private BLEItemNTAccount(BLEItemKey key, string name, bool access, bool ntgroup) : base(key)
		{
			Name		= new BLEItemPropertyString(name);
			Access		= access;
			IsNTGroup	= ntgroup;
		}

		/// <summary>	Write access to the data links. </summary>
		public bool Access { get; set; }

		public bool IsNTGroup { get; private set; }

		public BLEItemDataLinksGroup DataLinksGroup { get; set; }
	}
}

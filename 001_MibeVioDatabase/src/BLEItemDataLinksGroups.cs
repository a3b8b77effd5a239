/*
 * Mirrors the remote XDLO data-links groups in a single collection that the BLEDatabase registry
 * holds, and keeps it in step when groups are created or accounts are moved. GetInstance returns
 * the registered instance or registers a new one, and InitializeCollection fills it from the
 * remote group list. Each group it adds has its DataLinks add and remove events routed to a
 * handler that raises DataLinksGroupChanged. Every remote call opens a session with GetRemoteXDLO
 * and ends with CloseSession, and writes are committed with Update before the session closes.
 */
using System;
using MibeVio;
using MibeVio.Types;
using remoteclient;

namespace MibeVio.Database
{
	public class BLEItemDataLinksGroups: BLEItemCollection, IBLEItem
	{
		public const string ActionDatabaseAddDataLinksGroup = "WorkgroupCreation";

		public event MibeVio.Types.StateChangedHandler DataLinksGroupChanged;

		public static MibeVio.Types.BLEItemKey GetKey()
		{
            // The key is the full type name, so the registry holds at most one of these
            // collections.
            return new MibeVio.Types.BLEItemKey(typeof(BLEItemDataLinksGroups).FullName);
		}

		public static BLEItemDataLinksGroups GetInstance()
		{
			
			BLEDatabase database = BLEDatabase.GetInstance();

			BLEItemKey key = BLEItemDataLinksGroups.GetKey();
			
			BLEItemDataLinksGroups item = (BLEItemDataLinksGroups) database.GetItem(key);
			// A new collection is created and registered only when the registry has none under
			// this key.
			if(item == null)
			{
                item = new BLEItemDataLinksGroups(key);
				database.Register(item);
			}
			return item;
		}

		private BLEItemDataLinksGroups(BLEItemKey key) :base(key)
		{
		}

		protected override bool InitializeCollection ()
		{
			try
			{

				IXDLOCOM	xdlo;

				IDComXDLO dxdlo = new CDComXDLOClass();

				xdlo = dxdlo.GetRemoteXDLO();

				IDataLinksGroups groups = xdlo.GetDLGroups();

				// The remote collection is 1-based: with Count 3 the loop reads groups[1],
				// groups[2] and groups[3].
				for (int i=1;i<= groups.Count;i++)
				{
					BLEItemDataLinksGroup item = BLEItemDataLinksGroup.GetInstance(groups[i].Name);
					// These subscriptions route every link added to or removed from a group into
					// DataLinks_ItemAddedRemoved.
					item.DataLinks.ItemAdded   += new MibeVio.Types.ItemAddedHandler(this.DataLinks_ItemAddedRemoved);
					item.DataLinks.ItemRemoved += new MibeVio.Types.ItemRemovedHandler(this.DataLinks_ItemAddedRemoved);

					AddItem (item);
				}

				xdlo.CloseSession();
			}
			catch(System.Runtime.InteropServices.COMException)
			{
				//Ignore this error since it could be caused by non-supported Database configuration
			}
			// Returns true even after a COMException, so the collection keeps whatever groups were
			// added before the failure.
			return true;
		}

		/// <summary>
		/// The condition type allows this action only in database admin mode.
		/// </summary>
		[BLEAction(BLEItemDataLinksGroups.ActionDatabaseAddDataLinksGroup, typeof(IsDataLinksGroupCreationAllowed))]
		[XDLOPermissionAttribute]
		public BLEItemDataLinksGroup Add(string name)
		{
			BLEDatabase database = BLEDatabase.GetInstance();
			// A duplicate name throws before any remote session is opened.
			if(database.Contains(BLEItem.GetKey(name)))
			{
				throw new BLEDatabaseException(BLEDatabaseExceptions.DataLinksGroupAlreadyExists);
			}

			CDComXDLO dxdlo = new CDComXDLO();

			IXDLOCOM	xdlo = dxdlo.GetRemoteXDLO();
			IDataLinksGroups groups = xdlo.GetDLGroups();

			BLEDatabase.history.InfoFormat("New Workgroup:{0}", name);
			
            // The group is created remotely first, then its local item is wired as in
            // InitializeCollection, and Update commits the remote change.
            groups.AddNew(name);
			BLEItemDataLinksGroup group = BLEItemDataLinksGroup.GetInstance(name);
			group.DataLinks.ItemAdded += new MibeVio.Types.ItemAddedHandler(this.DataLinks_ItemAddedRemoved);
			group.DataLinks.ItemRemoved += new MibeVio.Types.ItemRemovedHandler(this.DataLinks_ItemAddedRemoved);
			
			AddItem (group);

			dxdlo.Update(xdlo);

			xdlo.CloseSession();

			return group;
		}

		private void DataLinks_ItemAddedRemoved(IBLEItem owner, IBLEItem item)
		{
			// Nothing happens without subscribers, and items that are not data links are ignored.
			if(DataLinksGroupChanged != null)
			{
				BLEItemDataLink dataLink = item as BLEItemDataLink;
				if(dataLink == null)
				{
					return;
				}

				DataLinksGroupChanged(dataLink.DataLinksGroup);
			}
		}

		public  BLEItemDataLinksGroup Find (string dataLinksGroupName)
		{
			CheckIsCollectionInitialized();

            return (BLEItemDataLinksGroup)GetItem(BLEItem.GetKey(dataLinksGroupName));
		}

		public bool IsNTUserGrantedToWrite(string NTAccount)
		{
			bool isWrite = false;

			IXDLOCOM	xdlo;

			IDComXDLO dxdlo = new CDComXDLOClass();

			xdlo = dxdlo.GetRemoteXDLO();

			IDataLinksGroups groups = xdlo.GetDLGroups();

			try
			{
				int isWriteMode = groups.IsNTUserGrantedToWrite(NTAccount);

				// The remote call returns 0 for write access; any other value, or an exception,
				// gives false.
				isWrite = 0 == isWriteMode;
			}
			catch
			{
			}

			xdlo.CloseSession();

			return isWrite;
		}

		public BLEItemDataLinksGroup GetLoggedUserDataLinksGroup()
		{
			return GetLoggedUserDataLinksGroup(BLEDatabase.LoggedUserNTAccount);
		}

		public BLEItemDataLinksGroup GetLoggedUserDataLinksGroup(string NTAccountName)
		{
			CheckIsCollectionInitialized();

			IXDLOCOM	xdlo;
            				
			IDComXDLO dxdlo = new CDComXDLOClass();

			xdlo = dxdlo.GetRemoteXDLO();

			IDataLinksGroups groups = xdlo.GetDLGroups();

			try
			{
				// A null result from GetByLoggedNTUser throws on .Name, and the catch turns that
				// failure or any other into a null return.
				string name = groups.GetByLoggedNTUser(NTAccountName).Name;
				
				xdlo.CloseSession();
				
				BLEItemDataLinksGroup group = (BLEItemDataLinksGroup) GetItem(BLEItem.GetKey(name));
				
				return group;
			}
			catch
			{
			}

			xdlo.CloseSession();

			return null;
		}

		/// <summary>
		/// Local collections are changed before the remote move; if the move or Update throws, a
		/// moved account goes back to oldGroup and the exception is rethrown.
		/// </summary>
		public void MoveNTAccount(string user, BLEItemDataLinksGroup oldGroup, BLEItemDataLinksGroup newGroup)
		{
			if(newGroup == null)
			{
				return;
			}

			BLEItemNTAccount account = null;
			if(oldGroup != null)
			{
				account = oldGroup.NTAccounts.Find(user);
			}
			// moved is true only when the account was found in oldGroup, so an account created
			// fresh in newGroup stays there on failure.
			bool moved = account != null;
			if(account != null)
			{
				if(oldGroup != null)
				{
					oldGroup.NTAccounts.RemoveItem(account);
				}
				newGroup.NTAccounts.AddItem(account);
				account.DataLinksGroup = newGroup;
			}
			else
			{
				account = newGroup.AddNTAccount(user, true);
				account.DataLinksGroup = newGroup;
			}

			CDComXDLO dxdlo = new CDComXDLO();

			IXDLOCOM xdlo = dxdlo.GetRemoteXDLO();
			try
			{
				xdlo.GetDLGroups().MoveNTAccount(user, newGroup.Name.ToString());

				dxdlo.Update(xdlo);
			}
			catch
			{
				if(moved)
				{
					newGroup.NTAccounts.RemoveItem(account);
					oldGroup.NTAccounts.AddItem(account);
					account.DataLinksGroup = oldGroup;
				}
				throw;
			}
			finally
			{
				// The session closes whether the move succeeds or throws.
				xdlo.CloseSession();
			}
		}
	}

	public class IsDataLinksGroupCreationAllowed : IBLEActionCondition
	{
		#region IBLEActionCondition Members
		/// <summary>
		/// Used by Add's action attribute, so groups can be created only while the database is in
		/// admin mode.
		/// </summary>
		public bool Check(MibeVio.Types.IBLEItem item)
		{
			BLEDatabase database = BLEDatabase.GetInstance();

			return database.isDBAdminMode;
		}
		#endregion

	}

}

/*
 * Represents one workgroup, which owns two child collections: NT accounts and data links. It is
 * registered in BLEDatabase by name, so every lookup of the same name returns the same object. The
 * "CS" data link gives the connection string and catalog used to read user codes from the users
 * table, and CheckDatabase compares a product's installed model version with the version the
 * product expects. Removal and the delete condition work against the remote data link groups, and
 * IsConfiguredForUser combines the group's accounts with the database accounts under each link.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;

using MibeVio;
using MibeVio.Types;
using remoteclient;

using UMAPILib;

namespace MibeVio.Database
{
	public class BLEItemDataLinksGroup : BLEItemCollection, IBLEItem
	{
		public event ReferenceRemovedHandler ReferenceRemoved;
		#region XDLO Actions
		public const string ActionDatabaseDeleteDataLinksGroup = "DatabaseDeleteDataLinksGroup";
		public const string ActionCheckDatabases = "CheckDatabases";
		#endregion

		/// <summary>
		/// Blocks deleting the group the logged-in user belongs to, unless the database is in admin
		/// mode; the test compares object references, which works because groups are registered
		/// singletons.
		/// </summary>
		public class IsNotMyBLEItemDataLinksGroup: IBLEActionCondition
		{
			#region IBLEActionCondition Members

			public IsNotMyBLEItemDataLinksGroup()
			{
			}
			public bool Check(MibeVio.Types.IBLEItem item)
			{
                BLEItemDataLinksGroup other = (BLEItemDataLinksGroup)item;
                BLEDatabase database = BLEDatabase.GetInstance();
                BLEItemDataLinksGroup current = database.DataLinksGroups.GetLoggedUserDataLinksGroup();

                return (other != current) || database.isDBAdminMode;
			}
			#endregion
		}

		private BLEItemNTAccounts ntAccounts;
		private BLEItemDataLinks dataLinks;

		public static BLEItemDataLinksGroup GetInstance(string name)
		{
			
			BLEDatabase xdlo = BLEDatabase.GetInstance();
			
			BLEItemKey key = BLEItem.GetKey(name);

			BLEItemDataLinksGroup item = (BLEItemDataLinksGroup) xdlo.GetItem(key);
            
			if(item == null)
			{
                item = new BLEItemDataLinksGroup(key, name);
				xdlo.Register(item);
			}
			return item;
		}

		/// <summary>
		/// Both child collections are created through their GetInstance methods and added as child
		/// items, so a group is never without them.
		/// </summary>
		private BLEItemDataLinksGroup(BLEItemKey key, string name) : base(key)
		{
			this.Name = new BLEItemPropertyString(name);
			AddItem (ntAccounts = BLEItemNTAccounts.GetInstance(this));
			AddItem (dataLinks  = BLEItemDataLinks.GetInstance(this));
		}

		public BLEItemNTAccounts NTAccounts
		{
			get
			{
				return ntAccounts;
			}
		}

		public BLEItemDataLinks DataLinks
		{
			get
			{
				return dataLinks;
			}
		}

		/// <summary>
		/// Uses the link named "CS"; if there is none, the result is an empty string, which makes
		/// UMAPIUsers skip the query.
		/// </summary>
		public string XCSConnString
		{
			get
			{
				BLEItemDataLink dataLink = dataLinks.Find ("CS");
				if(dataLink != null)
				{
					return dataLink.ConnectionString;
				}
				else
				{
					return "";
				}
			}
		}

		public string XCSInitialCatalog
		{
			get
			{
				BLEItemDataLink dataLink = dataLinks.Find ("CS");
				if(dataLink != null)
				{
					return dataLink.InitialCatalog;
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Reads the user codes sorted by code. The initial catalog is applied only when it is
		/// non-empty. On any exception, the codes gathered so far are returned, so the result is an
		/// empty array at worst and never null.
		/// </summary>
		public string[] UMAPIUsers
		{
			get
			{
				ArrayList arrayList = new ArrayList();

				DbConnection dbConn = null;
                try
                {
                    string connectionString = XCSConnString;
                    string initialCatalog = XCSInitialCatalog;


                    if (connectionString.Length > 0)
                    {
                        dbConn = UMAPIConnection.CreateAndOpenDbConnection(connectionString, initialCatalog, !string.IsNullOrEmpty(initialCatalog));

                        string command = " SELECT ";
                        command += UMAPILib.Schema.TBL_UMAPI_USERS.COL_USER_CODE;
                        command += " FROM ";
                        command += UMAPILib.Schema.TBL_UMAPI_USERS.Name;
                        command += " ORDER BY ";
                        command += UMAPILib.Schema.TBL_UMAPI_USERS.COL_USER_CODE;

                        DataTable dtUsers = new DataTable("dtUsers");
                        dbConn.CreateDataAdapter(command).Fill(dtUsers);
                        foreach (DataRow row in dtUsers.Rows)
                        {
                            arrayList.Add(row[UMAPILib.Schema.TBL_UMAPI_USERS.COL_USER_CODE].ToString());
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    // The connection is closed only if it was opened.
                    if (dbConn != null && ConnectionState.Open == dbConn.State)
                    {
                        dbConn.Close();
                    }
                }

				string[] users = new string[arrayList.Count];

				arrayList.CopyTo(users);

				return users;
			}
		}

		[BLEAction(BLEItemDataLinksGroup.ActionDatabaseDeleteDataLinksGroup, typeof(IsNotMyBLEItemDataLinksGroup))]
		[XDLOPermissionAttribute]
		public void Remove()
		{

			// Removes the group remotely, deletes the local item, and only then calls Update to
			// send the change before the session is closed.
			CDComXDLO dxdlo = new CDComXDLO();

			IXDLOCOM xdlo = dxdlo.GetRemoteXDLO();

			BLEDatabase database = BLEDatabase.GetInstance();

            xdlo.GetDLGroups().Remove((string)this.Name);

			Delete();
			dxdlo.Update(xdlo);

			xdlo.CloseSession();
		}

		[BLEAction("AddUser")]
		[XDLOPermissionAttribute]
		public BLEItemNTAccount AddNTAccount (string name, bool access)
		{
            return NTAccounts.Add(name, access);
		}

		/// <summary>
		/// Unlike the overload above, this one passes the group name and an NT-group flag to the
		/// accounts collection.
		/// </summary>
		public BLEItemNTAccount AddNTAccount (string name, bool access, bool ntgroup)
		{
			return NTAccounts.Add(name, access, (string)Name, ntgroup);
		}

		[BLEAction(BLEItemDataLinksGroup.ActionCheckDatabases)]
		[XDLOPermissionAttribute]
		public void CheckDatabases ()
		{
		}

		/// <summary>
		/// The connection string and catalog come from CCSCache for the product name, not from this
		/// group's links.
		/// </summary>
		public void CheckDatabase(Product	product)
		{
			CCSCache ccsCache = new CCSCache();

			string connString = ccsCache.GetEx("", product.Name, enRetValueType.enGetConnString);
			string initString = ccsCache.GetEx("", product.Name, enRetValueType.enGetInitialCatalog);

			try
			{
				DbConnection conn = UMAPIConnection.CreateAndOpenDbConnection(connString, initString, true);


				string command  = "SELECT PROPERTIES FROM ";
                       command += UMAPILib.Schema.TBL_XL_CONFIGURATION.Name;
                       // In LIKE, '_' matches any single character, so the pattern matches any
                       // APPLICATION value that starts with the upper-cased prefix followed by at
                       // least one character; only the first row read is used.
                       command += " WHERE APPLICATION LIKE '"+product.ModelPrefix.ToUpper()+"_%'";

                // CloseConnection makes reader.Close also close the connection.
                DbDataReader reader = conn.CreateCommand(command).ExecuteReader(CommandBehavior.CloseConnection);

				string actualModelVersion = null;
				if(reader.Read ())
				{
					actualModelVersion = reader.GetString (0);
				}
				reader.Close();

				if(actualModelVersion == null)
				{
					BLEDatabase.history.InfoFormat ("The model {0} isn't installed", product.ModelPrefix);
					throw new BLEDatabaseException (BLEDatabaseExceptions.DatabaseNotValid, product.FriendlyName);
				}
				else
				{
					BLEDatabase.history.InfoFormat ("Model Current Version:{0}, Expected Version:{1}", actualModelVersion, product.ExpectedModelVersion);

					// The versions must be equal, ignoring case; any other value, older or newer,
					// raises DatabaseNotUpToDate.
					if(new System.Collections.CaseInsensitiveComparer().Compare (actualModelVersion, product.ExpectedModelVersion) != 0)
					{
						throw new BLEDatabaseException (BLEDatabaseExceptions.DatabaseNotUpToDate, 
							product.FriendlyName,
							Application.ProductVersion,
							actualModelVersion,
							product.ExpectedModelVersion,
							"\n"
							);
					}
				}

			}
			catch(DbException)
			{
				throw;
			}
		}

		/// <summary>
		/// An empty group is never configured, and a user listed directly in NTAccounts always is.
		/// Otherwise, every link must have a database account that finds the user's name; for
		/// example, with two links where only the first matches, the result is false.
		/// </summary>
		public bool IsConfiguredForUser(BLEItemNTAccount _nta)
		{
			if(dataLinks.Count == 0)
			{
				return false;
			}
            if(NTAccounts.Contains(_nta.Key))
            {
                return true;
            }
			foreach(BLEItemDataLink link in dataLinks)
			{
				if(link.Count == 0)
				{
					return false;
				}
				bool configured = false;
				foreach(BLEItemDBAccount account in link)
				{
					if(account.Find(_nta.Name.ToString()) != null)
					{
						configured = true;
						break;
					}
				}
				if(!configured)
				{
					return false;
				}
			}
			return true;
		}

        #region IBLEItem Members

        /// <summary>
        /// Passes the removed reference on to subscribers, if any.
        /// </summary>
        public void ProcessReferenceRemoved(BLEItemReference _ref)
        {
            if (ReferenceRemoved != null)
                ReferenceRemoved(_ref);
        }
        #endregion

    }
}

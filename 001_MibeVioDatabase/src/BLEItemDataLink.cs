/*
 * Represents one named data link inside a data-links group as a registered item whose children are
 * database accounts, and keeps its local database properties in step with a remote configuration
 * object. Instances come only from the two static GetInstance overloads, which look the key up in
 * the BLEDatabase singleton first and register a new item only when none is found. Most members
 * open their own remote session through CDComXDLOClass.GetRemoteXDLO, find the matching link with
 * GetDataLink, read or change it, call Update on the COM object after a change, and close the
 * session. The accounts named "dba", "dbo" and "users" feed the DBA, DBO and User slots of the
 * database properties, which DBProperties refreshes from the child items on every read. Server
 * version and database factory are resolved lazily, first from stored properties and then by
 * opening a connection.
 */
using System;
using MibeVio.Types;
using log4net;
using remoteclient;
using System.Collections;
using System.Reflection;
using UMAPILib;
using System.Data.Common;
using System.Data.SqlClient;

namespace MibeVio.Database{
	/// <summary>
	/// Summary description for BLEItemDataLink.
	/// </summary>
	public class BLEItemDataLink : BLEItemCollection, IBLEItem
	{

		/// <summary>
		/// Raised once for each text message forwarded through messageHandler while a model
		/// operation or product data import is running.
		/// </summary>
		public event MessageHandler Message;

		/// <summary>
		/// Class logger for errors; informational entries about changes go to BLEDatabase.history
		/// instead.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Constants

		/// <summary>
		/// Action names used by the BLEAction attributes on the methods of the same purpose below.
		/// </summary>
		public const string ActionDatabaseDeleteDataLink	= "DatabaseDeleteDataLink";
		public const string ActionDatabaseUpdateDataLink	= "DatabaseUpdateDataLink";
		public const string ActionDatabaseAddDBAccount		= "DatabaseAddDBAccount";
		public const string ActionDatabaseUpdateDsnName		= "DatabaseUpdateDsnName";
		public const string ActionCheckDatabase				= "CheckDatabase";

		#endregion

		#region Class Attributes

		/// <summary>
		/// Owning collection; supplies the group name used to locate the remote link, and is
		/// rebuilt in place by the three-argument UpdateDatalinkProperties.
		/// </summary>
		BLEItemDataLinks	dataLinks;

		#endregion

		#region Instance Attributes

		Provider			provider;
		Product				product;
		/// <summary>
		/// Stays null until DatabaseFactory or GetDatabaseFactory resolves it, unless the factory
		/// constructor or the setter supplies it.
		/// </summary>
		DatabaseFactory		databaseFactory			= null;
		/// <summary>
		/// Shared connection settings whose DBA, DBO and User slots are filled by AddItem and
		/// DBProperties; public so UpdateDatalinkProperties can replace it on a sibling item.
		/// </summary>
		public	DatabaseProperties	databaseProperties;

		#endregion

		#region Public Methods
        /// <summary>
        /// Returns the item already registered under the key built from dataLinks and name, in
        /// which case the passed provider and properties are ignored; otherwise constructs a new
        /// item and registers it, so a second call with the same name yields the first object
        /// unchanged.
        /// </summary>
        public static BLEItemDataLink GetInstance(BLEItemDataLinks dataLinks, string name, Provider provider, DatabaseProperties databaseProperties)
        {
            BLEDatabase database = BLEDatabase.GetInstance();
            BLEItemKey key = BLEItem.GetKey(dataLinks, name);
            BLEItemDataLink dataLink = (BLEItemDataLink)database.GetItem(key); 

            if (dataLink == null)
            {
                dataLink = new BLEItemDataLink(key, dataLinks, name, provider, databaseProperties);           
                database.Register(dataLink);
            }

            return dataLink;
        }

		
		/// <summary>
		/// With a blank server version, matches the provider by the link's provider name, fills
		/// properties from the link and delegates to the name overload; otherwise finds the product
		/// by the link name and a factory by provider name and version, returning null without
		/// registering when no factory matches. Every exception is wrapped in BLEDatabaseException.
		/// </summary>
		public static BLEItemDataLink GetInstance(BLEItemDataLinks dataLinks, IDataLink dataLink)
		{
			try
			{
                string serverVersion = dataLink.ServerVersion;
                if(String.IsNullOrWhiteSpace(serverVersion))
                {
                    Provider provider = (Provider) BLEItemDataLinks.AvailableProviders.Find(new FindByName(dataLink.Provider));
                    DatabaseProperties databaseProperties = provider.NewDatabaseProperties;
                    SetDatabaseProperties(databaseProperties, dataLink);
                    return GetInstance(dataLinks, dataLink.Name, provider, databaseProperties);
                }
                else
                {
                    String  dataLinkName = dataLink.Name;
			
				    BLEDatabase database = BLEDatabase.GetInstance();
				    BLEItemKey  key = BLEItem.GetKey(dataLinks, dataLinkName);
				    // An existing registered item wins, so the remote values are applied only when
				    // a new item is about to be created.
				    BLEItemDataLink result = (BLEItemDataLink) database.GetItem(key);

				    if(result == null)
				    {
					    Product	    product 	    = (Product) BLEItemDataLinks.Products.Find(new FindByName(dataLinkName));
					    DatabaseFactory databaseFactory = (DatabaseFactory) product.AvailableDatabaseFactories.Find(new FindDatabaseFactory(dataLink.Provider, serverVersion));
					
                        if(databaseFactory != null)
					    {						
						    // The values go into the factory's own properties object, which the
						    // constructor then adopts, so item and factory share one object.
						    SetDatabaseProperties(databaseFactory.DatabaseProperties, dataLink);						
						    result = new BLEItemDataLink(key, dataLinks, product, databaseFactory);
						    database.Register(result);
					    }
				    }

				    return result;
                }
			}
			catch(Exception e)
			{
                throw new BLEDatabaseException(e);
            }			
        }
		
		#endregion

		#region Constructors

		/// <summary>
		/// Looks the product up by the link name; the factory is left null for lazy resolution.
		/// </summary>
		private BLEItemDataLink(BLEItemKey key, BLEItemDataLinks dataLinks, string name, Provider provider, DatabaseProperties databaseProperties) : base(key)
		{		
			Name				= new BLEItemPropertyString(name);
			this.dataLinks		= dataLinks;
			this.databaseProperties	= databaseProperties;
			this.provider		= provider;
			product				= (Product) BLEItemDataLinks.Products.Find(new FindByName(name));
		}

		/// <summary>
		/// Takes name, properties and provider from the product and factory, so the factory is
		/// known from the start.
		/// </summary>
		private BLEItemDataLink(BLEItemKey key, BLEItemDataLinks dataLinks, Product product, DatabaseFactory factory) : base(key)
		{		
			Name				= new BLEItemPropertyString(product.Name);
			this.dataLinks		= dataLinks;
			databaseFactory		= factory;
			databaseProperties	= factory.DatabaseProperties;
			provider			= factory.Provider;
			this.product		= product;
		}

		/// <summary>
		/// Copies data source, catalog, extra parameters and server version; only MSSQL properties
		/// also receive the ODBC and availability-group flags.
		/// </summary>
		private static void SetDatabaseProperties(DatabaseProperties databaseProperties, IDataLink dataLink)
		{
			databaseProperties.Datasource			= dataLink.DataSource;		
			databaseProperties.InitialCatalog		= dataLink.InitCatalog;
		    databaseProperties.ExtraParameters		= dataLink.ExtraParameters;
			databaseProperties.ServerVersion		= dataLink.ServerVersion;
			if(databaseProperties is DatabasePropertiesMSSQL)
            {
				(databaseProperties as DatabasePropertiesMSSQL).IsODBCConnection = dataLink.IsODBC;
				(databaseProperties as DatabasePropertiesMSSQL).IsAvailabilityGroup = dataLink.IsAvailabilityGroup;
            }
		}

		#endregion

		#region BLEItemCollection Members

		/// <summary>
		/// Loads the child accounts from the remote link; the COM collection is indexed from 1 to
		/// Count. When the link is not found nothing is added and the method still returns true.
		/// </summary>
		protected override bool InitializeCollection()
		{
			IXDLOCOM xdlo = new CDComXDLOClass().GetRemoteXDLO();
            IDataLink dataLink = GetDataLink(xdlo);
			if(dataLink!=null)
			{
                IDBAccounts DBAccounts = dataLink.GetDBAccounts();
				for(int dbAccIndex = 1; dbAccIndex <= DBAccounts.Count; dbAccIndex++)
				{
					IDBAccount DBAccount = DBAccounts[dbAccIndex];
					AddItem(DBAccount);
				}
			}
			xdlo.CloseSession();
			
			return true;
		} 
		
		/// <summary>
		/// Wraps the remote account as an item and adds it; a name equal to "dba" or "dbo" ignoring
		/// case (for example "DBO") also fills the matching slot of the properties, while any other
		/// name, "users" included, is only added.
		/// </summary>
		private BLEItemDBAccount AddItem(IDBAccount DBAccount)
		{
				BLEItemDBAccount dbAccItem = BLEItemDBAccount.GetInstance(this, DBAccount.Name, DBAccount.User, DBAccount.Password, DBAccount.AuthorizationType);
				base.AddItem(dbAccItem);
				if(new System.Collections.CaseInsensitiveComparer().Compare(DBAccount.Name,"dba")==0)
				{
					databaseProperties.DBA = dbAccItem;			
				}
				else if(new System.Collections.CaseInsensitiveComparer().Compare(DBAccount.Name,"dbo")==0)
				{
					databaseProperties.DBO = dbAccItem;			
				}				
				return dbAccItem;
		}		

		#endregion

		#region Properties
		public Product	Product
		{
			get {return product;}
		}

		/// <summary>
		/// The setter changes the local field first, then writes the provider name and ODBC driver
		/// to the remote link and commits; if the link is not found only the local field changes.
		/// </summary>
		public Provider Provider
		{
			get {return provider;}
			set
			{
				provider						= value;
				CDComXDLO	comXdlo				= new CDComXDLOClass();
				IXDLOCOM	xdlo				= comXdlo.GetRemoteXDLO();
				IDataLink   dataLink			= GetDataLink(xdlo);
				if(dataLink!=null)
				{
					dataLink.Provider			= provider.Name;
					dataLink.ODBCDriver			= provider.ODBCDriver;
					comXdlo.Update(xdlo);
				}
				xdlo.CloseSession();
			}
		}

		public string InitialCatalog
		{
			get {return databaseProperties.InitialCatalog;}
		}

		/// <summary>
		/// Reads through DBProperties, which refreshes the account slots and can load the child
		/// collection via Find, whereas InitialCatalog reads the field directly.
		/// </summary>
		public string DataSource
		{
			get {return DBProperties.Datasource;}
		}
		
		public	BLEItemDataLinksGroup	DataLinksGroup
		{
			get {return dataLinks.DataLinksGroup;}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Removes the link from the remote group and deletes this item locally only when the group
		/// is found; Update and CloseSession run either way.
		/// </summary>
		[BLEAction(ActionDatabaseDeleteDataLink)]
		[XDLOPermission]
        public void Remove()
		{
            CDComXDLO comXdlo = new CDComXDLOClass();
			IXDLOCOM xdlo	= comXdlo.GetRemoteXDLO();
			IDataLinksGroup	dataLinksGroup = xdlo.GetDLGroups().Find((string) DataLinksGroup.Name);

			if(dataLinksGroup != null)
			{
				dataLinksGroup.GetDataLinks().Remove((string) Name);
				base.Delete();
			}

			comXdlo.Update(xdlo);
			xdlo.CloseSession();
		}

		/// <summary>
		/// Rejects an existing name with BLEDatabaseException before touching the remote object,
		/// then creates the account remotely (name as key, the DBAccount's name as user), adds it
		/// locally through AddItem and commits. Returns null when the remote link or its account
		/// list is not found.
		/// </summary>
		[BLEAction(ActionDatabaseAddDBAccount)]
		[XDLOPermission]
        public BLEItemDBAccount Add(string name, DBAccount dbAccount)
		{
            BLEItemDBAccount result = null;

            BLEDatabase database    = BLEDatabase.GetInstance();

            if (base.Contains(BLEItem.GetKey(this, name)))
            {
                log.ErrorFormat("The DBAccount {0} already exists in the datalink {1} collection", name, Name);
                throw new BLEDatabaseException(__BLEDatabaseExceptions._DBAccountAlreadyExists);
            }

			CDComXDLO comXdlo               = new CDComXDLOClass();
			IXDLOCOM xdlo                   = comXdlo.GetRemoteXDLO();
			IDataLink dataLink              = GetDataLink(xdlo);
			if(dataLink!=null)
			{                			
                IDBAccounts dBAccounts      = dataLink.GetDBAccounts();
				if(dBAccounts != null)
				{
					BLEDatabase.history.InfoFormat("New DBAccount {0} in datalink {1}", name, Name);
					IDBAccount dBAccount              = dBAccounts.AddNew(name, 
											  dbAccount.Name,
											  dbAccount.Password,
											  dbAccount.AuthorizationType );
							
                    result = AddItem(dBAccount);
					comXdlo.Update(xdlo);
				}
            }
            try
            {
                // Only Windows-authenticated accounts other than dba, dbo and users get a database
                // user; the comparison is ordinal, unlike the case-insensitive one in AddItem, and
                // any exception from this step is discarded.
                if (enAuthorizationType.enAuthtypeWindows == dbAccount.AuthorizationType && "dba" != name && "dbo" != name && "users" != name)
                {
                    AddDatabaseUser(result, null);
                }
            }
            catch (Exception)
            {
            }
            xdlo.CloseSession();

			return result;
		}

        /// <summary>
        /// Runs a model operation against the refreshed properties, forwarding its messages only
        /// for the duration of the call; afterwards adds a "users" account when none exists and
        /// links it to the "XRTUsers" NT account when both are found.
        /// </summary>
        public void Execute(ModelOperation modelOperation, bool transaction)
		{         
			BLEDatabase.history.InfoFormat("Execute operation {0}", modelOperation.GetType().Name);
				
			// Delegate equality compares target and method, so the new delegate removed in the
			// finally block detaches exactly this one.
			modelOperation.Message += new MessageHandler(new MessageHandler(this.messageHandler));
			try
			{
                // ConnectionString opens its own remote session, so this step and the next use two
                // sessions in turn.
                DBProperties.ConnectionString = ConnectionString;                
                IXDLOCOM xdlo = new CDComXDLOClass().GetRemoteXDLO();
                IDataLink dataLink = GetDataLink(xdlo);
                if (dataLink != null)
                {
                    IDBAccounts DBAccounts = dataLink.GetDBAccounts();
                    for (int i = 1; i <= DBAccounts.Count; i++)
                    {
                        // Copies name, password and authorization type from each remote account
                        // into the DBAccount that DBProperties returns for that name; names
                        // without a match are skipped.
                        DBAccount DBAccount = DBProperties.GetUser(DBAccounts[i].Name);
                        if (DBAccount != null)
                        {
                            DBAccount.Name = DBAccounts[i].Name;
                            DBAccount.Password = DBAccounts[i].Password;
                            DBAccount.AuthorizationType = DBAccounts[i].AuthorizationType;
                        }
                    }
                }

				modelOperation.Execute(transaction, DBProperties);

                // Reached only when Execute did not throw; Find loads the child collection if
                // needed.
                if (Find("users") == null)
                {
                    BLEItemDBAccount dbuser = Add("users", DBProperties.User);
                    BLEItemNTAccount ntuser = BLEItemNTAccounts.GetInstance().Find("XRTUsers");
                    if (ntuser != null && dbuser != null) dbuser.AddReference(ntuser);
                }
                xdlo.CloseSession();
            }
			catch(Exception)
			{
				throw;
			}
			finally
			{
				modelOperation.Message -= new MessageHandler(new MessageHandler(this.messageHandler));
			}
		}
		

		/// <summary>
		/// Resolving DatabaseFactory here may open a connection to learn the server version before
		/// the import starts.
		/// </summary>
		public void ImportProductData(ProductData productData, bool transaction)
		{
			productData.Message += new MessageHandler(new MessageHandler(this.messageHandler));
			try
			{
				productData.Import(DatabaseFactory, DBProperties, transaction);
			}
			catch(Exception)
			{
				throw;
			}
			finally
			{
				productData.Message -= new MessageHandler(new MessageHandler(this.messageHandler));
			}
		}

		/// <summary>
		/// Forwards to subscribers of Message and does nothing when there are none.
		/// </summary>
		private void messageHandler(String message)
		{		
			if(Message != null)
				Message(message);
		}

		/// <summary>
		/// Asks the remote link for a connection string for the logged-in NT account; null when the
		/// link is not found. The DBA, DBO and ODBC variants below follow the same pattern.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				String result = null;
				IXDLOCOM xdlo = new CDComXDLOClass().GetRemoteXDLO();
                IDataLink dataLink = GetDataLink(xdlo);
                if (dataLink != null)
                {                			
                    result = dataLink.GetConnStr(BLEDatabase.LoggedUserNTAccount);
                }
                xdlo.CloseSession();
				return result;
			}			
		}

		public string ConnectionStringDBA
		{
			get
			{
				String result = null;
				IXDLOCOM xdlo = new CDComXDLOClass().GetRemoteXDLO();
                IDataLink dataLink = GetDataLink(xdlo);
                if (dataLink != null)
                {                			
                    result = dataLink.GetConnStrDBA();
                }
                xdlo.CloseSession();
                return result;
			}						
		}

		public string ConnectionStringDBO
		{
			get
			{
				String result = null;
				IXDLOCOM xdlo = new CDComXDLOClass().GetRemoteXDLO();
                IDataLink dataLink = GetDataLink(xdlo);
                if (dataLink != null)
                {
                    result = dataLink.GetConnStrDBO();
                }
                xdlo.CloseSession();
                return result;
			}						
		}

        public string ODBCConnectionString
        {
			get
			{
				String result = null;
				IXDLOCOM xdlo = new CDComXDLOClass().GetRemoteXDLO();
                IDataLink dataLink = GetDataLink(xdlo);
                if (dataLink != null)
                {
                    result = dataLink.GetDSNCS(BLEDatabase.LoggedUserNTAccount);
                }
                xdlo.CloseSession();
                return result;
			}
        }

		/// <summary>
		/// Returns the stored version when it is not blank; otherwise tries a connection with the
		/// DBA string, then with the DBO string, and the first one that opens supplies the version;
		/// null when both fail.
		/// </summary>
		private string ServerVersion
		{
			get
			{			
				if(!string.IsNullOrWhiteSpace(databaseProperties.ServerVersion))
				{
					return databaseProperties.ServerVersion;
				}				
				try
				{
					DbConnection conn = UMAPIConnection.CreateAndOpenDbConnection(ConnectionStringDBA, "", false);
					// Assigning through the setter rather than the field also writes the version
					// to the remote link, so later calls need no connection.
					ServerVersion = conn.ServerVersion;
					conn.Close();
					return databaseProperties.ServerVersion;
				}
				catch
				{
				}
				try
				{
					DbConnection conn = UMAPIConnection.CreateAndOpenDbConnection(ConnectionStringDBO, "", false);
					ServerVersion = conn.ServerVersion;
					conn.Close();
					return databaseProperties.ServerVersion;
				}
				catch
				{
				}
				return null;
			}
			// Does nothing when the value equals the stored one; otherwise updates the local
			// properties and, if the link is found, the remote link.
			set
			{				
				if(value != databaseProperties.ServerVersion)
				{
					databaseProperties.ServerVersion = value;

					CDComXDLO	comXdlo				= new CDComXDLOClass();
					IXDLOCOM	xdlo				= comXdlo.GetRemoteXDLO();
					IDataLink   dataLink			= GetDataLink(xdlo);
					if(dataLink!=null)
					{
						dataLink.ServerVersion			= value;						
						comXdlo.Update(xdlo);
					}
					xdlo.CloseSession();	
				}
			}                                
		}

		/// <summary>
		/// Like ServerVersion, but first tries a connection string built by the provider from the
		/// given account, and falls back to the DBA and DBO attempts of ServerVersion when that
		/// fails.
		/// </summary>
		private string GetServerVersion(DBAccount dbAccount)
		{
			if(!string.IsNullOrWhiteSpace(databaseProperties.ServerVersion))
			{
				return databaseProperties.ServerVersion;
			}
			try
			{
				DbConnection conn = UMAPIConnection.CreateAndOpenDbConnection(Provider.BuildConnectionString(databaseProperties, dbAccount), "", false);
				ServerVersion = conn.ServerVersion;
				conn.Close();
				return databaseProperties.ServerVersion;
			}
			catch
			{
			}			
			return ServerVersion;
		}

        /// <summary>
        /// Cached after the first successful lookup; when no server version can be found the field
        /// stays null and the next read tries again. The factory is chosen from the product's list
        /// by provider object and version.
        /// </summary>
        public DatabaseFactory DatabaseFactory
        {
            get 
            {
                if (databaseFactory == null)
                {
					string serverVersion = ServerVersion;
					if(serverVersion != null)
					{
	                    databaseFactory = (DatabaseFactory) product.AvailableDatabaseFactories.Find(new FindDatabaseFactory(provider, serverVersion));
	                }				
                }
                return databaseFactory;
            }
            set {databaseFactory = value;}
        }

		/// <summary>
		/// Shares the same cache as DatabaseFactory but learns the version through the given
		/// account.
		/// </summary>
		public DatabaseFactory GetDatabaseFactory(DBAccount dbAccount)
        {
            if (databaseFactory == null)
            {
                string serverVersion = GetServerVersion(dbAccount);
				if(serverVersion != null)
				{				
				 	databaseFactory = (DatabaseFactory)product.AvailableDatabaseFactories.Find(new FindDatabaseFactory(provider, serverVersion));
					// When the current provider is ProviderMSSQLServer and the chosen factory uses
					// ProviderSQLServer2005Native, the Provider setter adopts the factory's
					// provider and persists it to the remote link.
					if (provider.GetType().Equals(typeof(ProviderMSSQLServer)) && databaseFactory.Provider.GetType().Equals(typeof(ProviderSQLServer2005Native)))
					{
						Provider = databaseFactory.Provider;
					}
				}
            }
            return databaseFactory;
        }

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal, for example a'b
		/// becomes a''b; null becomes an empty string.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Asks the factory to check the properties and build the model operation for the product's
		/// model prefix and catalog; when the operation has scripts, marks each one by whether the
		/// audit table records it as already run.
		/// </summary>
		public ModelOperation GetModelOperationToBeExecuted()
		{
			DatabaseFactory databaseFactory = DatabaseFactory;
			ModelOperation modelOperation = null;
            if (databaseFactory != null)
            {
                databaseFactory.CheckDatabaseProperties(ConnectionString, databaseProperties);
                modelOperation = databaseFactory.CheckModel(ConnectionString, Product.ModelPrefix, InitialCatalog);
            }
			if (modelOperation != null && modelOperation.Scripts!=null)
			{				
				CCSCacheClass cache = new CCSCacheClass();
				// Reads the "CS" cache entry twice, once requested as a string for the workgroup
				// and once as the connection string for the audit query.
				String workgroup = cache.GetEx("", "CS", enRetValueType.enRetValueAsString);
				String ODBCCStr = cache.GetEx("", "CS");			
				cache.Close();									
				
				DbConnection conn = UMAPIConnection.CreateAndOpenDbConnection(ODBCCStr, "", false);
				DbCommand cmd = conn.CreateCommand();
				foreach(Script script in modelOperation.Scripts)
				{
					// Every script starts as not executed, so names without the product prefix
					// always stay false.
					script.WasExecuted = false;
						
					// Case-insensitive prefix test: with prefix ABC, abc_001.sql is checked and
					// ABCX.sql is not.
					if (script.FileName.StartsWith(Product.ModelPrefix+"_", StringComparison.InvariantCultureIgnoreCase))
					{						
						// The product text, workgroup and file name are quoted through
						// EscapeSqlLiteral, and the file name is matched anywhere in DESCRIPTION
						// through LIKE '%…%'.
						cmd.CommandText = "SELECT COUNT(*) AS CNT FROM UM_AUDIT WHERE EVENTSTATUS = 0 AND SOURCE = '"+EscapeSqlLiteral(Product != null ? Product.ToString() : null)+"' AND WORKGROUP='"+EscapeSqlLiteral(workgroup)+"' AND CATEGORY = 'Database' AND DESCRIPTION LIKE '%"+EscapeSqlLiteral(script.FileName)+"%'";
						
						DbDataReader reader = cmd.ExecuteReader();
						// The count is turned to text and parsed; any value above zero means a
						// matching audit row with status 0 exists.
						if (reader.Read() && int.Parse(reader.GetValue(0).ToString())>0)
						{
							script.WasExecuted = true;
						}
						reader.Close();
					}						
				}
				cmd.Dispose();
				conn.Close();
				conn.Dispose();
			}
			return modelOperation;
		}

		/// <summary>
		/// Reads the model version through the product using the DBO connection string.
		/// </summary>
		public string ModelVersion
		{
			get
			{
				return Product.GetModelVersion(ConnectionStringDBO, InitialCatalog);
			}
		}

        /// <summary>
        /// Walks group, link list and link, checking each step for null, and returns the link's
        /// IsClientDBO flag, or false when any lookup fails.
        /// </summary>
        public bool IsDBO()
		{
			bool result = false;
			IXDLOCOM xdlo = new CDComXDLOClass().GetRemoteXDLO();
            if(xdlo != null)
            {			
                IDataLinksGroups dataLinksGroups = xdlo.GetDLGroups();                
                if (dataLinksGroups != null)
                {                    
                    IDataLinksGroup dataLinksGroup = dataLinksGroups.Find((DataLinksGroup.Name).ToString());
                    if (dataLinksGroup != null)
                    {                        
                        IDataLinks dataLinks = dataLinksGroup.GetDataLinks();
                        if (dataLinks != null)
                        {                            
                            IDataLink dataLink = (IDataLink) dataLinks.Find(Name.ToString());
                            if (dataLink != null)
							{
                                result = dataLink.IsClientDBO;
							}
                        }
                    }
                }
            }
			xdlo.CloseSession();
			return result;
		}

        /// <summary>
        /// Loads the child accounts on first use, then looks the name up by key; returns null when
        /// it is missing.
        /// </summary>
        public BLEItemDBAccount Find(string dbAccountName)
        {
            CheckIsCollectionInitialized();
            return (BLEItemDBAccount)this[BLEItem.GetKey(this, dbAccountName)];
        }

		/// <summary>
		/// Works only when DBProperties has both DBO and DBA. Temporarily sets User to the account
		/// itself for Windows authentication, or else to a DBMS-authenticated account named after
		/// the NT account with an empty password, calls CreateUser and restores the previous User.
		/// The swap is made on the shared properties object.
		/// </summary>
		public void AddDatabaseUser(BLEItemDBAccount dbAccount, BLEItemNTAccount ntAccount)
		{                                    
            DatabaseProperties props = DBProperties;
			if(props != null && props.DBO != null && props.DBA != null)
			{	
				DBAccount oldUser = props.User;			
				if(dbAccount.AuthorizationType == enAuthorizationType.enAuthtypeWindows)
				{
					props.User = dbAccount;
				}
				else
				{
					props.User = new  DBAccount((string)ntAccount.Name, "", enAuthorizationType.enAuthtypeDBMS);						
				}
				try
				{
                    DatabaseFactory.CreateUser(props, dbAccount, ntAccount!=null?(string)ntAccount.Name:"");
				}
				catch
				{						
					//Utilizador ja pertence à base de dados
				}
				props.User = oldUser;				
			}
		}
		#endregion

        /// <summary>
        /// On every read, copies user, password and authorization type from the "dbo", "dba" and
        /// "users" children into the DBO, DBA and User slots, changing an existing DBAccount in
        /// place or creating one; a missing child leaves its slot as it was.
        /// </summary>
        public DatabaseProperties DBProperties
        {
            get
            {
				BLEItemDBAccount bbDBO = Find("dbo");
				if(bbDBO != null)
				{
					if(databaseProperties.DBO == null)				
						databaseProperties.DBO = new DBAccount((string)bbDBO.User, (string)bbDBO.Password, bbDBO.AuthorizationType);
					else
					{
						databaseProperties.DBO.Name = (string)bbDBO.User;
						databaseProperties.DBO.Password = (string)bbDBO.Password;
						databaseProperties.DBO.AuthorizationType = bbDBO.AuthorizationType;
					}						
				}
				BLEItemDBAccount bbDBA = Find("dba");
				if(bbDBA != null)
				{
					if(databaseProperties.DBA == null)				
						databaseProperties.DBA = new DBAccount((string)bbDBA.User, (string)bbDBA.Password, bbDBA.AuthorizationType);
					else
					{
						databaseProperties.DBA.Name = (string)bbDBA.User;
						databaseProperties.DBA.Password = (string)bbDBA.Password;
						databaseProperties.DBA.AuthorizationType = bbDBA.AuthorizationType;
					}						
				}
				BLEItemDBAccount bbUsers = Find("users");
				if(bbUsers != null)
				{
					if(databaseProperties.User == null)				
						databaseProperties.User = new DBAccount((string)bbUsers.User, (string)bbUsers.Password, bbUsers.AuthorizationType);
					else
					{
						databaseProperties.User.Name = (string)bbUsers.User;
						databaseProperties.User.Password = (string)bbUsers.Password;
						databaseProperties.User.AuthorizationType = bbUsers.AuthorizationType;
					}						
				}
                return databaseProperties;
            }
        }

        
        /// <summary>
        /// Finds the group by the owning collection's group name, then the link by this item's
        /// name; returns null when the group is missing, and the link lookup may itself give null.
        /// </summary>
        private IDataLink GetDataLink(IXDLOCOM xdlo)
        {
            IDataLinksGroup dataLinksGroup = xdlo.GetDLGroups().Find((string)DataLinksGroup.Name);
            if(dataLinksGroup!=null)
            {
                return dataLinksGroup.GetDataLinks().Find((string)Name);
            }
            return null;
        }

        /// <summary>
        /// Returns an empty string, not null, when the link is not found.
        /// </summary>
        public string DsnName
        {
			get
			{
				string result = "";
				IXDLOCOM xdlo = new CDComXDLOClass().GetRemoteXDLO();
				IDataLink dataLink = GetDataLink(xdlo);
				if (dataLink != null)
				{
					result = dataLink.DSN;
				}
				xdlo.CloseSession();
				return result;
			}
		}

		/// <summary>
		/// Writes the DSN and extra parameters to the remote link, plus the ODBC and
		/// availability-group flags and the current provider's ODBC driver for MSSQL properties;
		/// the local properties object is not changed.
		/// </summary>
		[BLEAction(ActionDatabaseUpdateDsnName)]
		[XDLOPermission]
	    public void UpdateDatalinkProperties(string dsnName, DatabaseProperties dbProps)
		{
            CDComXDLO comXdlo = new CDComXDLOClass();
			IXDLOCOM xdlo	= comXdlo.GetRemoteXDLO();
		    IDataLink dataLink = GetDataLink(xdlo);
            if(dataLink!=null)
            {

                dataLink.DSN = dsnName;
                dataLink.ExtraParameters = dbProps.ExtraParameters;
                var dbMssql = dbProps as DatabasePropertiesMSSQL;
                if(dbMssql != null)
                {
                    dataLink.IsODBC =  dbMssql.IsODBCConnection;
                    dataLink.IsAvailabilityGroup = dbMssql.IsAvailabilityGroup;
                    dataLink.ODBCDriver = Provider.ODBCDriver;
                }
                comXdlo.Update(xdlo);
            }
            xdlo.CloseSession();
        }

        /// <summary>
        /// Writes provider, data source, catalog and server version to the remote link and updates
        /// the local "dbo" account, then rebuilds the owning collection so the item whose name
        /// matches the link carries the new provider, factory and properties, and finally commits.
        /// </summary>
        public void UpdateDatalinkProperties(DatabaseProperties dbProps, Provider dbProvider, DatabaseFactory dbFactory)
		{
			CDComXDLO comXdlo = new CDComXDLOClass();
			IXDLOCOM xdlo	= comXdlo.GetRemoteXDLO();
			IDataLink dataLink = GetDataLink(xdlo);
            if(dataLink!=null)
            {
              
                // The count is taken before the loop because each pass removes an item and the
                // collection shrinks.
                int count = dataLinks.Count;
                BLEItemDataLink[] items = new BLEItemDataLink[count];

                dataLink.Provider		= dbProvider.Name;
                dataLink.DataSource		= dbProps.Datasource;
                dataLink.InitCatalog	= dbProps.InitialCatalog;
			    dataLink.ServerVersion	= dbProps.ServerVersion;

                Find("dbo").Update(dbProps.DBO.Name,dbProps.DBO.Password,dbProps.DBO.AuthorizationType);
			    
                //REMOVE All
			    for(int i=count-1;i>=0; i--)
			    {
                    // Walking from the last index down means index i still names the same item
                    // after the later ones have been removed; the array keeps each item at its
                    // original position for reinsertion.
                    items[i] = (BLEItemDataLink) this.dataLinks[i];
                    if(string.Compare((string) this.dataLinks[i].Name, (string) dataLink.Name)==0)
                    {
                        // Setting Provider opens a separate remote session and commits provider
                        // and driver there, before this session's Update.
                        items[i].Provider = dbProvider;
                        items[i].DatabaseFactory = dbFactory;
                        items[i].databaseProperties = dbProps;
                    }
					this.dataLinks.RemoveItem(items[i]);
			    }

                //INSERT ALL
                for (int i = 0; i < items.Length; i++)
                {
                    // Reinserting from index 0 upward restores the original order.
                    this.dataLinks.AddItem(items[i]);
                }
                this.dataLinks.RefreshCollection();

                comXdlo.Update(xdlo);

            }
			xdlo.CloseSession();
		}

        [BLEAction(ActionCheckDatabase)]
		[XDLOPermission]
		public void CheckDatabase()
		{
		}
        #region Authentication features
        /// <summary>
        /// Reports the factory's answer, and true when reading it throws, including when no factory
        /// can be resolved; IsDBMSAuthenticationSupported behaves the same way.
        /// </summary>
        public bool IsNTAuthenticationSupported
        {
            get {
                try
                {
                    return DatabaseFactory.IsNTAuthenticationSupported;
                }
                catch { }
                return true;
            }
        }
        public bool IsDBMSAuthenticationSupported
        {
            get
            {
                try
                {
                    return DatabaseFactory.IsDBMSAuthenticationSupported;
                }
                catch { }
                return true;
            }
        }
        /// <summary>
        /// Resolves the factory through the given account, which can switch the provider, and
        /// throws with a localized message when none is found before checking the connection.
        /// </summary>
        public void CheckConnection(DBAccount dbAccount)
        {
            DatabaseFactory df = GetDatabaseFactory(dbAccount);
            if (df == null) throw new Exception(ResourceManager.GetString("message.db_factory_failed", true));
            df.CheckConnection(databaseProperties, dbAccount);
        }
        #endregion

        #region Check DatabaseProperties
        /// <summary>
        /// Returns the shared properties object whether or not a factory exists; the
        /// DatabaseFactory getter is cached after its first successful lookup.
        /// </summary>
        public DatabaseProperties CheckDatabaseProperties()
        {
            if (DatabaseFactory != null)
            {
                DatabaseFactory.CheckDatabaseProperties(ConnectionStringDBO, databaseProperties);
            }
            return databaseProperties;
        }
        #endregion
        #region IBLEItem Members
        /// <summary>
        /// Explicit interface members forward events and Delete to the base class.
        /// </summary>
        event StateChangedHandler IBLEItem.StateChanged
        {
            add { base.StateChanged += value; }
            remove { base.StateChanged -= value; }
        }

        event DeletedHandler IBLEItem.Deleted
        {
            add { base.Deleted += value; }
            remove { base.Deleted -= value; }
        }

        void IBLEItem.Delete()
        {
            base.Delete();
        }

        #endregion
    }
}

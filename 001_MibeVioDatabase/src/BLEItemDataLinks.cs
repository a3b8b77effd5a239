/*
 * Manages the data links of one workgroup (BLEItemDataLinksGroup) as a registered collection that
 * mirrors the links held by a remote COM object reached through CDComXDLOClass. The collection
 * fills itself on first use by reading the group's links over a remote session, and Add writes a
 * new link remotely, pushes it with Update and then caches it locally. Products and
 * AvailableProviders list the fixed choices, and AvailableProducts filters out products that
 * already have a link of the same name. IsAProductAvailable uses that filter to decide whether
 * adding a link is offered.
 */
using System;
using System.Collections;
using MibeVio;
using MibeVio.Types;
using remoteclient;

namespace MibeVio.Database
{
	public class BLEItemDataLinks : BLEItemCollection, IBLEItem
	{
		#region XDLO Actions
		public const string ActionDatabaseAddDataLink = "AddDatabase";
		public const string ActionDatabaseCreateDatabase = "DatabaseCreateDatabase";
		#endregion

		private BLEItemDataLinksGroup dataLinksGroup;

		/// <summary>
		/// Built once on first read and then shared by every instance; the eight entries are the
		/// full set a link can be created for.
		/// </summary>
		public static Product[] Products
		{
			get
			{
                if (products == null)
                {
                    products = new Product[] { new ProductCS(), new ProductU2(), new Product("DWH", "dwh", "XUDWH"), new Product("BCP", "bcp", "P5COM"), new Product("PDS", "pds", "P5SIGN"), new Product("P5", "smp", string.Empty), new Product("NEXT", "next", string.Empty), new Product("NFS", "nfs", string.Empty) };
                }
                return products;
			}
		}
        private static Product[] products;

		/// <summary>
		/// Compares each of the products with every link in this collection by exact,
		/// case-sensitive Name; for example, with two of the eight products already linked, six are
		/// returned.
		/// </summary>
		public Product[] AvailableProducts
		{
			get
			{
				Product[] availableProducts = null;
				ArrayList availableProductsExisting = new ArrayList();

				foreach(Product product in Products)
				{
					bool itemAlreadyExisting = false;
					foreach(BLEItemDataLink dataLink in this)
					{
						if(dataLink.Name.Equals(product.Name))
						{
							itemAlreadyExisting = true;
							break;
						}
					}
					if(!itemAlreadyExisting)
					{
						availableProductsExisting.Add(product);
					}
				}

				// Returns null rather than an empty array when every product is linked, and
				// IsAProductAvailable depends on that null.
				if(availableProductsExisting.Count > 0)
				{
					availableProducts = new Product[availableProductsExisting.Count];
					availableProductsExisting.CopyTo(availableProducts);
				}

				return availableProducts;
			}

		}

		/// <summary>
		/// Returns a new array with new provider objects on every read, so callers may keep or
		/// change it freely.
		/// </summary>
		public static Provider[] AvailableProviders
		{
			get
			{
				Provider[] providers = new Provider[] {
														  new ProviderMSSQLServer(),
														  new ProviderSQLServer2005Native(),
														  new ProviderSQLServer2008Native(),
														  new ProviderSQLServer2012Native(),
														  new ProviderSQLServer2014Native(), 
														  new ProviderOracle()
													  };
				
				return providers;
			}
		}

		/// <summary>
		/// Each group has one instance, kept in the BLEDatabase registry under a key made from the
		/// group and this type; later calls get back the registered object.
		/// </summary>
		public static BLEItemDataLinks GetInstance(BLEItemDataLinksGroup dataLinksGroup)
		{

			BLEDatabase database = BLEDatabase.GetInstance();
			
            BLEItemKey key = BLEItem.GetKey(dataLinksGroup, typeof(BLEItemDataLinks));
			
			BLEItemDataLinks item = (BLEItemDataLinks) database.GetItem(key);
			if(item == null)
			{
				item = new BLEItemDataLinks(key, dataLinksGroup);
				database.Register(item);
			}
			return item;
		}

		private BLEItemDataLinks(BLEItemKey key, BLEItemDataLinksGroup dataLinksGroup) :base(key)
		{
			this.Name = new BLEItemPropertyString((string)dataLinksGroup.Name);
			this.dataLinksGroup = dataLinksGroup;
		}

		public BLEItemDataLinksGroup DataLinksGroup
		{
			get
			{
				return dataLinksGroup;
			}
		}

		/// <summary>
		/// Opens a remote session, finds the group by this instance's name and adds a child for
		/// each of its links; if the group is not found, the collection stays empty but still
		/// reports success.
		/// </summary>
		protected override bool InitializeCollection ()
		{
			IXDLOCOM	xdlo;

			IDComXDLO dxdlo = new CDComXDLOClass();

			xdlo = dxdlo.GetRemoteXDLO();

            IDataLinksGroup dataLinksGroup = xdlo.GetDLGroups().Find((string) this.dataLinksGroup.Name);
			if(dataLinksGroup != null)
			{
				IDataLinks datalinks = dataLinksGroup.GetDataLinks();
				// The remote link collection is indexed from 1 to Count.
				for(int i=1;i<=datalinks.Count;i++)
				{
					IDataLink dataLink = datalinks[i];

					AddItem(dataLink);
				}
			}

			xdlo.CloseSession();
			return true;
		}


		/// <summary>
		/// BLEItemDataLink.GetInstance may return null, and such links are left out of the
		/// collection.
		/// </summary>
		private BLEItemDataLink AddItem (IDataLink dataLink)
		{
			BLEItemDataLink item = BLEItemDataLink.GetInstance(this, dataLink);
            if (item != null)
            {
                base.AddItem(item);
			}
			return item;
		}

		[BLEAction(BLEItemDataLinks.ActionDatabaseAddDataLink)]
		[XDLOPermissionAttribute]
		public BLEItemDataLink Add	(
										Product product, 
										Provider provider,
										DatabaseProperties databaseProperties 
		                            )
		{
			BLEItemDataLink item = null;
			BLEDatabase database = BLEDatabase.GetInstance();

			// Runs the base collection's initialization check before testing for a duplicate link.
			CheckIsCollectionInitialized();

			// A link is keyed by this collection plus the product name, so each product can be
			// linked only once per group.
			if(database.Contains(BLEItem.GetKey(this, product.Name)))
			{
				throw new BLEDatabaseException(BLEDatabaseExceptions.DataLinkAlreadyExists);
			}

			CDComXDLOClass dxdlo = new CDComXDLOClass();

			IXDLOCOM xdlo = dxdlo.GetRemoteXDLO();
			IDataLinksGroups groups = xdlo.GetDLGroups();
            IDataLinksGroup group = groups.Find((string)this.Name);
			if(group != null)
			{
				IDataLinks datalinks = group.GetDataLinks();

				BLEDatabase.history.InfoFormat("New DataLinks {0} in Workgroup {1}", product.Name, Name);

				IDataLink datalink = datalinks.AddNew(product.Name, provider.Name, databaseProperties.Datasource, databaseProperties.InitialCatalog);
				datalink.DSN             = product.DsnName;
				datalink.ServerVersion   = databaseProperties.ServerVersion;

                // ODBC driver, ODBC mode and availability-group flags are set only for SQL Server
                // properties; other providers leave them unset.
                DatabasePropertiesMSSQL msSQLProperties = databaseProperties as DatabasePropertiesMSSQL;
				if(msSQLProperties != null)
				{
					datalink.ODBCDriver = provider.ODBCDriver;
					datalink.IsODBC     = msSQLProperties.IsODBCConnection;
					datalink.IsAvailabilityGroup = msSQLProperties.IsAvailabilityGroup;
				}

				item = BLEItemDataLink.GetInstance(this, datalink.Name, provider, databaseProperties);
				AddItem(item);
			}

			// Update sends the changed remote object back before the session is closed; if the
			// group was not found, nothing is added and null is returned.
			dxdlo.Update(xdlo);

			xdlo.CloseSession();

			return item;
		}

		public void CreateDatabase( Product				product, 
									string				dataSource,
									string				initCatalog
									)
		{
		}

		/// <summary>
		/// Looks up the link through the same key scheme used by Add, so the name must be the
		/// product name.
		/// </summary>
		public BLEItemDataLink Find(string name)
		{
			return (BLEItemDataLink) GetItem(BLEItem.GetKey(this, name));
		}
	}

	public class IsAProductAvailable: IBLEActionCondition
	{
		#region IBLEActionCondition Members

		public IsAProductAvailable()
		{
		}
		/// <summary>
		/// The item must be a BLEItemDataLinksGroup, or the cast throws.
		/// </summary>
		public bool Check(MibeVio.Types.IBLEItem item)
		{
			BLEItemDataLinksGroup dataLinksGroup = (BLEItemDataLinksGroup)item;
			return dataLinksGroup.DataLinks.AvailableProducts != null;
		}
		#endregion
	}
}

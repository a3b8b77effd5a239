#region Using directives.
using System;

using MibeVio.Types;
using CFFMTMODLib;
#endregion

namespace MibeVio.FMTAPI
{
	/// <summary>
	///		Item organizing FMTAPI Products.
	/// </summary>
	public class BLEItemFMTAPIProducts : BLEItemCollection, IBLEItem
    {
        #region Actions' names:
        public const string ActionFMTAPIAddProduct = "FMTAPIAddProduct";
        #endregion

        /// <summary>
        /// Fixed type-name key, so there is one products collection per BLEFMTAPI instance.
        /// </summary>
        public static BLEItemKey GetKey()
        {
            Type type = typeof (BLEItemFMTAPIProducts);
            return new BLEItemKey(type.FullName);
        }

        /// <summary>
        ///		Returns BLEItemFMTAPIProducts object.
        /// </summary>
        /// <returns>BLEItemFMTAPIProducts object instance.</returns>
		public static BLEItemFMTAPIProducts GetInstance()
		{
            BLEFMTAPI objBLEFMTAPI = BLEFMTAPI.GetInstance();

            BLEItemKey apiProductsKey = GetKey();

            BLEItemFMTAPIProducts products = (BLEItemFMTAPIProducts)objBLEFMTAPI.GetItem(apiProductsKey);

            if (products == null)
            {
                products = new BLEItemFMTAPIProducts(apiProductsKey);

                objBLEFMTAPI.Register(products);
            }

            return products;
        }

		/// <summary>
		///		Constructor.
		/// </summary>
		private BLEItemFMTAPIProducts(BLEItemKey key) : base(key)
		{
            LoadItems();
        }

        private void LoadItems()
        {
            CFFmtRun objFMTMod = new CFFmtRunClass();
            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

            ProductDescr objProductDescr = new ProductDescrClass();

            int nListFilter = objFMTMod.FMTProductGetFirst(nFMTObj, objProductDescr);

            if (nListFilter > 0)
            {
                do
                {
                    AddItem(BLEItemFMTAPIProduct.GetInstance(objProductDescr.ID, objProductDescr.OriginID, objProductDescr.Name, objProductDescr.Comment));
                }
                while (1 == objFMTMod.FMTListGetNext(nListFilter, objProductDescr));

                objFMTMod.FMTListClose(nListFilter);
            }

            objFMTMod.FMTDisconnect(nFMTObj);
        }

        public void Reload()
        {
            DeleteItems();
            LoadItems();
        }

        /// <summary>
        /// Linear search by id; returns null when no product matches.
        /// </summary>
        public BLEItemFMTAPIProduct GetProduct(long id)
        {
            foreach (BLEItemFMTAPIProduct item in this)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }

            return null;
        }

        #region Actions:
        [BLEAction(ActionFMTAPIAddProduct)]
        [UMAPIPermission(612)]
        public BLEItemFMTAPIProduct AddProduct(string name, string description)
        {
            if (description.Length == 0)
            {
                description = name;
            }

            BLEFMTAPI objBLEFMTAPI = BLEFMTAPI.GetInstance();

            foreach (BLEItemFMTAPIProduct item in this)
            {
                if (string.Equals((string)item.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    throw new BLEFMTAPIException(BLEFMTAPIException.ProductAlreadyExists);
                }
            }

            ProductDescr objProductDescr = new ProductDescrClass();
            objProductDescr.Name = name;
            objProductDescr.Comment = description;
            objProductDescr.OriginID = objBLEFMTAPI.DefaultOrigin;

            CFFmtRun objFMTMod = new CFFmtRunClass();
            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

            // The module writes the new product's id back into objProductDescr.
            objFMTMod.FMTAddProduct(nFMTObj, objProductDescr);
            objFMTMod.FMTDisconnect(nFMTObj);

            BLEItemFMTAPIProduct product = BLEItemFMTAPIProduct.GetInstance(objProductDescr.ID, objProductDescr.OriginID, objProductDescr.Name, objProductDescr.Comment);
            AddItem(product);

            return product;
        }
        #endregion
    }
}

// Stand-in for UMAPIDatabase of the UMAPILib COM library: workgroup-wide values kept in UM_PARAMS
// (data version the rights caches follow, data encryption key, product feature keys).
namespace UMAPILib
{
    public class UMAPIDatabase : BaseObject
    {
        /// <summary>Raised by every change of users, profiles, sites or rights.</summary>
        public int UMAPIDataVersion
        {
            get
            {
                int l_i;
                int.TryParse(UmDb.GetParam(ActiveConnection, "DATAVERSION"), out l_i);
                return l_i;
            }
        }

        public string UMAPIDataCryptKeyGet()
        {
            return UmDb.GetParam(ActiveConnection, "DATACRYPTKEY") ?? "";
        }

        public void UMAPIDataCryptKeySet(string p_strKey)
        {
            UmDb.SetParam(ActiveConnection, "DATACRYPTKEY", p_strKey ?? "");
        }

        /// <summary>Feature key of a product, as registered for the workgroup ("" when none).</summary>
        public string UMAPIFeaturesProductKey(string p_strProduct)
        {
            return UmDb.GetParam(ActiveConnection, "FEATURES_PRODUCT_KEY_" + p_strProduct) ?? "";
        }
    }
}

// Stand-in for the Licence class of the UMAPILib COM library: the licences of a workgroup (product,
// customer, key and the tenant key derived from them) in UM_LICENCE of the workgroup's database.
// The tenant key is read from a TENANTLICENCE column when the table has one.
using System.Collections.Generic;

namespace UMAPILib
{
    public class Licence : BaseObject
    {
        public class LicenceData
        {
            public string product = "";
            public string client = "";
            public string licence = "";
            public string tenantlicence = "";
        }

        private static LicenceData Read(Dictionary<string, object> p_oRow)
        {
            LicenceData l_oData = new LicenceData();
            l_oData.product = UmDb.Str(p_oRow, "PRODUCT");
            l_oData.client = UmDb.Str(p_oRow, "CLIENT");
            l_oData.licence = UmDb.Str(p_oRow, "LICENCE");
            l_oData.tenantlicence = UmDb.Str(p_oRow, "TENANTLICENCE");
            return l_oData;
        }

        public void List(ref List<LicenceData> p_lstLicences)
        {
            foreach (Dictionary<string, object> l_oRow in UmDb.Query(ActiveConnection, "SELECT * FROM UM_LICENCE ORDER BY PRODUCT"))
                p_lstLicences.Add(Read(l_oRow));
        }

        /// <summary>Licence of a product; an empty LicenceData when the workgroup holds none.</summary>
        public LicenceData Details(string p_strProduct)
        {
            List<Dictionary<string, object>> l_lst = UmDb.Query(ActiveConnection, "SELECT * FROM UM_LICENCE WHERE PRODUCT = ?", p_strProduct);
            return l_lst.Count == 0 ? new LicenceData() : Read(l_lst[0]);
        }

        public void Create(LicenceData p_oData)
        {
            UmDb.Exec(ActiveConnection, "INSERT INTO UM_LICENCE (PRODUCT, CLIENT, LICENCE, TENANTLICENCE) VALUES (?, ?, ?, ?)",
                p_oData.product, p_oData.client, p_oData.licence, p_oData.tenantlicence);
        }

        public void Update(LicenceData p_oData)
        {
            UmDb.Exec(ActiveConnection, "UPDATE UM_LICENCE SET CLIENT = ?, LICENCE = ?, TENANTLICENCE = ? WHERE PRODUCT = ?",
                p_oData.client, p_oData.licence, p_oData.tenantlicence, p_oData.product);
        }

        public void Delete(string p_strProduct)
        {
            UmDb.Exec(ActiveConnection, "DELETE FROM UM_LICENCE WHERE PRODUCT = ?", p_strProduct);
        }
    }
}

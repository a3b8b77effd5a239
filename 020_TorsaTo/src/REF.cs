/*
 * Reads partner companies of type 2 from the active database over ADODB and appends them to a
 * caller-supplied list as RefCompany objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Web;
using System.Dynamic;
using Belmemex.client;
using System.ServiceModel;
using DevTrends.WCFDataAnnotations;
using XRTLogin;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using ADODB;
using UMAPILib;
using System.ServiceModel.Web;
using System.Net.Mail;
using System.IO.Compression;
using System.Data.SqlClient;

using DTSGED;
using System.Reflection;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    public partial class REF : IREF
    {
        /// <summary>
        /// Appends one RefCompany per matching row to the list passed in, so the list must already
        /// exist and any entries it holds are kept.
        /// </summary>
        private void m_GetCompanies(ref List<RefCompany> companies)
        {
            Connection cn = new Connection();
            Command command = new Command();
            Recordset rs = new Recordset();
            object objRecord = Type.Missing;
            try
            {
                // Opens the connection with the logged-in user's connection string and no separate
                // user name or password.
                cn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                command.ActiveConnection = cn;
                command.CommandText = "SELECT VPNAME, NOM, ADRESSE1, ADRESSE2, CODE_POSTAL, VILLE, CODEPAYS, ID_ENTREPRISE FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = 2";
                object parameters = Type.Missing;
                rs = command.Execute(out objRecord, ref parameters, -1);
                while (!rs.EOF)
                {
                    RefCompany company = new RefCompany();
                    company.code = rs["VPNAME"].Trim();
                    // Every column except VPNAME turns a database NULL into an empty string, and
                    // all values are trimmed.
                    company.rs = DBNull.Value.Equals(rs["NOM"]) ? "" : rs["NOM"].Trim();
                    company.address1 = DBNull.Value.Equals(rs["ADRESSE1"]) ? "" : rs["ADRESSE1"].Trim();
                    company.address2 = DBNull.Value.Equals(rs["ADRESSE2"]) ? "" : rs["ADRESSE2"].Trim();
                    company.postalcode = DBNull.Value.Equals(rs["CODE_POSTAL"]) ? "" : rs["CODE_POSTAL"].Trim();
                    company.city = DBNull.Value.Equals(rs["VILLE"]) ? "" : rs["VILLE"].Trim();
                    company.country = DBNull.Value.Equals(rs["CODEPAYS"]) ? "" : rs["CODEPAYS"].Trim();
                    company.ident = DBNull.Value.Equals(rs["ID_ENTREPRISE"]) ? "" : rs["ID_ENTREPRISE"].Trim();
                    companies.Add(company);
                    // Rows are added in recordset order; an empty result leaves the list
                    // unchanged.
                    rs.MoveNext();
                }
                // Nulling cn after the normal close makes the finally block skip a second close.
                command = null;
                cn.Close();
                cn = null;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // State 1 is ADO's open state, so this closes the connection only when an
                // exception left it open.
                if (cn != null)
                    if (cn.State == 1)
                        cn.Close();
            }
        }
    }
}

/*
 * Reads name and description pairs from a database through ADO, using the logged user's connection
 * string and the command text held in m_strDataEntity. A helper looks up a currency's decimal
 * count and defaults to 2.
 */
using System;
using System.Collections.Generic;
using DORTAREN.SERVEROBRLib;
using DORTAREN;
using UMAPILib;


namespace LORDENEX
{
    public partial class HST
    {
        #region "<MethodPublic> EntityList"
        /// <summary>
        /// Each row becomes one Entity and rows keep the order they are read in. An empty result
        /// gives an empty list. On any error an open connection is closed and the exception is
        /// rethrown.
        /// </summary>
        public List<Entity> EntityList(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            List<Entity> lstPayType = new List<Entity>();            
            ADODB.Connection oADOConnection;
            oADOConnection = new ADODB.Connection();
            ADODB.Command MyCMD;
            MyCMD = new ADODB.Command();
            ADODB.Recordset rs;
            rs = new ADODB.Recordset();
            
            try
            {
                oADOConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                MyCMD.ActiveConnection = oADOConnection;

                MyCMD.CommandText = m_strDataEntity;

                // Type.Missing passes no parameter values to Execute.
                object objParam = Type.Missing;

                rs = MyCMD.Execute(out _, ref objParam, -1);
                while (!rs.EOF)
                {
                    // Column 0 is read without a null check. A DBNull in column 1 gives an empty
                    // description.
                    Entity entity = new Entity { name = rs.Fields[0].Value.ToString().Trim(), description = (rs.Fields[1] != null && (object)rs.Fields[1].Value != DBNull.Value ? rs.Fields[1].Value.ToString().Trim() : "") };
                    

                    lstPayType.Add(entity);
                    rs.MoveNext();
                }

                MyCMD = null;
                oADOConnection.Close();
                oADOConnection = null;
            }
            catch (Exception ex)
            {
                // State 1 is ADO's open state, so Close is called only on a connection that is
                // still open.
                if (oADOConnection != null && oADOConnection.State == 1)
                    oADOConnection.Close();

                throw ex;
            }

            return lstPayType;
        }
        #endregion
        /// <summary>
        /// Find returns the first Ccy whose Code exactly equals p_curr. For an unmatched code such
        /// as "XYZ" the result is 2.
        /// </summary>
        private static short m_GetCurrencynbDec(List<Ccy> l_lstCcy, string p_curr)
        {
            Ccy l_Currency;
            l_Currency = l_lstCcy.Find(c => c.Code == p_curr);
            return l_Currency != null ? l_Currency.NbDec : (short)2;
        }
    }


}

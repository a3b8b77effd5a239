/*
 * Reads pages of mandate rows from the DTSAFWHITEMANDAT table and writes single rows back through
 * ADODB, always limited by a rights fragment computed once at construction. GetList counts the
 * matching rows, then fetches one page numbered with ROW_NUMBER. CreateUpdateMandate and
 * ImportMandate call Common.m_CheckOrigin on the mandate's vpname, then let SetUpdateRequest or
 * SetInsertRequest fill the command text and append its positional parameters. ImportMandate first
 * looks the row up to choose between update and insert, and it counts the outcome in the caller's
 * counters. Each public method opens and closes its own connection.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Reflection;
using SevenZip;
using System.Globalization;
using ADODB;
using UMAPILib;

namespace SELLATOR
{
    public class MANDATELIST
    {
        /// <summary>
        /// One mandate row. GetList fills the dates as yyyy-MM-dd, while the write methods parse
        /// date_sign, date_debut and date_fin with MM/dd/yyyy, so callers must supply that format
        /// when writing.
        /// </summary>
        public class Mandate
        {
            public string reference;
            public string idcrean;
            public string label;
            public string paye_name;
            public string payeur_name;
            public string date_sign;
            public decimal amount_min;
            public decimal amount_max;
            public string recurrence;
            public string vpname;
            public string status;
            public string source;
            public string date_debut;
            public string date_fin;
            public string lastactionuser;
            public string sqlrownum;
        }


        public class MandateImport
        {
            public string rum;
            public string label;
            public string debtor_name;
            public string creditor_name;
            public string ics;
            public string date_signature;
            public string type;
            public string begin_date;
            public string end_date;
            public string min_amount;
            public string max_amount;
        }

        public string DsnFi;
        public bool Debug = false;

        private XPathNavigator m_objNavXmlWidget = null;
        private string m_strWidgetProfile = "";
        private string m_strWidgetInitCatalog = "";
        private UMAPIUser m_oLoggedUser = null;
        /// <summary>
        /// SQL text placed right after "VPNAME " in every WHERE clause that uses it, so it has to
        /// begin with a comparison or an IN list that SQL can accept there.
        /// </summary>
        private string m_strOriginRights = "";

        //Constructor
        public MANDATELIST(XPathNavigator p_objNavXmlWidget, string p_strWidgetProfile, string p_strWidgetInitCatalog, UMAPIUser p_oLoggedUser)
        {
            if (Debug)
                Console.WriteLine("Widgets MANDATELIST is working with " + p_strWidgetProfile + " profile.");

            m_objNavXmlWidget = p_objNavXmlWidget;
            m_strWidgetProfile = p_strWidgetProfile;
            m_strWidgetInitCatalog = p_strWidgetInitCatalog;
            m_oLoggedUser = p_oLoggedUser;
            // Rights are resolved once from the user and the profile; this instance keeps using
            // that string for the rest of its life.
            m_strOriginRights = Common.m_OriginRights(m_oLoggedUser, m_strWidgetProfile);
        }

        /// <summary>
        /// Appends one page to mandatelist without clearing it and sets p_intTotalRecord to the
        /// full match count. p_strWhere is pasted directly after the rights fragment, so it must be
        /// empty or start with AND. p_strOrderBy must be a non-empty ORDER BY list because it goes
        /// inside OVER(). Errors close the connection and are rethrown.
        /// </summary>
        public void GetList(ref List<Mandate> mandatelist, ref int p_intTotalRecord, int p_intCurrentPage, int p_intPageSize, string p_strWhere, string p_strOrderBy)
        {
            Connection conn = new Connection();
            Command cmd = new Command();
            Recordset rst = new Recordset();
            Recordset rst2 = new Recordset();
            object nbrows = Type.Missing;

            try
            {
                conn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                cmd.ActiveConnection = conn;
                bool isOracle = ((BaseObject)m_oLoggedUser).IsOracleConnection();
                // The bounds are inclusive and 1-based: page 3 with a page size of 20 gives rows
                // 41 to 60. The products are computed in int before they are widened to long.
                long intMinRow = (p_intCurrentPage - 1) * p_intPageSize + 1;
                long intMaxRow = p_intCurrentPage * p_intPageSize;

                // The count uses the same rights and filter as the page query, so the total
                // matches what paging can reach.
                cmd.CommandText = string.Format("SELECT count(1) as NBRTOTAL FROM DTSAFWHITEMANDAT WHERE VPNAME {0}{1}", (object)m_strOriginRights, (object)p_strWhere);
                rst = cmd.Execute(out nbrows, Missing.Value, -1);
                if (!rst.EOF)
                    p_intTotalRecord = (int)rst["NBRTOTAL"];
                else
                    p_intTotalRecord = 0;
                // The derived table is closed here and gets its alias, TABROWNUM, from the next
                // line, so the outer filter can refer to the computed SQLROWNUM.
                cmd.CommandText = string.Format("SELECT * FROM (SELECT REFERENCE, LABEL, PAYE_NAME, PAYEUR_NAME, IDCREAN, RECURRENCE, STATUS, VPNAME, DATE_SIGN, AMOUNT_MIN, AMOUNT_MAX, DATE_BEGIN, DATE_END, USER_CODE_MODIF, SOURCE, ROW_NUMBER() OVER (order by {0}) SQLROWNUM FROM DTSAFWHITEMANDAT WHERE VPNAME {1}{2}) ", (object)p_strOrderBy, (object)m_strOriginRights, (object)p_strWhere);
                cmd.CommandText += "TABROWNUM WHERE TABROWNUM.SQLROWNUM BETWEEN " + intMinRow + " AND " + intMaxRow;
                rst2 = cmd.Execute(out nbrows, Missing.Value, -1);
                while (!rst2.EOF)
                {
                    // The three dates become invariant yyyy-MM-dd strings, and label and vpname
                    // are trimmed. The amounts stay decimal.
                    Mandate mand = new Mandate()
                    {
                        reference = ((object)rst2["REFERENCE"]).ToString(),
                        idcrean = ((object)rst2["IDCREAN"]).ToString(),
                        label = ((object)rst2["LABEL"]).ToString().Trim(),
                        paye_name = ((object)rst2["PAYE_NAME"]).ToString(),
                        payeur_name = ((object)rst2["PAYEUR_NAME"]).ToString(),
                        vpname = ((object)rst2["VPNAME"]).ToString().Trim(),
                        date_sign = ((DateTime)rst2["DATE_SIGN"]).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                        amount_min = (decimal)rst2["AMOUNT_MIN"],
                        amount_max = (decimal)rst2["AMOUNT_MAX"],
                        recurrence = ((object)rst2["RECURRENCE"]).ToString(),
                        status = ((object)rst2["STATUS"]).ToString(),
                        source = ((object)rst2["SOURCE"]).ToString(),
                        date_debut = ((DateTime)rst2["DATE_BEGIN"]).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                        date_fin = ((DateTime)rst2["DATE_END"]).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                        lastactionuser = ((object)rst2["USER_CODE_MODIF"]).ToString()
                    };
                    mandatelist.Add(mand);
                    rst2.MoveNext();
                }

                cmd = null;
                conn.Close();
                conn = null;
            }
            catch (Exception e)
            {
                // 1 is the ADO open state, so only a connection that actually opened gets closed.
                if ((conn != null) && (conn.State == 1)) conn.Close();
                throw e;
            }
        }

        /// <summary>
        /// String values are embedded with doubled single quotes inside N'' literals. The dates,
        /// the recurrence and the modification time go through ? placeholders, and the parameters
        /// are appended in the order those placeholders appear. STATUS is always written as 0. The
        /// WHERE clause matches the reference, the trimmed idcrean and the rights fragment. If no
        /// row matches, the statement changes nothing and the callers still report success.
        /// </summary>
        private void SetUpdateRequest(ref Command l_oCmd, Mandate l_oReq, int p_iSource = Common._SOURCE_MANUAL_)
        {
            l_oCmd.CommandText = string.Format("UPDATE DTSAFWHITEMANDAT SET PAYE_NAME = N'{2}', PAYEUR_NAME = N'{3}', DATE_SIGN = ?, RECURRENCE = ?, STATUS = {5}, DATE_TIME_MODIF = ?, USER_CODE_MODIF = N'{6}', SOURCE = {7}, VPNAME = N'{8}', AMOUNT_MIN = {9}, AMOUNT_MAX = {10}, DATE_BEGIN = ?, DATE_END = ?, LABEL = N'{11}' WHERE REFERENCE = N'{0}' AND IDCREAN = N'{1}' AND VPNAME {12}",
                l_oReq.reference.Replace("'", "''"),
                l_oReq.idcrean.Trim().Replace("'", "''"),
                l_oReq.paye_name.Replace("'", "''"),
                l_oReq.payeur_name.Replace("'", "''"),
                l_oReq.recurrence,
                0,
                (m_oLoggedUser.Code ?? "").Replace("'", "''"),
                p_iSource,
                (l_oReq.vpname ?? "").Replace("'", "''"),
                l_oReq.amount_min.ToString(CultureInfo.InvariantCulture),
                l_oReq.amount_max.ToString(CultureInfo.InvariantCulture),
                l_oReq.label.Replace("'", "''"),
                m_strOriginRights);
            // ParseExact accepts only MM/dd/yyyy. A yyyy-MM-dd string, as GetList produces, throws
            // FormatException, and the callers turn that into an error code.
            l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DATE_SIGN", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, (object)DateTime.ParseExact(l_oReq.date_sign, "MM/dd/yyyy", CultureInfo.InvariantCulture)));
            // The size is the length of the recurrence but never below 1, so a null or empty
            // recurrence still gets a positive size.
            l_oCmd.Parameters.Append(l_oCmd.CreateParameter("RECURRENCE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, Math.Max(1, (l_oReq.recurrence ?? "").Length), (object)l_oReq.recurrence));
            l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DATE_TIME_MODIF", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, (object)DateTime.Now));
            l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DATE_BEGIN", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, (object)DateTime.ParseExact(l_oReq.date_debut, "MM/dd/yyyy", CultureInfo.InvariantCulture)));
            l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DATE_END", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, (object)DateTime.ParseExact(l_oReq.date_fin, "MM/dd/yyyy", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Inserts a new row with the current user as both creator and modifier, STATUS 0, and
        /// USE_FREQ and USE_PERIOD null. The six parameters follow the placeholder order:
        /// DATE_SIGN, RECURRENCE, DATE_TIME_CREA, DATE_TIME_MODIF, DATE_BEGIN, DATE_END. The
        /// statement has no rights filter, and both callers run Common.m_CheckOrigin before calling
        /// it.
        /// </summary>
        private void SetInsertRequest(ref Command l_oCmd, Mandate l_oReq, int p_iSource = Common._SOURCE_MANUAL_)
        {
            l_oCmd.CommandText = string.Format("INSERT INTO DTSAFWHITEMANDAT (REFERENCE, IDCREAN, PAYE_NAME, PAYEUR_NAME, DATE_SIGN, RECURRENCE, STATUS, DATE_TIME_CREA, USER_CODE_CREA, DATE_TIME_MODIF, USER_CODE_MODIF, SOURCE, VPNAME, AMOUNT_MIN, AMOUNT_MAX, DATE_BEGIN, DATE_END, USE_FREQ, USE_PERIOD, LABEL) VALUES (N'{0}', N'{1}', N'{2}', N'{3}', ?, ?, {5}, ?, N'{6}', ?, N'{6}', {7}, N'{8}', {9}, {10}, ?, ?, null, null, N'{11}')",
                l_oReq.reference.Replace("'", "''"),
                l_oReq.idcrean.Trim().Replace("'", "''"),
                l_oReq.paye_name.Replace("'", "''"),
                l_oReq.payeur_name.Replace("'", "''"),
                l_oReq.recurrence,
                0,
                (m_oLoggedUser.Code ?? "").Replace("'", "''"),
                p_iSource,
                (l_oReq.vpname ?? "").Replace("'", "''"),
                l_oReq.amount_min.ToString(CultureInfo.InvariantCulture),
                l_oReq.amount_max.ToString(CultureInfo.InvariantCulture),
                l_oReq.label.Replace("'", "''"));
            l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DATE_SIGN", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, (object)DateTime.ParseExact(l_oReq.date_sign, "MM/dd/yyyy", CultureInfo.InvariantCulture)));
            l_oCmd.Parameters.Append(l_oCmd.CreateParameter("RECURRENCE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, Math.Max(1, (l_oReq.recurrence ?? "").Length), (object)l_oReq.recurrence));
            // DateTime.Now is read separately for creation and for modification, so the two stamps
            // can differ by a few ticks.
            l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DATE_TIME_CREA", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, (object)DateTime.Now));
            l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DATE_TIME_MODIF", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, (object)DateTime.Now));
            l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DATE_BEGIN", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, (object)DateTime.ParseExact(l_oReq.date_debut, "MM/dd/yyyy", CultureInfo.InvariantCulture)));
            l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DATE_END", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, (object)DateTime.ParseExact(l_oReq.date_fin, "MM/dd/yyyy", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// bUpdate chooses between update and insert, and the source is always manual. The method
        /// returns 0 on success. On any exception, including one from m_CheckOrigin or a date
        /// parse, it returns the exception's HResult and puts its message in err_description.
        /// </summary>
        public int CreateUpdateMandate(Mandate p_oReq, ref string err_description, bool bUpdate = false)
        {
            Connection conn = new Connection();
            Command cmd = new Command();
            Recordset rst = new Recordset();
            object result = Type.Missing;

            try
            {
                conn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                cmd.ActiveConnection = conn;

                bool isOracle = ((BaseObject)m_oLoggedUser).IsOracleConnection();
                // The origin check runs on the open connection before any command is built, so an
                // exception from it stops the write.
                Common.m_CheckOrigin(m_oLoggedUser, m_strWidgetProfile, conn, p_oReq.vpname);

                if (bUpdate)
                {
                    SetUpdateRequest(ref cmd, p_oReq);
                }
                else
                {
                    SetInsertRequest(ref cmd, p_oReq);
                }
                cmd.Execute(out result, Missing.Value, (int)ExecuteOptionEnum.adExecuteNoRecords);

                cmd = null;
                conn.Close();
                conn = null;
            }
            catch (Exception e)
            {
                if ((conn != null) && (conn.State == 1)) conn.Close();
                err_description = e.Message;
                return e.HResult;
            }
            return 0;
        }

        /// <summary>
        /// Upserts one imported mandate with the import source. It adds one to iNbOfCrea or
        /// iNbOfMod only after the write succeeds, so the counters stay unchanged on failure.
        /// Errors are reported as in CreateUpdateMandate.
        /// </summary>
        public int ImportMandate(Mandate p_oReq, ref string err_description, ref int iNbOfCrea, ref int iNbOfMod)
        {
            Connection conn = new Connection();
            Command cmd = new Command();
            Recordset rst = new Recordset();
            object result = Type.Missing;
            bool IsCreate = true;

            try
            {
                conn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                cmd.ActiveConnection = conn;

                bool isOracle = ((BaseObject)m_oLoggedUser).IsOracleConnection();
                Common.m_CheckOrigin(m_oLoggedUser, m_strWidgetProfile, conn, p_oReq.vpname);

                // The lookup compares VPNAME for equality, not through the rights fragment.
                // idcrean is trimmed the same way as in the write statements, so the lookup and
                // the update match the same row.
                cmd.CommandText = string.Format("SELECT REFERENCE, IDCREAN, VPNAME FROM DTSAFWHITEMANDAT WHERE VPNAME = '{0}' AND REFERENCE = '{1}' AND IDCREAN = '{2}'", p_oReq.vpname.Replace("'", "''"), p_oReq.reference.Replace("'", "''"), p_oReq.idcrean.Trim().Replace("'", "''"));
                rst = cmd.Execute(out result, Missing.Value, -1);

                if (!rst.EOF)
                {
                    // The lookup had no parameters, so the same Command can be reused. The request
                    // builders replace the text and append exactly the parameters their
                    // placeholders need.
                    rst.Close();
                    SetUpdateRequest(ref cmd, p_oReq, Common._SOURCE_IMPORT_);
                    IsCreate = false;
                }
                else
                {
                    rst.Close();
                    SetInsertRequest(ref cmd, p_oReq, Common._SOURCE_IMPORT_);
                }
                cmd.Execute(out result, Missing.Value, (int)ExecuteOptionEnum.adExecuteNoRecords);
                // IsCreate is cleared only on the update branch, so a new row counts as a
                // creation.
                if (IsCreate)
                    iNbOfCrea++;
                else
                    iNbOfMod++;

                cmd = null;
                conn.Close();
                conn = null;
            }
            catch (Exception e)
            {
                if ((conn != null) && (conn.State == 1)) conn.Close();
                err_description = e.Message;
                return e.HResult;
            }
            return 0;
        }
    }
}

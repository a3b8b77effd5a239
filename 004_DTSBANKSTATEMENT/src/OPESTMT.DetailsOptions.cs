/*
 * Reads and writes account-notification data over ADODB for a logged-in user: a paged, filtered
 * detail query, storage of the user's option name/value pairs, and a PDF publishing run through a
 * formatter component. The detail query builds a WHERE fragment from the filter, wraps a
 * per-database inner SELECT as the derived table DETAILS, restricts it with the class's rights
 * fragments, pages it with ROW_NUMBER and can count the same FROM clause. Each database method
 * opens its own connection from the user's ActiveConnection string, closes it on success, and
 * closes it before rethrowing on failure. m_AmountCondition and m_UpdateWorkType are helpers for
 * the filter and for the formatter's option bits.
 */
using System;

/// <summary>
/// Fonctions qui travaillent en base seulement
/// </summary>
namespace DTSBANKSTATEMENT
{
    public partial class OPESTMT
    {
        // ********************************************************************************************************
        // *                                                     Accès base                                       *
        // ********************************************************************************************************

        // ****************************************************
        //         Communication Operation et Operation Details
        // ****************************************************

        #region public System.Collections.Generic.List<OperationDetail> OperationDetailList(UMAPILib.UMAPIUser p_oLoggedUser, sqlparamsdet p_oParams, ref int p_iCount)
        /// <summary>
        /// Retourne la liste des opérations associées à l'operation fourni par le vecteur de tri , filtré par les droits du user
        /// le tri et le filtre
        /// </summary>
        /// <returns>une liste de operationdetails</returns>
        public System.Collections.Generic.List<OperationDetail> OperationDetailList(UMAPILib.UMAPIUser p_oLoggedUser, sqlparamsdet p_oParams, ref int p_iCount)
        {
            // Builds one page of detail rows and, when asked, writes the total match count into
            // p_iCount; p_iCount is left untouched when bGetCount is false or the count query
            // returns no row.
            System.Collections.Generic.List<OperationDetail> listOperationDetail = new System.Collections.Generic.List<OperationDetail>();
            ADODB.Connection l_oConnect = new ADODB.Connection();
            ADODB.Command l_oCommand = new ADODB.Command();
            ADODB.Recordset rs = new ADODB.Recordset();
            try
            {
                DORTAREN.SERVEROBRLib.Currency oCurrencyServer = new DORTAREN.SERVEROBRLib.Currency();
                // Maps the user's Lang code to a Windows locale ID for the currency list: 1036 or
                // 1034 for the two listed codes, 1033 for any other value.
                System.Collections.Generic.List<DORTAREN.SERVEROBRLib.Ccy> oCurrencies = oCurrencyServer.GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : p_oLoggedUser.Lang == "0A" ? 1034 : 1033);

                // Every non-null filter member appends its own " AND ..." clause, with single
                // quotes doubled. An empty string is not null, so it still adds LIKE N'%%', which
                // matches any non-null value but drops rows where that column is NULL.
                string l_strfilter = "";
                // prise en compte du filtre fourni
                if (p_oParams.filter.identry != null)
                    l_strfilter += string.Format(" AND DETAILS.IDENTRY = N'{0}'", p_oParams.filter.identry.Replace("'", "''"));//CHK SQL
                // The type filter keeps a 4-character prefix when everything after position 4 is
                // "00000000", else an 8-character prefix; "ABCD00000000" gives LIKE N'ABCD%' and
                // "ABCDEFGH0000" gives LIKE N'ABCDEFGH%'. A value shorter than 4 characters, or
                // shorter than 8 when the short form doesn't apply, makes Substring throw.
                if (p_oParams.filter.type != null)
                    l_strfilter += string.Format(" AND DETAILS.TYPE LIKE N'{0}%'", p_oParams.filter.type.Substring(4) == "00000000" ? p_oParams.filter.type.Substring(0, 4).Replace("'", "''") : p_oParams.filter.type.Substring(0, 8).Replace("'", "''"));//CHK SQL
                // The columns named here, such as REMITTANCEINFORMATION and TYPE, are aliases of
                // the inner SELECT, so these clauses only work because the inner query is wrapped
                // as the derived table DETAILS.
                if (p_oParams.filter.searchreference != null)
                    l_strfilter += string.Format(" AND (DETAILS.ENDTOENDID LIKE N'%{0}%' OR DETAILS.INSTRUCTIONID LIKE N'%{0}%' OR DETAILS.TRANSACTIONID LIKE N'%{0}%' OR DETAILS.ACCOUNTSERVICERREFERENCE LIKE N'%{0}%')", p_oParams.filter.searchreference.Replace("'", "''"));//CHK SQL
                if (p_oParams.filter.searchdescription != null)
                    l_strfilter += string.Format(" AND (DETAILS.REMITTANCEINFORMATION LIKE N'%{0}%' OR DETAILS.REMITTANCEINFORMATIONREF LIKE N'%{0}%' OR DETAILS.REMITTANCEID LIKE N'%{0}%')", p_oParams.filter.searchdescription.Replace("'", "''"));//CHK SQL
                if (p_oParams.filter.searchchecknum != null)
                    l_strfilter += string.Format(" AND DETAILS.CHECKNUMBER LIKE N'%{0}%'", p_oParams.filter.searchchecknum.Replace("'", "''"));//CHK SQL
                if (p_oParams.filter.searchinstrid != null)
                    l_strfilter += string.Format(" AND DETAILS.INSTRUCTIONID LIKE N'%{0}%'", p_oParams.filter.searchinstrid.Replace("'", "''"));//CHK SQL
                if (p_oParams.filter.searchendid != null)
                    l_strfilter += string.Format(" AND DETAILS.ENDTOENDID LIKE N'%{0}%'", p_oParams.filter.searchendid.Replace("'", "''"));//CHK SQL
                if (p_oParams.filter.searchtrnid != null)
                    l_strfilter += string.Format(" AND DETAILS.TRANSACTIONID LIKE N'%{0}%'", p_oParams.filter.searchtrnid.Replace("'", "''"));//CHK SQL
                if (p_oParams.filter.searchpayinfoid != null)
                    l_strfilter += string.Format(" AND DETAILS.PAYMENTINFORMATIONID LIKE N'%{0}%'", p_oParams.filter.searchpayinfoid.Replace("'", "''"));//CHK SQL
                if (p_oParams.filter.searchaccsrvref != null)
                    l_strfilter += string.Format(" AND DETAILS.ACCOUNTSERVICERREFERENCE LIKE N'%{0}%'", p_oParams.filter.searchaccsrvref.Replace("'", "''"));//CHK SQL
                if (p_oParams.filter.searchmdteid != null)
                    l_strfilter += string.Format(" AND DETAILS.MANDATEID LIKE N'%{0}%'", p_oParams.filter.searchmdteid.Replace("'", "''"));//CHK SQL
                if (p_oParams.filter.searchdebname != null)
                    l_strfilter += string.Format(" AND DETAILS.DEBTORNAME LIKE N'%{0}%'", p_oParams.filter.searchdebname.Replace("'", "''"));//CHK SQL
                if (p_oParams.filter.searchcredname != null)
                    l_strfilter += string.Format(" AND DETAILS.CREDITORNAME LIKE N'%{0}%'", p_oParams.filter.searchcredname.Replace("'", "''"));//CHK SQL
                // An amount condition needs both the value and the operator; two slots per column
                // allow a range, e.g. operators ">=" 10 and "<=" 20 give " AND
                // DETAILS.TRANSACTIONAMOUNT >= 10 AND DETAILS.TRANSACTIONAMOUNT <= 20".
                if (p_oParams.filter.searchtrnamount1type != null && p_oParams.filter.searchtrnamount1 != null)
                    l_strfilter += m_AmountCondition("TRANSACTIONAMOUNT", p_oParams.filter.searchtrnamount1, p_oParams.filter.searchtrnamount1type);//CHK SQL
                if (p_oParams.filter.searchtrnamount2type != null && p_oParams.filter.searchtrnamount2 != null)
                    l_strfilter += m_AmountCondition("TRANSACTIONAMOUNT", p_oParams.filter.searchtrnamount2, p_oParams.filter.searchtrnamount2type);//CHK SQL
                if (p_oParams.filter.searchinstramount1type != null && p_oParams.filter.searchinstramount1 != null)
                    l_strfilter += m_AmountCondition("INSTRUCTEDAMOUNT", p_oParams.filter.searchinstramount1, p_oParams.filter.searchinstramount1type);//CHK SQL
                if (p_oParams.filter.searchinstramount2type != null && p_oParams.filter.searchinstramount2 != null)
                    l_strfilter += m_AmountCondition("INSTRUCTEDAMOUNT", p_oParams.filter.searchinstramount2, p_oParams.filter.searchinstramount2type);//CHK SQL
                if (p_oParams.filter.searchcontramount1type != null && p_oParams.filter.searchcontramount1 != null)
                    l_strfilter += m_AmountCondition("COUNTERVALUEAMOUNT", p_oParams.filter.searchcontramount1, p_oParams.filter.searchcontramount1type);//CHK SQL
                if (p_oParams.filter.searchcontramount2type != null && p_oParams.filter.searchcontramount2 != null)
                    l_strfilter += m_AmountCondition("COUNTERVALUEAMOUNT", p_oParams.filter.searchcontramount2, p_oParams.filter.searchcontramount2type);//CHK SQL
                if (p_oParams.filter.searchtrnamountcurr != null)
                    l_strfilter += string.Format(" AND DETAILS.TRANSACTIONAMOUNTCURRENCY = N'{0}'", p_oParams.filter.searchtrnamountcurr.Replace("'", "''"));//CHK SQL
                if (p_oParams.filter.searchinstramountcurr != null)
                    l_strfilter += string.Format(" AND DETAILS.INSTRUCTEDAMOUNTCURRENCY = N'{0}'", p_oParams.filter.searchinstramountcurr.Replace("'", "''"));//CHK SQL
                if (p_oParams.filter.searchcontramountcurr != null)
                    l_strfilter += string.Format(" AND DETAILS.COUNTERVALUEAMOUNTCURRENCY = N'{0}'", p_oParams.filter.searchcontramountcurr.Replace("'", "''"));//CHK SQL

                // The connection is opened only after the whole filter is built, so a bad filter
                // value throws before any database work is done.
                l_oConnect.Open(p_oLoggedUser.ActiveConnection);
                l_oCommand.ActiveConnection = l_oConnect;

                // Operation Details

                if (p_oLoggedUser.IsOracleConnection())
                {
                    // Force le mode numerique à l'us en base pour eviter les ruptures sur autre locale
                    object c = Type.Missing;
                    // On Oracle the session's decimal character is set to '.' and its group
                    // character to a space before the main query runs. This is needed because the
                    // amount literals from m_AmountCondition and the TO_NCHAR text in the
                    // aggregates use the invariant '.' form.
                    object oParams = Type.Missing;
                    ADODB.Command cmd = new ADODB.Command();
                    cmd.ActiveConnection = l_oConnect;
                    cmd.CommandText = "alter session set NLS_NUMERIC_CHARACTERS = '. '";
                    cmd.Execute(out c, ref oParams, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                // REFERENCE takes the first non-empty of ENDTOENDID, INSTRUCTIONID, TRANSACTIONID,
                // then ACCOUNTSERVICERREFERENCE; AMOUNT and CURRENCY prefer the instructed, then
                // transaction, then countervalue values, skipping NULL, zero and empty. INTEREST
                // and CHRGS flatten child rows into one string: fields joined by '~', rows by 'µ',
                // NULL fields written as _NULL_, and amounts negated when CREDITINDICATOR is 0.
                // For two interest rows this gives e.g. "A~-5~EUR" + "µ" + "B~3~#NULL#". Oracle
                // uses LISTAGG; SQL Server uses FOR XML PATH and STUFF to drop the leading 'µ'.
                string l_strInnerSQL = string.Format("SELECT IDENTRY, IDENTRYDETAILS, (CASE WHEN ENDTOENDID IS NULL OR ENDTOENDID = N'' THEN CASE WHEN INSTRUCTIONID IS NULL OR INSTRUCTIONID = N'' THEN CASE WHEN TRANSACTIONID IS NULL OR TRANSACTIONID = N'' THEN ACCOUNTSERVICERREFERENCE ELSE TRANSACTIONID END ELSE INSTRUCTIONID END ELSE ENDTOENDID END) AS REFERENCE, " +
                        "(CASE WHEN INSTRUCTEDAMOUNT IS NULL OR INSTRUCTEDAMOUNT = 0 THEN CASE WHEN TRANSACTIONAMOUNT IS NULL OR TRANSACTIONAMOUNT = 0 THEN COUNTERVALUEAMOUNT ELSE TRANSACTIONAMOUNT END ELSE INSTRUCTEDAMOUNT END) AS AMOUNT, " +
                        "(CASE WHEN INSTRUCTEDAMOUNTCURRENCY IS NULL OR INSTRUCTEDAMOUNTCURRENCY = N'' THEN CASE WHEN TRANSACTIONAMOUNTCURRENCY IS NULL OR TRANSACTIONAMOUNTCURRENCY = N'' THEN COUNTERVALUEAMOUNTCURRENCY ELSE TRANSACTIONAMOUNTCURRENCY END ELSE INSTRUCTEDAMOUNTCURRENCY END) AS CURRENCY, BTCINTERNE AS TYPE, " +
                        "(CASE WHEN UNSTRUCTUREDREMITTANCEINFORMAT IS NULL OR UNSTRUCTUREDREMITTANCEINFORMAT = N'' THEN STRUCTUREDREMITTANCEINFOREF ELSE UNSTRUCTUREDREMITTANCEINFORMAT END) AS DESCRIPTION, " +
                        "ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICERREFERENCE, TRANSACTIONAMOUNT, TRANSACTIONAMOUNTCURRENCY, INSTRUCTEDAMOUNT, INSTRUCTEDAMOUNTCURRENCY, " +
                        "COUNTERVALUEAMOUNT, COUNTERVALUEAMOUNTCURRENCY, TAXTOTALAMOUNT, TAXTOTALCURRENCY, UNSTRUCTUREDREMITTANCEINFORMAT AS REMITTANCEINFORMATION, " +
                        "STRUCTUREDREMITTANCEINFOREF AS REMITTANCEINFORMATIONREF, REMITTANCEID, MESSAGEIDENTIFICATION, CHECKNUMBER, MANDATEID, BTCDOMAINCODE AS BANKTRANSACTIONCODE, " +
                        "BTCFAMILYCODE AS BANKTRANSACTIONFAMILYCODE, BTCSUBFAMILYCODE AS BANKTRANSACTIONSUBFAMILYCODE, BTCLOCALCODE AS BANKTRANSACTIONLOCALCODE, " +
                        "BTCLOCALCODEISSUER AS BANKTRANSACTIONLOCALCODEISSUER, PAYMENTINFORMATIONIDENTIFICATI AS PAYMENTINFORMATIONID, " +
                        "INSTRUCTEDAMOUNTSOURCECURRENCY, INSTRUCTEDAMOUNTTARGETCURRENCY, INSTRUCTEDAMOUNTUNITCURRENCY, INSTRUCTEDAMOUNTEXCHANGERATE, INSTRUCTEDAMOUNTEXCHANGECONTRA, " +
                        "INSTRUCTEDAMOUNTQUOTATIONDATE, TRANSACTIONAMOUNTSOURCECURRENC, TRANSACTIONAMOUNTTARGETCURRENC, TRANSACTIONAMOUNTUNITCURRENCY, " +
                        "TRANSACTIONAMOUNTEXCHANGERATE, TRANSACTIONAMOUNTEXCHANGECONTR AS TRANSACTIONAMOUNTEXCHANGECONT, TRANSACTIONAMOUNTQUOTATIONDATE, COUNTERVALUEAMOUNTSOURCECURREN, " +
                        "COUNTERVALUEAMOUNTTARGETCURREN, COUNTERVALUEAMOUNTUNITCURRENCY AS COUNTERVALUEAMOUNTUNITCURRENC, COUNTERVALUEAMOUNTEXCHANGERATE, COUNTERVALUEAMOUNTQUOTATIONDAT, " +
                        "COUNTERVALUEAMOUNTEXCHANGECONT AS COUNTERVALUEAMOUNTEXCHANGECON, AVAILABILITYDATE, AVAILABILITYNBOFDAYS, DEBTORNAME, DEBTORADDRESS, DEBTORID, " +
                        "DEBTORACCOUNT, ULTIMATEDEBTORNAME, ULTIMATEDEBTORADDRESS, ULTIMATEDEBTORID, CREDITORNAME, CREDITORADDRESS, CREDITORID, CREDITORACCOUNT, ULTIMATECREDITORNAME, " +
                        "ULTIMATECREDITORADDRESS, ULTIMATECREDITORID, PURPOSECODE, INTERBANKSETTLEMENTDATE, TAXBASEAMOUNT, TAXBASECURRENCY, RETURNINFORMATIONREASONCODE, " +
                        "RETURNINFORMATIONORIGINATORNAM, RETURNINFORMATIONORIGINATORID, RETURNINFORMATIONREASONCODE2, RETURNINFORMATIONADDITIONALINF, RETURNINFORMATIONTRANSINITDATE, " +
                        "NEXTREMITTANCEDATE, NBREMITTANCES, INITIATINGPARTYNAME, INITIATINGPARTYADDRESS, INITIATINGPARTYCOUNTRY, INITIATINGPARTYID, DEBTORCOUNTRY, DEBTORACCOUNTCURRENCY, ULTIMATEDEBTORCOUNTRY, " +
                        "CREDITORCOUNTRY, CREDITORACCOUNTCURRENCY, ULTIMATECREDITORCOUNTRY, DEBTORAGENTBIC, CREDITORAGENTBIC, STRUCTUREDREMITTANCEINFOCODE, ADDITIONALTRANSACTIONINFORMATI, CMC7Z3, CMC7Z2, " +
                        "TELEREGLEMENTVALIDATIONDATE, TELEREGLEMENTCPOP, TELEREGLEMENTADHESION, TELEREGLEMENTINDBALPAIEMENTS, TELEREGLEMENTBANKCENTER, CORRECTEDDEBTORACCOUNT, SHORTCREDITORNAME, " +
                        "CORRECTEDCREDITORACCOUNT, NULL AS REFREJIC, " + (p_oLoggedUser.IsOracleConnection() ?
                        "(SELECT LISTAGG(CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END || N'~' || CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END, 'TM') END || N'~' || CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END, N'µ') FROM DTSACCTNTF_ED_INTEREST C WHERE C.IDENTRYDETAILS = DTSACCTNTF_ENTRYDETAILS.IDENTRYDETAILS) AS INTEREST, " +
                        "(SELECT LISTAGG(CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END || N'~' || CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END, 'TM') END || N'~' || CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END || N'~' || CASE WHEN TAXRATE IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TAXRATE, 'TM') END || N'~' || CASE WHEN TAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TAXAMOUNT, 'TM') END || N'~' || CASE WHEN TAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TAXCURRENCY END || N'~' || CASE WHEN TOTALCHGANDTAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TOTALCHGANDTAXAMOUNT, 'TM') END || N'~' || CASE WHEN TOTALCHGANDTAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TOTALCHGANDTAXCURRENCY END || N'~' || CASE WHEN RATE IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(RATE, 'TM') END || N'~' || CASE WHEN BEARER IS NULL THEN N'" + _NULL_ + "' ELSE BEARER END || N'~' || CASE WHEN TAXID IS NULL THEN N'" + _NULL_ + "' ELSE TAXID END, N'µ') FROM DTSACCTNTF_ED_CHRGS C WHERE C.IDENTRYDETAILS = DTSACCTNTF_ENTRYDETAILS.IDENTRYDETAILS) AS CHRGS "
                        :
                        "(SELECT STUFF((SELECT N'µ' + CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END + N'~' + CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END AS NVARCHAR(30)) END + N'~' + CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END FROM DTSACCTNTF_ED_INTEREST C WHERE C.IDENTRYDETAILS = DTSACCTNTF_ENTRYDETAILS.IDENTRYDETAILS FOR XML PATH('')), 1, 1, '')) AS INTEREST, " +
                        "(SELECT STUFF((SELECT N'µ' + CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END + N'~' + CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END AS NVARCHAR(30)) END + N'~' + CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END + N'~' + CASE WHEN TAXRATE IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TAXRATE AS NVARCHAR(30)) END + N'~' + CASE WHEN TAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TAXAMOUNT AS NVARCHAR(30)) END + N'~' + CASE WHEN TAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TAXCURRENCY END + N'~' + CASE WHEN TOTALCHGANDTAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TOTALCHGANDTAXAMOUNT AS NVARCHAR(30)) END + N'~' + CASE WHEN TOTALCHGANDTAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TOTALCHGANDTAXCURRENCY END + N'~' + CASE WHEN RATE IS NULL THEN N'" + _NULL_ + "' ELSE CAST(RATE AS NVARCHAR(30)) END + N'~' + CASE WHEN BEARER IS NULL THEN N'" + _NULL_ + "' ELSE BEARER END + N'~' + CASE WHEN TAXID IS NULL THEN N'" + _NULL_ + "' ELSE TAXID END FROM DTSACCTNTF_ED_CHRGS C WHERE C.IDENTRYDETAILS = DTSACCTNTF_ENTRYDETAILS.IDENTRYDETAILS FOR XML PATH('')), 1, 1, '')) AS CHRGS ") +
                        " FROM DTSACCTNTF_ENTRYDETAILS");
                // Joins DETAILS to its entry, the entry to its notification by IDNTF, the
                // notification's LOCALACCOUNTID to the account table, and the account to its
                // agency. The four rights fragments are inserted right after their column names,
                // so each must carry its own operator. The filter string goes last because each of
                // its clauses starts with " AND".
                string l_strFromSQL = string.Format("({5}) DETAILS, {6} ENTRY, {7} STMT, DTSPAYCPTE, DTSPAYAGENCE WHERE DETAILS.IDENTRY = ENTRY.IDENTRY AND ENTRY.{8} = STMT.{8} AND DTSPAYAGENCE.CODEAGENCE = DTSPAYCPTE.CODEAGENCE AND DTSPAYCPTE.COMPTE = STMT.LOCALACCOUNTID AND STMT.VPNAME {0} AND DTSPAYCPTE.VPNAME {1} AND DTSPAYAGENCE.LIBBANK {2} AND DTSPAYCPTE.COMPTE {3} {4}",
                        m_strOriginRights,
                        m_strCompanyRights,
                        m_strBankBicRights,
                        m_strCpteRights,
                        l_strfilter,
                        l_strInnerSQL,
                        "DTSACCTNTF_ENTRY",
                        "DTSACCTNTF_NOTIFICATION",
                        "IDNTF"
                        );
                // The ORDER BY comes from m_GetDetailSortedOrder, and the page is cut by row
                // number: currentPage 3 with pageSize 20 keeps rows 41 to 60. A page of 0 or less
                // gives a range ending at 0 or below, so no rows come back.
                l_oCommand.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, DETAILS.* FROM {1}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}",
                    m_GetDetailSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder),
                    l_strFromSQL,
                    (p_oParams.currentPage - 1) * p_oParams.pageSize + 1,
                    p_oParams.currentPage * p_oParams.pageSize);

                object oEmpty = Type.Missing;
                // Execute returns a new recordset, and it replaces the one created at declaration.
                rs = l_oCommand.Execute(out oEmpty);

                while (!rs.EOF)
                {
                    OperationDetail detail = new OperationDetail();
                    // m_FillOperationDetail gets each row along with the user culture and the
                    // currency list loaded before the connection opened.
                    m_FillOperationDetail(detail, rs, p_oLoggedUser.GetUserLanguageCulture(), oCurrencies);

                    listOperationDetail.Add(detail);

                    rs.MoveNext();
                }
                // The page recordset is closed before the count runs, because the count query
                // reuses rs.
                rs.Close();

                l_oCommand = null;

                // Récupération du nombre d'opérations correspondant aux critères
                if (p_oParams.bGetCount)
                {
                    l_oCommand = new ADODB.Command();
                    l_oCommand.ActiveConnection = l_oConnect;
                    // The count reuses the same FROM and WHERE text without the paging wrapper, so
                    // it reports every row that matches the filter and the rights, not only the
                    // current page.
                    l_oCommand.CommandText = string.Format("SELECT COUNT(*) FROM {0}", l_strFromSQL);

                    rs = l_oCommand.Execute(out oEmpty);
                    if (!rs.EOF) p_iCount = Convert.ToInt32(rs.Fields[0].Value);
                }

                // The connection is set to null after closing, so it is not used again once the
                // method has succeeded.
                l_oConnect.Close();
                l_oConnect = null;
            }
            catch (Exception e)
            {
                // Failures close the connection only if it is still open, then rethrow the error
                // to the caller.
                if (l_oConnect != null && l_oConnect.State == (int)ADODB.ObjectStateEnum.adStateOpen) l_oConnect.Close();
                throw e;
            }

            return (listOperationDetail);
        }
        #endregion


        // ****************************************************
        //         Gestion des options utilisateur
        // ****************************************************
        #region public void OperationOptionsGet(UMAPILib.UMAPIUser p_oLoggedUser, ref System.Collections.Generic.List<OperationOption> options)
        public void OperationOptionsGet(UMAPILib.UMAPIUser p_oLoggedUser, ref System.Collections.Generic.List<OperationOption> options)
        {
            ADODB.Connection l_oConnect = new ADODB.Connection();
            ADODB.Command l_oCommand = new ADODB.Command();
            ADODB.Recordset rs = new ADODB.Recordset();
            // The caller's list is replaced before the try block, so on failure the caller still
            // holds a new, empty list rather than its old contents.
            options = new System.Collections.Generic.List<OperationOption>();
            try
            {
                l_oConnect.Open(p_oLoggedUser.ActiveConnection);
                l_oCommand.ActiveConnection = l_oConnect;

                // Options
                l_oCommand.CommandText = string.Format("SELECT OPTNAME, OPTVALUE FROM DTSACCTNTF_USERPREF WHERE USER_CODE  = N'{0}'", p_oLoggedUser.Code);//CHK SQL

                object oEmpty = Type.Missing;
                // Reads every OPTNAME/OPTVALUE row stored under the user's code, in whatever order
                // the database returns them.
                rs = l_oCommand.Execute(out oEmpty);

                while (!rs.EOF)
                {
                    // Column 0 becomes the option name and column 1 its value.
                    options.Add(new OperationOption { name = rs[0], value = rs[1] });
                    rs.MoveNext();
                }

                l_oCommand = null;

                l_oConnect.Close();
                l_oConnect = null;
            }
            catch (Exception e)
            {
                if (l_oConnect != null && l_oConnect.State == (int)ADODB.ObjectStateEnum.adStateOpen) l_oConnect.Close();
                throw e;
            }
        }
        #endregion

        #region public void OperationOptionsSave(UMAPILib.UMAPIUser p_oLoggedUser, System.Collections.Generic.List<OperationOption> options)
        public void OperationOptionsSave(UMAPILib.UMAPIUser p_oLoggedUser, System.Collections.Generic.List<OperationOption> options)
        {
            // Replaces the user's whole option set inside one transaction: all of the user's rows
            // are deleted, then one row is inserted per list entry.
            ADODB.Connection l_oConnect = new ADODB.Connection();
            ADODB.Command l_oCommand = new ADODB.Command();
            ADODB.Recordset rs = new ADODB.Recordset();
            object oEmpty = Type.Missing;
            try
            {
                l_oConnect.Open(p_oLoggedUser.ActiveConnection);
                // The transaction starts before the DELETE, so a failed INSERT rolls back the
                // delete as well and the old options stay.
                l_oConnect.BeginTrans();
                l_oCommand.ActiveConnection = l_oConnect;

                l_oCommand.CommandText = string.Format("DELETE FROM DTSACCTNTF_USERPREF WHERE USER_CODE  = N'{0}'", p_oLoggedUser.Code);//CHK SQL

                // An empty options list leaves the user with no stored options once the commit
                // runs.
                l_oCommand.Execute(out oEmpty, ref oEmpty, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                for (int index = 0; index < options.Count; index++)
                {
                    // A null name or value is stored as an empty string, and single quotes in name
                    // and value are doubled. Duplicate names in the list are inserted as separate
                    // rows.
                    l_oCommand.CommandText = string.Format("INSERT INTO DTSACCTNTF_USERPREF(USER_CODE, OPTNAME, OPTVALUE) VALUES (N'{0}', N'{1}', N'{2}')", p_oLoggedUser.Code, (options[index].name ?? "").Replace("'", "''"), (options[index].value ?? "").Replace("'", "''"));//CHK SQL
                    l_oCommand.Execute(out oEmpty, ref oEmpty, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                l_oCommand = null;

                // Nothing is kept until this commit; only after it is the connection closed and
                // set to null.
                l_oConnect.CommitTrans();
                l_oConnect.Close();
                l_oConnect = null;
            }
            catch (Exception e)
            {
                // Rollback is tried only while the connection is still open, which covers errors
                // from BeginTrans onward.
                if (l_oConnect != null && l_oConnect.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    l_oConnect.RollbackTrans();
                    l_oConnect.Close();
                }
                throw e;
            }
        }
        #endregion

        #region Private m_UpdateWorkType
        /*****************************************************************
         * Modifie une donnée bittée workType
         ****************************************************************/
        private void m_UpdateWorkType(ref int workType, int index, bool Value)
        {
            // Sets one bit in the low 8 bits of workType: it splits the value into a BitArray with
            // the least significant bit first, changes bit index, and rebuilds the number.
            int i = 0;
            System.Collections.BitArray currBit = new System.Collections.BitArray(8);

            for (i = 0; i < 8; i++)
            {
                // With 11 (binary 1011), this loop fills bits 0, 1 and 3; any bits above 7 are
                // lost because only 8 divisions happen.
                currBit[i] = ((workType % 2) == 0) ? false : true;
                workType = workType / 2;
            }

            // The index must be between 0 and 7, or the BitArray throws
            // ArgumentOutOfRangeException.
            currBit[index] = Value;

            workType = 0;

            // The rebuild reads bits from 7 down to 0, shifting left each time; clearing bit 1 of
            // 11 gives binary 1001, which is 9.
            for (i = 0; i < 8; i++)
            {
                workType = workType * 2;
                workType = workType + ((currBit[7 - i]) ? 1 : 0);
            }
        }

        #endregion

        #region public void PublishingPdf(string p_strType, string[] p_listElmnt, string l_strFilePath)
        /// <summary>
        /// Asks the formatter component to render either movements (type "TRNOPE", by entry ID) or
        /// statements (type "STMTOPE", by notification ID) to l_strFilePath. Any other type, or an
        /// empty element list, throws before anything is opened.
        /// </summary>
        public void PublishingPdf(string p_strType, string[] p_listElmnt, string l_strFilePath)
        {
            ADODB.Connection l_oConnect = new ADODB.Connection();
            // Création du driver de formatteur direct
            string l_strDSNCFFmtDrv = "RDC_EDITION";
            string l_strFormatter = "";
            string l_strParam = "";
            string l_strLoggingDir = "";
            string l_strError = "";
            string l_strTrace;
            long l_lRc;
            string where = "";
            int l_iFmtConnectNum;
            //
            // Config Driver
            //
            int l_iMaxRunner = 10;
            // Both calls clear bits of a value that starts at 0, so the option word passed to the
            // formatter stays 0.
            int l_iWorkOption = 0;
            m_UpdateWorkType(ref l_iWorkOption, 1 /* bifValueVisibility                */, false);
            m_UpdateWorkType(ref l_iWorkOption, 3, false /* bifMediaDestinationVisibility    */);


            if (p_listElmnt.Length == 0) throw new Exception("Please select at least one element.");

            if (p_strType == "TRNOPE")
            {
                where = " WHERE DTSACCTNTF_ENTRY.IDENTRY IN (";
                // Builds a quoted, comma-separated IN list with single quotes doubled; ["A","B"]
                // gives " WHERE DTSACCTNTF_ENTRY.IDENTRY IN ('A','B')".
                for (int l_iRcd = 0; l_iRcd < p_listElmnt.Length; l_iRcd++)
                {
                    if (l_iRcd == 0) where = where + "'" + p_listElmnt[l_iRcd].Replace("'", "''") + "'";
                    else where = where + ",'" + p_listElmnt[l_iRcd].Replace("'", "''") + "'";
                }
                where += ")";
                // The formatter name decides the layout that is produced; the statement branch
                // below uses the same loop with another column and formatter.
                l_strFormatter = "RELOP_MOVEMENT_EDITION";
            }
            else if (p_strType == "STMTOPE")
            {
                where = " WHERE DTSACCTNTF_NOTIFICATION.IDNTF IN (";
                for (int l_iRcd = 0; l_iRcd < p_listElmnt.Length; l_iRcd++)
                {
                    if (l_iRcd == 0) where = where + "'" + p_listElmnt[l_iRcd].Replace("'", "''") + "'";
                    else where = where + ",'" + p_listElmnt[l_iRcd].Replace("'", "''") + "'";
                }
                where += ")";
                l_strFormatter = "RELOP_STATEMENT_EDITION";
            }
            else throw new Exception("unknown type.");

            l_strParam = " \"\" \"P\" \"" + l_strFilePath + "\" \"" + DsnFi.Replace("\"", "\\\"") + "\" \"" + where.Replace("\"", "\\\"") + "\"";

            CFFMTMODLib.CFFmtRun l_oFmtRun = new CFFMTMODLib.CFFmtRun();
            // The connection opens before the try block, so if Open fails there is nothing to
            // close and the finally block is skipped.
            l_oConnect.Open(DsnFi);
            try
            {
            l_oFmtRun.ActiveConnection = l_oConnect;


            // Connexion au driver 
            l_iFmtConnectNum = l_oFmtRun.FMTConnect("DTS");

            // Runs the formatter under the "DTS" session with up to 10 runners; a non-zero return
            // code means it failed.
            l_lRc = l_oFmtRun.FMTWorkExecute("DTS",
                l_strDSNCFFmtDrv,
                l_strFormatter,
                l_strParam,
                l_strLoggingDir,
                false,
                l_iMaxRunner,
                l_iWorkOption);

            if (l_lRc != 0)
            {
                // The error text is fetched right away and kept for the exception thrown after
                // cleanup; the trace is still read and the session disconnected afterwards.
                l_oFmtRun.FMTGetErrorString(out l_strError, out int l_lCount);
                if (Debug) Console.WriteLine("PublishingPdf Error [" + l_strError + "]");
            }
            //Trace Backtrace de l'appel serveur au formatteur
            l_strTrace = l_oFmtRun.FMTReadTraceEx();
            // Error and trace text go to the console only when Debug is set.
            if (Debug) Console.WriteLine("PublishingPdf Trace [" + l_strTrace + "]");

            //Terminer la session CFFMT DLL de la mise en forme
            l_oFmtRun.FMTDisconnect(l_iFmtConnectNum);
            }
            finally
            {
                // The connection is closed whether or not the formatter call threw.
                if (l_oConnect.State == (int)ADODB.ObjectStateEnum.adStateOpen) l_oConnect.Close();
            }

            // A formatter failure is raised only after disconnect and close, carrying both the
            // error text and the trace.
            if (l_lRc != 0) throw new Exception("PublishingPdf Error[" + l_strError + "] Trace [" + l_strTrace + "]");
        }
        #endregion

        /// <summary>
        /// Builds one amount clause for the filter. The operator is trimmed and must be one of the
        /// seven listed comparison signs; a null operator becomes "" and is rejected.
        /// </summary>
        private static string m_AmountCondition(string p_strColumn, object p_oAmount, object p_oOperator)
        {
            string l_strOperator = Convert.ToString(p_oOperator).Trim();
            if (Array.IndexOf(new string[] { "=", "<>", "!=", "<", "<=", ">", ">=" }, l_strOperator) < 0)
                throw new ArgumentException("invalid amount operator.");
            // The amount is parsed and then printed with the invariant culture, so the SQL literal
            // always uses '.'; ("TRANSACTIONAMOUNT", "12.5", " >= ") gives " AND
            // DETAILS.TRANSACTIONAMOUNT >= 12.5". Text that is not a number makes Convert throw.
            decimal l_dAmount = Convert.ToDecimal(p_oAmount, System.Globalization.CultureInfo.InvariantCulture);
            return string.Format(" AND DETAILS.{0} {1} {2}", p_strColumn, l_strOperator, l_dAmount.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Marker written in place of NULL fields in the INTEREST and CHRGS strings, so an empty
        /// value can be told apart from a missing one when the string is split on '~'.
        /// </summary>
        private static string _NULL_ = "#NULL#";
    }
}

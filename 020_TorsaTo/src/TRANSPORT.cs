/*
 * Writes the fields of a transport dashboard request into BCPDASHBOARDDATA, one row per named data
 * item, all tied to the same dashboard element id. m_BoardInsertData picks a text or short target
 * column for each item and hands each row to m_BoardExecuteInsert. That method reuses one ADODB
 * command, rebuilding its three parameters through m_BoardCreateParameter before every execution.
 */
using System;
using ADODB;

namespace TorsaTo
{
    public partial class TRANSPORT
    {
        private void m_BoardInsertData(ref Command l_oCmd, string p_sIdElement, dynamic p_oReq)
        {
            // The catalog comes from the widget settings of the current workgroup and prefixes the
            // table name in both statements.
            string l_sCatalog = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTBOARD"].InitCatalog;
            // The two statements differ only in the value column, TVARCHAR or TSHORT. Either way
            // the value is bound as a wide string parameter.
            string l_sInsertVarchar = "INSERT INTO " + l_sCatalog + ".BCPDASHBOARDDATA (ID_DASHBELMNT, DATANAME_DASHBDATA, TVARCHAR) VALUES (?, ?, ?)";
            string l_sInsertShort = "INSERT INTO " + l_sCatalog + ".BCPDASHBOARDDATA (ID_DASHBELMNT, DATANAME_DASHBDATA, TSHORT) VALUES (?, ?, ?)";

            m_BoardExecuteInsert(l_oCmd, l_sInsertVarchar, p_sIdElement, "EVTPERIOD", (string)p_oReq.evtperiod);
            // Apostrophes are stripped from the count values before they go to the TSHORT column.
            m_BoardExecuteInsert(l_oCmd, l_sInsertShort, p_sIdElement, "EVTNBPAYSUCCESS", ((string)p_oReq.evtnbpaysuccess).Replace("'", ""));
            m_BoardExecuteInsert(l_oCmd, l_sInsertShort, p_sIdElement, "EVTNBPAYFAILED", ((string)p_oReq.evtnbpayfailed).Replace("'", ""));
            m_BoardExecuteInsert(l_oCmd, l_sInsertShort, p_sIdElement, "EVTNBSTMTSUCCESS", ((string)p_oReq.evtnbstmtsuccess).Replace("'", ""));
            m_BoardExecuteInsert(l_oCmd, l_sInsertShort, p_sIdElement, "EVTNBSTMTFAILED", ((string)p_oReq.evtnbstmtfailed).Replace("'", ""));
            m_BoardExecuteInsert(l_oCmd, l_sInsertShort, p_sIdElement, "STATEVOLNBPAYBANK", ((string)p_oReq.statevolnbpaybank).Replace("'", ""));
            m_BoardExecuteInsert(l_oCmd, l_sInsertVarchar, p_sIdElement, "STATEVOLNBPAYBANKPERIOD", (string)p_oReq.statevolnbpaybankperiod);
            m_BoardExecuteInsert(l_oCmd, l_sInsertShort, p_sIdElement, "STATEVOLNBSTMTBANK", ((string)p_oReq.statevolnbstmtbank).Replace("'", ""));
            // Convert.ToString turns a null value into an empty string, while the plain string
            // casts on the other period lines pass null through, which becomes DBNull.
            m_BoardExecuteInsert(l_oCmd, l_sInsertVarchar, p_sIdElement, "STATEVOLNBSTMTBANKPERIOD", Convert.ToString((object)p_oReq.statevolnbstmtbankperiod));
            m_BoardExecuteInsert(l_oCmd, l_sInsertShort, p_sIdElement, "STATEREPPAYBANK", ((string)p_oReq.statereppaybank).Replace("'", ""));
            m_BoardExecuteInsert(l_oCmd, l_sInsertVarchar, p_sIdElement, "STATEREPPAYBANKPERIOD", (string)p_oReq.statereppaybankperiod);
            m_BoardExecuteInsert(l_oCmd, l_sInsertShort, p_sIdElement, "STATEREPSTMTBANK", ((string)p_oReq.staterepstmtbank).Replace("'", ""));
            m_BoardExecuteInsert(l_oCmd, l_sInsertVarchar, p_sIdElement, "STATEREPSTMTBANKPERIOD", (string)p_oReq.staterepstmtbankperiod);
            m_BoardExecuteInsert(l_oCmd, l_sInsertShort, p_sIdElement, "STATEREPFILESSERVBANK", ((string)p_oReq.staterepfilesservbank).Replace("'", ""));
            m_BoardExecuteInsert(l_oCmd, l_sInsertVarchar, p_sIdElement, "STATEREPFILESSERVBANKPERIOD", (string)p_oReq.staterepfilesservbankperiod);
        }

        private static void m_BoardExecuteInsert(Command l_oCmd, string p_sCommandText, string p_sIdElement, string p_sDataName, string p_sValue)
        {
            object l_oRecordsAffected;
            object l_oParameters = Type.Missing;

            // The command is shared across all fifteen inserts, so old parameters are removed
            // first. Without this, the second insert would carry six parameters.
            while (l_oCmd.Parameters.Count > 0)
            {
                l_oCmd.Parameters.Delete(0);
            }
            l_oCmd.CommandText = p_sCommandText;
            // The ? placeholders bind by position, so the append order must match the column order
            // in the INSERT.
            l_oCmd.Parameters.Append(m_BoardCreateParameter(l_oCmd, "ID_DASHBELMNT", p_sIdElement));
            l_oCmd.Parameters.Append(m_BoardCreateParameter(l_oCmd, "DATANAME_DASHBDATA", p_sDataName));
            l_oCmd.Parameters.Append(m_BoardCreateParameter(l_oCmd, "VALUE", p_sValue));

            ((_Command)l_oCmd).Execute(out l_oRecordsAffected, ref l_oParameters, (int)ExecuteOptionEnum.adExecuteNoRecords);
        }

        private static Parameter m_BoardCreateParameter(Command l_oCmd, string p_sName, string p_sValue)
        {
            // The declared size is at least 1. For example, "abc" gives 3, while null or "" gives
            // 1.
            int l_iSize = Math.Max(1, p_sValue == null ? 0 : p_sValue.Length);
            object l_oValue = p_sValue == null ? (object)DBNull.Value : p_sValue;
            return l_oCmd.CreateParameter(p_sName, DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, l_iSize, l_oValue);
        }
    }
}

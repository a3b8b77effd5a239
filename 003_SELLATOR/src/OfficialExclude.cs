/*
 * Fetches lists of program names and produces PDF editions of single entries for the types OFAC,
 * UN and EU, each working from the logged user's connection string. ProgramList runs one grouped
 * query chosen by type over an ADODB connection and returns the trimmed first-column values.
 * Edition builds a WHERE clause for one id and passes it, with a temporary PDF path, to the
 * formatter engine. It then returns that path, or throws with the engine's error text and trace.
 * m_UpdateWorkType builds the bit flags Edition passes as the job's work type.
 */
namespace SELLATOR
{
    using ADODB;
    using CFFMTMODLib;
    using Microsoft.CSharp.RuntimeBinder;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using UMAPILib;

    public partial class OfficialExclude
    {
        public static List<string> ProgramList(string p_sType, UMAPILib.UMAPIUser p_oLoggedUser)
        {
            List<string> item = new List<string>();
            // Any other type returns an empty list without opening a connection.
            if (((p_sType != "OFAC") && (p_sType != "UN")) && (p_sType != "EU"))
            {
                return item;
            }
            ADODB.Connection connection = new ADODB.Connection();
            Command command = new Command();
            Recordset recordset = new Recordset();
            try
            {
                connection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                command.ActiveConnection = connection;
                string str = p_sType;
                switch (str)
                {
                    case "OFAC":
                        // GROUP BY with ORDER BY gives each distinct value once, in ascending
                        // order.
                        command.CommandText = "SELECT PROGRAM FROM DTSAFOFACSDNPROGRAMLIST GROUP BY PROGRAM ORDER BY PROGRAM ASC";
                        break;

                    case "UN":
                        command.CommandText = "SELECT TYPELST FROM DTSAFUNENTRY GROUP BY TYPELST ORDER BY TYPELST ASC";
                        break;

                    case "EU":
                        command.CommandText = "SELECT PROGRAMME FROM DTSAFEUENTITY GROUP BY PROGRAMME ORDER BY PROGRAMME ASC";
                        break;
                }
                Command command2 = command;
                object obj2 = Type.Missing;
                object obj3 = Type.Missing;
                recordset = command2.Execute(out obj3, ref obj2, -1);
                while (!recordset.EOF)
                {
                    // Only the first column is read, and each value is trimmed of surrounding
                    // spaces before it is added.
                    item.Add(((dynamic) recordset.Fields[0].Value).Trim());
                    recordset.MoveNext();
                }
                command = null;
                connection.Close();
                connection = null;
            }
            catch (Exception exception)
            {
                // State 1 is the ADODB open state, so the connection is closed only if it was
                // opened before the failure; the exception is then passed on to the caller.
                if ((connection != null) && (connection.State == 1))
                {
                    connection.Close();
                }
                throw exception;
            }
            return item;
        }

        /// <summary>
        /// Splits the low 8 bits of workType into a BitArray, least significant first, sets bit
        /// index to Value, and rebuilds the number most significant first. Any bits above the
        /// eighth are dropped. Example: 10 (00001010) with index 1 and false gives 00001000, which
        /// is 8.
        /// </summary>
        private static void m_UpdateWorkType(ref int workType, int index, bool Value)
        {
            BitArray array = new BitArray(8);
            for (int i = 0; i < 8; i++)
            {
                array[i] = (workType % 2) != 0;
                workType /= 2;
            }
            array[index] = Value;
            workType = 0;
            for (int j = 0; j < 8; j++)
            {
                workType *= 2;
                workType += array[7 - j] ? 1 : 0;
            }
        }

        public static string Edition(UMAPILib.UMAPIUser p_oLoggedUser, int p_nId, string p_sType)
        {
            // A new GUID names the file, so each call writes to its own path in the temp folder,
            // and that path is returned.
            string path = string.Format("{0}{1}.pdf", Path.GetTempPath(), Guid.NewGuid().ToString());
            ADODB.Connection connection = new ADODB.Connection();
            string format = "AF_EDITION";
            string jobName = "";
            string formatterParameters = "";
            string str4 = "";
            string str5 = "";
            string traceText = "";
            object p_sInParam = "";
            long maxwait = 0L;
            string activeConnection = p_oLoggedUser.ActiveConnection;
            string str7 = p_sType;
            switch (str7)
            {
                case "OFAC":
                    jobName = "OFAC_EDITION";
                    // The id is written into the WHERE clause as an integer. For an unknown type
                    // the clause and job name stay empty.
                    p_sInParam = string.Format(" WHERE DTSAFOFACSDNENTRY.SDNUID = {0}", p_nId);
                    break;

                case "UN":
                    jobName = "UN_EDITION";
                    p_sInParam = string.Format(" WHERE DTSAFUNENTRY.UNID = {0}", p_nId);
                    break;

                case "EU":
                    jobName = "EU_EDITION";
                    p_sInParam = string.Format(" WHERE DTSAFEUENTITY.EUID = {0}", p_nId);
                    break;
            }
            // Builds five quoted arguments: an empty one, "P", the output path, the connection
            // string with its quotes escaped by backslashes, and the WHERE clause.
            formatterParameters = " \"\" \"P\" \"" + path + "\" \"" + activeConnection.Replace("\"", "\\\"") + "\" \"" + p_sInParam + "\"";
            CFFmtRun run = new CFFmtRun();
            connection.Open(activeConnection, "", "", -1);
            run.ActiveConnection = connection;
            // The handle returned here is the one passed to FMTDisconnect.
            int num2 = run.FMTConnect("RALMEDEX");
            int priority = 10;
            int workType = 0;
            // Starting from 0, clearing bits 1 and 3 leaves the value at 0.
            m_UpdateWorkType(ref workType, 1, false);
            m_UpdateWorkType(ref workType, 3, false);
            try
            {
                maxwait = run.FMTWorkExecute("RALMEDEX", format, jobName, formatterParameters, "", false, priority, workType, Type.Missing);
                // A nonzero result counts as failure, and the error string and trace are read
                // while the engine is still connected.
                if (maxwait != 0L)
                {
                    int num4;
                    run.FMTGetErrorString(out str4, out num4);
                    traceText = run.FMTReadTraceEx();
                }
            }
            finally
            {
                // Disconnect and close happen on success, on failure and on an exception of the
                // engine, before any exception is thrown.
                run.FMTDisconnect(num2);
                connection.Close();
            }
            if (maxwait != 0L)
            {
                // The message carries the engine's error string and trace. The path is returned
                // only when the job returned 0.
                throw new Exception("Edition Error[" + str4 + "] Trace [" + traceText + "]");
            }
            return path;
        }
    }
}

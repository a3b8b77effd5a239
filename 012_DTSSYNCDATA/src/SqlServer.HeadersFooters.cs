/*
 * Writes fixed T-SQL text to a caller's StreamWriter so generated scripts share the same wrappers.
 * ProcHeaderUpgrade and ProcFooterUpgrade bracket an upgrade procedure, and the caller writes its
 * body between them. The header drops any existing procedure, creates it and sets CONTEXT_INFO.
 * The footer clears CONTEXT_INFO on both success and error, then grants and runs the procedure.
 * TriggerFooter closes a trigger whose opening BEGIN and BEGIN TRY are written elsewhere.
 */
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Resources;


using System.Timers;


namespace DTSSYNCDATA

{
    public partial class SqlServer
    {
        /// <summary>
        /// Clears CONTEXT_INFO on both paths, re-raises any caught message at severity 16, and adds
        /// the END_TRIGGER label as a GOTO target before the closing END.
        /// </summary>
        public void TriggerFooter(ref StreamWriter p_oStreamWriter)
        {
            p_oStreamWriter.WriteLine(" SET CONTEXT_INFO 0x00000000");
            p_oStreamWriter.WriteLine("END TRY");
            p_oStreamWriter.WriteLine("BEGIN CATCH");
            p_oStreamWriter.WriteLine(" SET CONTEXT_INFO 0x00000000");
            // The trigger footer declares @varError itself, while the upgrade footer relies on the
            // header's declaration.
            p_oStreamWriter.WriteLine(" DECLARE @varError nvarchar(1024)");
            p_oStreamWriter.WriteLine("	SET @varError = ERROR_MESSAGE()");
            p_oStreamWriter.WriteLine("	RAISERROR(@varError,16,1)");
            p_oStreamWriter.WriteLine("END CATCH");
            p_oStreamWriter.WriteLine("END_TRIGGER:");
            p_oStreamWriter.WriteLine("END");
            p_oStreamWriter.WriteLine("GO");
        }
        
        public void ProcHeaderUpgrade(string p_strTabName,string p_strType,ref StreamWriter p_oStreamWriter,string p_strSerial1,string p_strTabAlias)
        {
            //Create Procedure Header
            p_oStreamWriter.WriteLine("IF EXISTS (SELECT name FROM sysobjects WHERE  name = N'UP_" + p_strTabAlias + "_UPGRADE' AND type = 'P')");
            p_oStreamWriter.WriteLine("BEGIN");
            p_oStreamWriter.WriteLine(" DROP PROCEDURE UP_" + p_strTabAlias + "_UPGRADE");
            p_oStreamWriter.WriteLine("END");
            p_oStreamWriter.WriteLine("GO");
            p_oStreamWriter.WriteLine("CREATE PROCEDURE UP_" + p_strTabAlias + "_UPGRADE");
            p_oStreamWriter.WriteLine("AS ");
            p_oStreamWriter.WriteLine("DECLARE @varError nvarchar(1024)");
            p_oStreamWriter.WriteLine("BEGIN TRY");
            // p_strSerial1 is written verbatim, so it must be an expression CONTEXT_INFO accepts.
            p_oStreamWriter.WriteLine("   SET CONTEXT_INFO " + p_strSerial1 + ";");
        }

        public void ProcFooterUpgrade(ref StreamWriter p_oStreamWriter,  string p_strTabAlias,string p_strSysGrantUser)
        {
            //Create Procedure Footer
            p_oStreamWriter.WriteLine(" SET CONTEXT_INFO 0x00000000");
            p_oStreamWriter.WriteLine("END TRY");
            p_oStreamWriter.WriteLine("BEGIN CATCH");
            p_oStreamWriter.WriteLine(" SET CONTEXT_INFO 0x00000000");
            // Needs the @varError declared by ProcHeaderUpgrade, so both methods must write into
            // the same procedure.
            p_oStreamWriter.WriteLine("	SET @varError = ERROR_MESSAGE()");
            p_oStreamWriter.WriteLine("	RAISERROR(@varError,16,1)");
            p_oStreamWriter.WriteLine("END CATCH");
            // GO ends the CREATE PROCEDURE batch; the later GRANT and EXECUTE then run once
            // against the created procedure.
            p_oStreamWriter.WriteLine("GO");
            p_oStreamWriter.WriteLine("GRANT EXECUTE ON OBJECT::dbo.UP_" + p_strTabAlias + "_UPGRADE TO " + p_strSysGrantUser);
            p_oStreamWriter.WriteLine("GO");
            p_oStreamWriter.WriteLine("EXECUTE UP_" + p_strTabAlias + "_UPGRADE");
            p_oStreamWriter.WriteLine("GO");
        }
    }
}

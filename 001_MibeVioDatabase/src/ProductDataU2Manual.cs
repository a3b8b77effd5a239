/*
 * Builds a JScript import script and queues it in an install batch instead of running the import
 * directly. Each matching UMAPI XML file and the localized apifmt.xml are copied into the package
 * directory, and the script is written to call the matching ActiveX import for each one. The batch
 * then gets a cscript line for that script, so the import runs only when the batch itself is run.
 */
using MibeVio.Types;
using System;
using System.IO;
using System.Text;
using UMAPILib;

namespace MibeVio.Database
{
    /// <summary> ProductData for U2 with a manual packaging option instead of the hidden package execution. </summary>
    public class ProductDataU2Manual : ProductDataU2
    {
        /// <summary> Construction. </summary>
        public ProductDataU2Manual(Product product, string language) : base(product, language)
        {
        }

        /// <summary>	Import XCS Data. </summary>
        public override void Import(DatabaseFactory databaseFactory, DatabaseProperties databaseProperties, bool transaction)
        {
            string importFile = @"imports.js";
            string targetPackagesDir = BLEDatabase.PackagePath;
            InstallBatch importScript = new InstallBatch(targetPackagesDir);
            // The script is written in code page 1252, and the false argument replaces any
            // imports.js left in the package directory.
            StreamWriter swJavascriptFile = new System.IO.StreamWriter(targetPackagesDir + @"\" + importFile, false, Encoding.GetEncoding(1252));
            try
            {
                swJavascriptFile.WriteLine("try");
                swJavascriptFile.WriteLine("{");
                swJavascriptFile.WriteLine("\tvar umapiFunctions   = new ActiveXObject(\"UMAPILib.UMAPIFunctions\");");
                // If no file name ends in umapi37.xml, the script still runs the fmt import alone.
                string[] fileEntries = System.IO.Directory.GetFiles(ProductDataU2.ImportDirectory, "*umapi37.xml");
                foreach (string fileEntry in fileEntries)
                {
                    // For example, a_umapi37.xml is copied next to the script, and the script
                    // echoes and imports that bare name.
                    string fileName = System.IO.Path.GetFileName(fileEntry);
                    System.IO.File.Copy(fileEntry, targetPackagesDir + @"\" + fileName, overwrite: true);
                    swJavascriptFile.WriteLine("\tWScript.Echo('UMAPIFunctions->Import:{0}');", fileName);
                    swJavascriptFile.WriteLine("\tumapiFunctions.Import(\"{0}\");", fileName);
                }

                swJavascriptFile.WriteLine(" ");
                swJavascriptFile.WriteLine("\tvar fmtRun   = new ActiveXObject(\"CFFmtMod.CFFmtRun\");");
                //  copy the localized fmt source data into the packages directory
                System.IO.File.Copy(LocalizedImportDirectory + @"\apifmt.xml", targetPackagesDir + @"\apifmt.xml", overwrite: true);
                swJavascriptFile.WriteLine("\tWScript.Echo('CFFmtRun->FMTImportEx:apifmt.xml');");
                swJavascriptFile.WriteLine("\tfmtRun.FMTImportEx(\"apifmt.xml\",1,\"CS\");");

                swJavascriptFile.WriteLine("}");
                // The script's own catch only echoes the error, so a failing COM call does not
                // stop cscript with an exception.
                swJavascriptFile.WriteLine("catch(e)");
                swJavascriptFile.WriteLine("{");
                swJavascriptFile.WriteLine("\tWScript.Echo('exception:' + e);");
                swJavascriptFile.WriteLine("}");
                swJavascriptFile.Close();

                // These lines are only recorded in the batch here and are not run.
                importScript.WriteLine("echo Import of XCS data");
                importScript.WriteLine("cscript.exe {0}", importFile);
            }
            catch (Exception)
            {
                // Both writers are closed before rethrowing, so the caller still gets the original
                // exception.
                swJavascriptFile.Close();
                importScript.Close();
                throw;
            }
            swJavascriptFile.Close();
            importScript.Close();
        }
    }
}

/*
 * Imports U2 data by passing a fixed umapi37 XML file from the import folder under the DBMS path
 * to a UMAPIFunctions COM object. It sends a progress message first, and logs then rethrows any
 * failure.
 */
using System;
using UMAPILib;

namespace MibeVio.Database
{
    ///	<summary>	Product data for U2 products. </summary>
    public class ProductDataU2 : ProductData
    {
        /// <summary>	Constructor. </summary>
        public ProductDataU2(Product product, string language) : base(product, language)
        {
        }

        /// <summary>	Gets the import directory. </summary>
        public static string ImportDirectory
        {
            get 
            {
                // Built by plain concatenation; e.g. DBMSPath "C:\Dbms\" gives "C:\Dbms\import",
                // and a null DBMSPath gives just "import".
                return BLEDatabase.DBMSPath + "import";
            }
        }

        protected string LocalizedImportDirectory 
        { 
            // Adds the language subfolder; e.g. language "fr" gives "...\import\fr".
            get { return ImportDirectory + @"\" + language; }
        }

        /// <summary>	Import XCS Data. </summary>
        public override void Import(DatabaseFactory databaseFactory, DatabaseProperties databaseProperties, bool transaction)
        {
            try
            {
                // Progress message key sent before any file work.
                SendMessage("message.import.umapi");
                // Create Umapi instance
                UMAPIFunctions umapiFunctions = new UMAPIFunctions();
                // Try to Import the generated umapi37 xml file located in import directory
                string[] files = System.IO.Directory.GetFiles(ImportDirectory, 
                                                              "UN2_umapi37.xml");
                // The pattern has no wildcard, so at most one file matches; no match imports
                // nothing and raises no error, while a missing folder throws and is logged below.
                if (files.Length > 0)
                {
                    foreach (string file in files)
                        umapiFunctions.Import(file);
                }
            }
            catch (System.Runtime.InteropServices.COMException exception)
            {
                // COM failures are logged with source and message, then rethrown with the stack
                // trace intact.
                BLEDatabase.history.ErrorFormat(exception, "Exception source:{0} message='{1}' in {2}->Import", exception.Source, exception.Message, GetType().Name);
                throw;
            }
            catch (Exception e)
            {
                BLEDatabase.history.ErrorFormat(e, "Exception source:{0} message='{1}' in {2}->Import", e.Source, e.Message, GetType().Name);
                throw;
            }
        }
    }
}

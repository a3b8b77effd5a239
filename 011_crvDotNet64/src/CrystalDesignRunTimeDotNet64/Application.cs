/*
 * Wraps a Crystal Reports ReportDocument in a tree of small accessor objects. The tree starts at
 * Application.OpenReport and branches from MyReport to sections, report objects, tables, formulas,
 * export options and subreports. Most wrappers keep only the shared MyReport plus a one-based
 * index or a subreport name, and go back to the live document on each call, so edits made through
 * them change the loaded report. Subreport wrappers find their subreport by name through the
 * ReportClientDocument's SubreportController every time. Export format and destination go into the
 * document at once, while the file name waits in MyReport until Export is called.
 */
using System;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Drawing.Printing;
using CrystalDecisions.ReportAppServer;
using CrystalDecisions.ReportAppServer.Controllers;

namespace CrystalDesignRunTimeDotNet64
{
    public  class Application
    {
        /// <summary>
        /// Each call loads a new ReportDocument from the given path, and the returned MyReport
        /// holds the only reference to it here.
        /// </summary>
        public  MyReport OpenReport(string reportName)
        {
            ReportDocument oReportDocument = new ReportDocument();
            oReportDocument.Load(reportName);
            return new MyReport(oReportDocument);
        }
        /// <summary>
        /// Identifies a subreport only by sName, which must be set before FormulaFields or Database
        /// is called, because both pass it to GetSubreport.
        /// </summary>
        public class MySubReport
        {
            private MyReport m_oMyReport;
            public MySubReport(MyReport oMyReport)
            {
                m_oMyReport = oMyReport;
            }
            public string sName;            
            public MyFormulaFieldDefinitions FormulaFields()
            {
                MyFormulaFieldDefinitions v;
                v = new MyFormulaFieldDefinitions();
                // Taking the subreport's DataDefController means the Text setter later edits
                // formulas through that subreport's FormulaFieldController, not the main report's.
                v.oDataDefController = m_oMyReport.GetReportDocument().ReportClientDocument.SubreportController.GetSubreport(sName).DataDefController;
                return v;
            }
            public MyDatabase Database()
            {
                MyDatabase v;
                
                v = new MyDatabase(m_oMyReport);
                v.sName = sName;
                return v;
            }
            /// <summary>
            /// Carries the subreport name down to MyTables and then to each MyTable, so every table
            /// access can look the subreport up again.
            /// </summary>
            public class MyDatabase
            {
                private MyReport m_oMyReport;
                public string sName;

                public MyDatabase(MyReport oMyReport)
                {
                    m_oMyReport = oMyReport;
                }
                /// <summary>
                /// Replaced on every Tables call, so it only holds the most recently returned
                /// wrapper.
                /// </summary>
                public MyTables oMyTables;
                public MyTables Tables()
                {
                    oMyTables = new MyTables(m_oMyReport);
                    oMyTables.sName = sName;
                    return oMyTables;
                }
                public class MyTables
                {
                    private MyReport m_oMyReport;
                    public string sName;

                    public MyTables(MyReport oMyReport)
                    {
                        m_oMyReport = oMyReport;
                    }
                    public int Count()
                    {
                        // Read live from the subreport's database on each call, so it reflects any
                        // location changes already made.
                        return m_oMyReport.GetReportDocument().ReportClientDocument.SubreportController.GetSubreport(sName).DatabaseController.Database.Tables.Count;
                    }
                    public MyTable oMyTable;
                    /// <summary>
                    /// The index is one-based and stored rather than the table itself, so Item(1)
                    /// addresses Tables[0] and always reads the current table at that position.
                    /// </summary>
                    public MyTable Item(int index)
                    {
                        oMyTable = new MyTable(m_oMyReport, index);
                        oMyTable.sName = sName;
                        return oMyTable;
                    }
                    public class MyTable
                    {
                        private MyReport m_oMyReport;
                        private int m_iIndex;
                        public string sName;

                        public MyTable(MyReport oMyReport, int iIndex)
                        {
                            m_oMyReport = oMyReport;
                            m_iIndex = iIndex;
                        }
                        public String Location
                        {
                            set
                            {
                                // The location change is silently skipped whenever the report's
                                // DSN string is non-empty.
                                if (m_oMyReport.GetDSN().Length != 0)
                                {
                                    return;
                                }
                                ISCRTable pSCRTable;
                                // Cloning keeps every other property of the current table, so the
                                // replacement differs only in QualifiedName.
                                pSCRTable = m_oMyReport.GetReportDocument().ReportClientDocument.SubreportController.GetSubreport(sName).DatabaseController.Database.Tables[m_iIndex - 1].Clone(true);
                                pSCRTable.QualifiedName = value;
                                // The current table is fetched again and passed as the first
                                // argument so the controller knows which table the clone replaces.
                                m_oMyReport.GetReportDocument().ReportClientDocument.SubreportController.SetTableLocation(sName, m_oMyReport.GetReportDocument().ReportClientDocument.SubreportController.GetSubreport(sName).DatabaseController.Database.Tables[m_iIndex - 1], pSCRTable);
                            }
                            get
                            {
                                return m_oMyReport.GetReportDocument().ReportClientDocument.SubreportController.GetSubreport(sName).DatabaseController.Database.Tables[m_iIndex - 1].QualifiedName;
                            }
                        }
                        /// <summary>
                        /// Goes through the Location setter, so the same DSN check and
                        /// clone-and-replace steps apply.
                        /// </summary>
                        public void SetTableLocation(string param1, string location, string param2)
                        {
                            this.Location = location;
                        }
                        /// <summary>
                        /// Returns the table's Alias, whereas the main-report MyTable.Name returns
                        /// the table's Name.
                        /// </summary>
                        public String Name
                        {
                            get
                            {
                                return m_oMyReport.GetReportDocument().ReportClientDocument.SubreportController.GetSubreport(sName).DatabaseController.Database.Tables[m_iIndex - 1].Alias;
                            }
                        }
                    }
                }

            }
            /// <summary>
            /// oDataDefController must be set before any member is used; MySubReport.FormulaFields
            /// does this.
            /// </summary>
            public class MyFormulaFieldDefinitions
            {
                public DataDefController oDataDefController;

                public int Count()
                {
                     return oDataDefController.DataDefinition.FormulaFields.Count;
                }
                public MyFormulaFieldDefinition oMyFormulaFieldDefinition;
                /// <summary>
                /// The index is one-based; parent is set so the returned item's Text setter can
                /// reach the FormulaFieldController.
                /// </summary>
                public MyFormulaFieldDefinition Item(int index)
                {
                    oMyFormulaFieldDefinition = new MyFormulaFieldDefinition();
                    oMyFormulaFieldDefinition.oFormulaFieldDefinition = oDataDefController.DataDefinition.FormulaFields[index-1];
                    oMyFormulaFieldDefinition.parent = this;
                    return oMyFormulaFieldDefinition;
                }
                public MyFormulaFieldDefinition GetItemByName(string sFormulaName)
                {
                    oMyFormulaFieldDefinition = new MyFormulaFieldDefinition();
                    // Find searches by display name in the user's default locale and returns a
                    // position, which is then used directly to index FormulaFields.
                    oMyFormulaFieldDefinition.oFormulaFieldDefinition = oDataDefController.DataDefinition.FormulaFields[oDataDefController.DataDefinition.FormulaFields.Find(sFormulaName, CrFieldDisplayNameTypeEnum.crFieldDisplayNameName, CeLocale.ceLocaleUserDefault)];
                    oMyFormulaFieldDefinition.parent = this;
                    return oMyFormulaFieldDefinition;
                }
                public class MyFormulaFieldDefinition
                {
                    /// <summary>
                    /// Needed only by the Text setter, which reaches the controller through it.
                    /// </summary>
                    public MyFormulaFieldDefinitions parent;
                    public ISCRField oFormulaFieldDefinition;
                    public String FormulaFieldName
                    {
                        get
                        {
                            return oFormulaFieldDefinition.Name;
                        }
                    }
                    public String Text
                    {
                        get
                        {
                            // The field is cloned and cast to FormulaField to read its text, so
                            // the cast requires this field to be a formula field.
                            return ((FormulaField)oFormulaFieldDefinition.Clone(true)).Text;
                        }
                        set
                        {
                            FormulaField pFormulaField;
                            // The setter edits a clone and passes the original and the edited copy
                            // to Modify, which applies the change to the subreport's data
                            // definition.
                            pFormulaField = (FormulaField)oFormulaFieldDefinition.Clone(true);
                            pFormulaField.Text = value;
                            parent.oDataDefController.FormulaFieldController.Modify(oFormulaFieldDefinition, pFormulaField);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Owns the ReportDocument that all nested wrappers share, plus the pending export file
        /// name and a DSN string that subreport table locations check.
        /// </summary>
        public class MyReport
        {
            public string GetDSN()
            {
                return m_DSN;
            }
            public MyReport(ReportDocument oReportDocument)
            {
                // m_DSN starts empty, so subreport Location setters go ahead unless it is changed.
                m_DSN = "";
                m_oReportDocument = oReportDocument;
            }
            private ReportDocument m_oReportDocument;
            private string m_sExportFileName;
            private string m_DSN;

            public ReportDocument GetReportDocument()
            {
                return m_oReportDocument;
            }
            public MyExportOptions ExportOptions()
            {
                return new MyExportOptions(this);
            }
            public MySections Sections()
            {
                return new MySections(this);
            }
            /// <summary>
            /// A non-empty file name from DiskFileName or HTMLFileName sends the report to disk in
            /// the format chosen by FormatType; otherwise export runs with the document's
            /// ExportOptions, including the destination type set through MyExportOptions.
            /// </summary>
            public void Export(bool bParam1)
            {
                if (!string.IsNullOrEmpty(m_sExportFileName))
                {
                    m_oReportDocument.ExportToDisk(m_oReportDocument.ExportOptions.ExportFormatType, m_sExportFileName);
                }
                else
                {
                    m_oReportDocument.Export(m_oReportDocument.ExportOptions);
                }
            }
            public void PrintOut(bool bFlag)
            {
                PrintDocument oPrintDocument;
                // A new PrintDocument's PrinterSettings start on the system default printer, so
                // the report always goes to that printer.
                oPrintDocument = new PrintDocument();
                m_oReportDocument.PrintOptions.PrinterName = oPrintDocument.PrinterSettings.PrinterName;
                // Prints one uncollated copy, with start and end pages both 0.
                m_oReportDocument.PrintToPrinter(1, false, 0, 0);
            }
            public MyPrintingStatus PrintingStatus()
            {
                return new MyPrintingStatus(this);
            }
            public class MyPrintingStatus
            {
                private MyReport m_oMyReport;

                public MyPrintingStatus(MyReport oMyReport)
                {
                    m_oMyReport = oMyReport;
                }
                public int NumberOfRecordPrinted
                {
                    get
                    {
                        // Yields 1 when the report has any records and 0 otherwise, not a count of
                        // printed records.
                        return m_oMyReport.GetReportDocument().HasRecords?1:0;
                    }
                }
            }
            public string SQLQueryString
            {
                get
                {
                    return "";
                }
                // The value is '~'-separated: the first part becomes the record selection formula,
                // and each later part is "field direction". For example "{T.a} > 5~{T.b} ASC~{T.c}
                // desc" sets the formula to "{T.a} > 5" and sorts {T.b} ascending and {T.c}
                // descending.
                set
                {
                    string[] cmds = value.Split('~');
                    m_oReportDocument.DataDefinition.RecordSelectionFormula = cmds[0];
                    // With no '~' the count is 0, so only the selection formula is set and sorts
                    // stay as they were.
                    int nCmds = cmds.Length - 1;
                    if (nCmds > 0)
                    {
                        for (int i = 0; i < nCmds;i++ )
                        {
                            // Split on single spaces, so the field in each segment must contain no
                            // spaces and must be followed by a direction word.
                            string[] parts = cmds[i + 1].Split(' ');
                            // The Sort (class id BA897F83-5E08-43C4-8133-097F9BB250FD) is created
                            // directly: there is no COM activation here.
                            ISCRSort sortObj = new CrystalDecisions.ReportAppServer.DataDefModel.Sort();
                            // The comparison ignores case, and any word other than ASC gives
                            // descending order.
                            sortObj.Direction = parts[1].ToUpper()=="ASC"?CrSortDirectionEnum.crSortDirectionAscendingOrder:CrSortDirectionEnum.crSortDirectionDescendingOrder;
                            // The field is found by its formula form, such as {Table.Field}.
                            sortObj.SortField = m_oReportDocument.ReportClientDocument.DataDefController.FindFieldByFormulaForm(parts[0]);
                            ISCRSort oldSortObj = m_oReportDocument.ReportClientDocument.DataDefController.SortController.FindSort(sortObj.SortField);
                            // An existing sort on the same field is modified rather than
                            // duplicated, so repeating a field only changes its direction.
                            if (oldSortObj == null)
                            {
                                m_oReportDocument.ReportClientDocument.DataDefController.SortController.Add(-1,sortObj);
                            }
                            else
                            {
                                m_oReportDocument.ReportClientDocument.DataDefController.SortController.Modify(oldSortObj,sortObj);
                            }

                        }

                    }

                }
            }
            /// <summary>
            /// No check is made that the name exists; a wrong name surfaces only when the subreport
            /// is looked up by a later call.
            /// </summary>
            public MySubReport OpenSubReport(string subreportName)
            {
                MySubReport oMySubReport;
                oMySubReport = new MySubReport(this);
                oMySubReport.sName = subreportName;
                return oMySubReport;
            }
            public MyDatabase Database()
            {
                return new MyDatabase(this);
            }
            public MyFormulaFieldDefinitions FormulaFields()
            {
                MyFormulaFieldDefinitions v;
                v = new MyFormulaFieldDefinitions();
                // Unlike the subreport version, the main report uses the engine's
                // FormulaFieldDefinitions collection rather than the DataDefController.
                v.oFormulaFieldDefinitions = m_oReportDocument.DataDefinition.FormulaFields;
                return v;
            }

            public class MyDatabase
            {
                private MyReport m_oMyReport;

                public MyDatabase(MyReport oMyReport)
                {
                    m_oMyReport = oMyReport;
                }
                public MyTables oMyTables;
                public MyTables Tables()
                {
                    oMyTables = new MyTables(m_oMyReport);
                    return oMyTables;
                }
                public class MyTables
                {
                    private MyReport m_oMyReport;

                    public MyTables(MyReport oMyReport)
                    {
                        m_oMyReport = oMyReport;
                    }
                    public int Count()
                    {
                        return m_oMyReport.GetReportDocument().ReportClientDocument.Database.Tables.Count;
                    }

                    public MyTable Item(int index)
                    {
                        MyTable v;
                        v = new MyTable(m_oMyReport);
                        // The index is one-based, and the table object is captured here, so the
                        // wrapper keeps pointing at this table object.
                        v.oTable = (ISCRTable)m_oMyReport.GetReportDocument().ReportClientDocument.Database.Tables[index-1];
                        return v;
                    }
                    public class MyTable
                    {
                        private MyReport m_oMyReport;
                        public ISCRTable oTable;

                        public MyTable(MyReport oMyReport)
                        {
                            m_oMyReport = oMyReport;
                        }

                        public string ConnectBufferString
                        {
                            get
                            {
                                return "";
                            }
                        }
                        public string Location
                        {
                            get
                            {
                                return this.oTable.QualifiedName;
                            }
                            set
                            {
                                ISCRTable pSCRTable;
                                // Same clone-and-replace pattern as for subreport tables, but
                                // through the main DatabaseController and with no DSN check.
                                pSCRTable = this.oTable.Clone(true);
                                pSCRTable.QualifiedName = value;
                                this.m_oMyReport.GetReportDocument().ReportClientDocument.DatabaseController.SetTableLocation(this.oTable, pSCRTable);
                            }
                        }

                        public string Name
                        {
                            get
                            {
                                // Returns the table's Name, while the subreport MyTable.Name
                                // returns its Alias.
                                return this.oTable.Name;
                            }
                        }
                    }
                }
            }
            public class MyFormulaFieldDefinitions
            {
                public FormulaFieldDefinitions oFormulaFieldDefinitions;

                public int Count()
                {
                    return oFormulaFieldDefinitions.Count;
                }
                public MyFormulaFieldDefinition oMyFormulaFieldDefinition;
                public MyFormulaFieldDefinition Item(int index)
                {
                    oMyFormulaFieldDefinition = new MyFormulaFieldDefinition();
                    // The index is one-based, so Item(1) reads FormulaFields[0].
                    oMyFormulaFieldDefinition.oFormulaFieldDefinition = oFormulaFieldDefinitions[index-1];
                    return oMyFormulaFieldDefinition;
                }
                public MyFormulaFieldDefinition GetItemByName(string sName)
                {
                    oMyFormulaFieldDefinition = new MyFormulaFieldDefinition();
                    // Looks the formula up by name through the collection's string indexer.
                    oMyFormulaFieldDefinition.oFormulaFieldDefinition = oFormulaFieldDefinitions[sName];
                    return oMyFormulaFieldDefinition;
                }
                public class MyFormulaFieldDefinition
                {
                    public FormulaFieldDefinition oFormulaFieldDefinition;
                    public String FormulaFieldName
                    {
                        get
                        {
                            return oFormulaFieldDefinition.Name;
                        }
                    }
                    public String Text
                    {
                        get
                        {
                            return oFormulaFieldDefinition.Text;
                        }
                        set
                        {
                            // Written straight onto the engine's formula object, with no
                            // controller call as in the subreport version.
                            oFormulaFieldDefinition.Text = value;
                        }

                    }
                }
            }
            public class MyExportOptions
            {
                private MyReport m_oMyReport;

                public MyExportOptions(MyReport oMyReport)
                {
                    m_oMyReport = oMyReport;
                }
                public ExportDestinationType DestinationType
                {
                    set
                    {
                        m_oMyReport.GetReportDocument().ExportOptions.ExportDestinationType = value;
                    }
                }
                /// <summary>
                /// Maps numeric codes to export formats: 1 to CrystalReport, 24 to HTML40, 29 to
                /// Excel and 31 to PortableDocFormat; any other value leaves the current format
                /// unchanged.
                /// </summary>
                public int FormatType
                {
                    set
                    {
                        switch (value)
                        {
                            case 1:
                                m_oMyReport.GetReportDocument().ExportOptions.ExportFormatType = ExportFormatType.CrystalReport;
                                break;
                            case 24:
                                m_oMyReport.GetReportDocument().ExportOptions.ExportFormatType = ExportFormatType.HTML40;
                                break;
                            case 29:
                                m_oMyReport.GetReportDocument().ExportOptions.ExportFormatType = ExportFormatType.Excel;
                                break;

                            case 31:
                                m_oMyReport.GetReportDocument().ExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                break;

                        }
                    }
                }
                public string DiskFileName
                {
                    set
                    {
                        // Shares its field with HTMLFileName, so whichever is set last is the file
                        // Export writes to.
                        m_oMyReport.m_sExportFileName = value;
                    }
                }
                public string HTMLFileName
                {
                    set
                    {
                        // Any non-empty value makes Export write to disk instead of using the
                        // destination type.
                        m_oMyReport.m_sExportFileName = value;
                    }
                }
            }
            /// <summary>
            /// Sections, report objects and subreports found this way are addressed by one-based
            /// positions that are reapplied to ReportDefinition on every call.
            /// </summary>
            public class MySections
            {
                private MyReport m_oMyReport;

                public MySections(MyReport oMyReport)
                {
                    m_oMyReport = oMyReport;
                }
                public int Count()
                {
                    return m_oMyReport.GetReportDocument().ReportDefinition.Sections.Count;
                }
                public MySection Item(int index)
                {
                    // The index is not checked here; an out-of-range value fails only when Count,
                    // Kind or OpenSubreport reads through it.
                    return new MySection(m_oMyReport, index);

                }
                public class MySection
                {
                    private MyReport m_oMyReport;
                    private int m_iIndexInSections;
                    public MySection(MyReport oMyReport, int iIndexInSections)
                    {
                        m_oMyReport = oMyReport;
                        m_iIndexInSections = iIndexInSections;
                    }
                    public MySectionReportObjects ReportObjects()
                    {
                        return new MySectionReportObjects(m_oMyReport, m_iIndexInSections);

                    }
                    public class MySectionReportObjects
                    {
                        private MyReport m_oMyReport;
                        private int m_iIndexInSections;

                        public MySectionReportObjects(MyReport oMyReport,int iIndexInSections)
                        {
                            m_oMyReport = oMyReport;
                            m_iIndexInSections= iIndexInSections;
                        }
                        public int Count()
                        {
                            // Converts the stored one-based section position to the zero-based
                            // collection index.
                            return m_oMyReport.GetReportDocument().ReportDefinition.Sections[m_iIndexInSections - 1].ReportObjects.Count;
                        }
                        public MyReportObject Item(int index)
                        {
                            return new MyReportObject(m_oMyReport, m_iIndexInSections, index);

                        }

                        public class MyReportObject
                        {
                            private MyReport m_oMyReport;
                            private int m_iIndexInSections;
                            private int m_iIndexInReportObjects;
                            public MyReportObject(MyReport oMyReport, int iIndexInSections,int iIndexInReportObjects)
                            {
                                m_oMyReport = oMyReport;
                                m_iIndexInSections = iIndexInSections;
                                m_iIndexInReportObjects = iIndexInReportObjects;
                            }
                            /// <summary>
                            /// Check this before OpenSubreport, which only works for subreport
                            /// objects.
                            /// </summary>
                            public ReportObjectKind Kind() 
                            {
                                return m_oMyReport.GetReportDocument().ReportDefinition.Sections[m_iIndexInSections-1].ReportObjects[m_iIndexInReportObjects-1].Kind;

                            }
                            public MySubReport OpenSubreport()
                            {
                                SubreportObject oSubreportObject;
                                // The cast requires the object to be a subreport; its
                                // SubreportName then links the section walk to the name-based
                                // MySubReport access for tables and formulas.
                                oSubreportObject=(SubreportObject)m_oMyReport.GetReportDocument().ReportDefinition.Sections[m_iIndexInSections-1].ReportObjects[m_iIndexInReportObjects-1];
                                MySubReport MySubReportObject=new MySubReport(m_oMyReport);
                                MySubReportObject.sName = oSubreportObject.SubreportName;
                                return MySubReportObject;

                                
                            }
                        }
                    }
                }

            }
        }
    }
}

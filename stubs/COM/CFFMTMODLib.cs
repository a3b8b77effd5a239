// Stand-in for the format engine CFFMTMODLib (COM CFFmtRun and its descriptor records). The
// catalogue the engine administers (origins, families, formats, products, projects, works and their
// tasks) is kept in an XML file (FMTAPI_STORE environment variable or appSetting, by default
// <common application data>/CFFMT/catalog.xml) and can be listed, added, updated, deleted, exported
// and imported (an imported catalogue brings its families, formats, products, projects and works);
// a missing file reads as a catalogue holding the works the product's code runs by name (editions,
// bank-file preparation, statement imports, exports and reports). FMTWorkExecute runs a known work
// plainly, without the engine's conversion scripts: the input file the parameters name is copied to
// the output file they name, where the caller reads the result; a work reading the database (a
// WHERE condition and no input file) writes the rows it selects on the caller's connection to the
// output as plain CSV, XML or PDF; an unknown work or a missing input fails with an error code and
// message (FMTGetErrorString). Every run leaves a trace (FMTReadTraceEx). No format is licensed.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace CFFMTMODLib
{
    public class OriginDescr
    {
        public int ID { get; set; }
        public string Name { get; set; } = "";
    }

    public class OriginDescrClass : OriginDescr { }

    public class Family
    {
        public int ID { get; set; }
        public string Name { get; set; } = "";
        public string Comment { get; set; } = "";
        public string Description { get; set; } = "";
        public int Licence { get; set; }
        public int OriginID { get; set; }
    }

    public class FamilyClass : Family { }

    public class FormatDescr
    {
        public int ID { get; set; }
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public int Licence { get; set; }
    }

    public class FormatDescrClass : FormatDescr { }

    public class ProductDescr
    {
        public int ID { get; set; }
        public string Name { get; set; } = "";
        public string Comment { get; set; } = "";
        public int OriginID { get; set; }
    }

    public class ProductDescrClass : ProductDescr { }

    public class ProjectDescr
    {
        public int ID { get; set; }
        public string Name { get; set; } = "";
        public string Comment { get; set; } = "";
        public int ProductID { get; set; }
        public int FamilyID { get; set; }
        public int FormatID { get; set; }
        public int OriginID { get; set; }
        public int Type { get; set; }
        public int Licence { get; set; }
    }

    public class ProjectDescrClass : ProjectDescr { }

    public class TaskDescr
    {
        public string Name { get; set; } = "";
        public string parameters { get; set; } = "";
        public string Extra { get; set; } = "";
    }

    public class WorkDescr
    {
        public int ID { get; set; }
        public int ProjectID { get; set; }
        public string Name { get; set; } = "";
        public string Comment { get; set; } = "";
        public string ExeName { get; set; } = "";
        public string Version { get; set; } = "";
        public int WorkType { get; set; }
        public int OriginID { get; set; }
        public List<TaskDescr> Tasks { get; set; } = new List<TaskDescr>();

        /// <summary>Number of tasks of the work (read by GetTask 0..Projects-1).</summary>
        public short Projects
        {
            get { return (short)Tasks.Count; }
        }

        /// <summary>Copies the task at index; past the last task it answers an empty task (blank name).</summary>
        public void GetTask(short index, TaskDescr task)
        {
            TaskDescr t = Tasks.ElementAtOrDefault(index) ?? new TaskDescr();
            task.Name = t.Name;
            task.parameters = t.parameters;
            task.Extra = t.Extra;
        }

        /// <summary>Sets the task at index (appends when index is the task count).</summary>
        public void PutWork(short index, string name, string parameters, string extra)
        {
            TaskDescr t = new TaskDescr { Name = name ?? "", parameters = parameters ?? "", Extra = extra ?? "" };
            if (index == Tasks.Count) Tasks.Add(t);
            else if (index >= 0 && index < Tasks.Count) Tasks[index] = t;
            else throw CFFmtRun.Error("Task " + index + " out of range");
        }

        public void AddWork(string name, string parameters, string extra)
        {
            Tasks.Add(new TaskDescr { Name = name ?? "", parameters = parameters ?? "", Extra = extra ?? "" });
        }

        public void DelWork(short index)
        {
            if (index < 0 || index >= Tasks.Count) throw CFFmtRun.Error("Task " + index + " out of range");
            Tasks.RemoveAt(index);
        }
    }

    public class WorkDescrClass : WorkDescr { }

    [XmlRoot("APIFMT")]
    public class FmtCatalogue
    {
        public int NextID = 1;
        public List<OriginDescr> Origins = new List<OriginDescr>();
        public List<Family> Families = new List<Family>();
        public List<FormatDescr> Formats = new List<FormatDescr>();
        public List<ProductDescr> Products = new List<ProductDescr>();
        public List<ProjectDescr> Projects = new List<ProjectDescr>();
        public List<WorkDescr> Works = new List<WorkDescr>();
    }

    public class CFFmtRun
    {
        public const int FMT_ERR_NO_INPUT = 5001;
        public const int FMT_ERR_NO_WORK = 5002;
        public const int FMT_ERR_NO_OUTPUT = 5003;

        private static readonly object s_sync = new object();
        private static int s_nextHandle = 1;
        private static readonly Dictionary<int, string> s_connections = new Dictionary<int, string>();
        private static readonly Dictionary<int, Queue<object>> s_lists = new Dictionary<int, Queue<object>>();

        private string m_error = "";
        private int m_errorCode;
        private string m_trace = "";

        /// <summary>The database connection of the caller; the catalogue is kept in the stand-in's own file.</summary>
        public object ActiveConnection { get; set; }

        public static COMException Error(string message)
        {
            return new COMException(message, unchecked((int)0x80040300));
        }

        #region Catalogue file

        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("FMTAPI_STORE");
                if (string.IsNullOrEmpty(path)) path = ConfigurationManager.AppSettings["FMTAPI_STORE"];
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CFFMT", "catalog.xml");
                return path;
            }
        }

        /// <summary>
        /// The works the product's code runs by name, in a fresh catalogue: product, projects, works (each
        /// project gets each work) and the table a work's one task names (the reports' table). The anti-fraud
        /// editions (003 OfficialExclude), the preparation work of each bank format the anti-fraud
        /// dematerialisation takes (003 BankFile), and the statement imports, exports, reports and editions (004).
        /// </summary>
        private static readonly string[][] s_shipped =
        {
            new[] { "RALMEDEX", "AF_EDITION", "OFAC_EDITION UN_EDITION EU_EDITION", "" },
            new[] { "DTS", "VIR_160 LCR_160 PRE_160 VIR_320 VIR_320VF AEB34 AEB34_1 AEB34_12 AEB67 AEB68 AEB100 CBI_PC CBI_PE CIRI128 CLIEOP3 "
                + "CONF_BAN CONF_BBVA CONF_BKT CONF_CJM CONF_LCA CONF_POP CONF_SAN CONF_SBD DTA826 DTA827 DTA830 DTA836 DTAUS DTAZV", "Prepa", "" },
            new[] { "DTS", "STMT_REPORT", "ACCOUNT_VISU_CTRL COMP_VISU_CTRL BIC_VISU_CTRL COMPBIC_VISU_CTRL BICCOMP_VISU_CTRL ACCOUNT_VISU_DET COMP_VISU_DET "
                + "BIC_VISU_DET COMPBIC_VISU_DET BICCOMP_VISU_DET RELOP_VISU_DET RELOP_COMP_VISU_DET RELOP_BIC_VISU_DET RELOP_COMPBIC_VISU_DET RELOP_BICCOMP_VISU_DET", "DTSSTMTIMPRPT" },
            new[] { "DTS", "CSV", "DBDTSACCTSTMT_TO_CSV DBDTSACCTRPT_TO_CSV DBDTSACCTNTF_TO_CSV", "" },
            new[] { "DTS", "XML", "DBDTSACCTSTMT_TO_XML DBDTSACCTRPT_TO_XML DBDTSACCTNTF_TO_XML", "" },
            new[] { "DTS", "RDC_EDITION", "RDC_STATEMENT_EDITION RDC_MOVEMENT_EDITION RDC_STATEMENT_EDITION_V2 RELOP_STATEMENT_EDITION RELOP_MOVEMENT_EDITION "
                + "RELOP_STATEMENT_EDITION_V2 INT_MOVEMENT_EDITION", "" },
            new[] { "DTS", "E_REL120", "AFB120_2_NEXTBKMVT DBDTSACCTSTMT_TO_AFB120", "" },
            new[] { "DTS", "MT940", "MT940_2_NEXTBKMVT DBDTSACCTSTMT_TO_MT940", "" },
            new[] { "DTS", "XML_CAMT053", "CAMT053_2_NEXTBKMVT DBDTSACCTSTMT_TO_CAMT053", "" },
            new[] { "DTS", "AEB43", "AEB43_2_NEXTBKMVT DBDTSACCTSTMT_TO_AEB43", "" },
            new[] { "DTS", "XML_CAMT054", "CAMT054_2_NEXTBKMVT DBDTSACCTNTF_TO_CAMT054", "" },
            new[] { "DTS", "XRTCERG", "XRTCERG_2_NEXTBKMVT", "" },
            new[] { "DTS", "MT942", "MT942_2_NEXTBKMVT", "" },
            new[] { "DTS", "XML_CAMT052", "CAMT052_2_NEXTBKMVT", "" },
            new[] { "DTS", "E_OIR240", "AFB240_2_NEXTBKMVT", "" },
            new[] { "DTS", "XMLB2C", "PAIN002_2_NEXTBKMVT", "" },
        };

        private static FmtCatalogue Load(string path)
        {
            if (!File.Exists(path))
            {
                FmtCatalogue seed = new FmtCatalogue();
                seed.Origins.Add(new OriginDescr { ID = seed.NextID++, Name = "DEFAULT" });
                foreach (string[] line in s_shipped)
                {
                    ProductDescr product = seed.Products.FirstOrDefault(x => x.Name == line[0]);
                    if (product == null) seed.Products.Add(product = new ProductDescr { ID = seed.NextID++, Name = line[0] });
                    foreach (string project in line[1].Split(' '))
                    {
                        ProjectDescr p = new ProjectDescr { ID = seed.NextID++, Name = project, ProductID = product.ID };
                        seed.Projects.Add(p);
                        foreach (string work in line[2].Split(' '))
                        {
                            WorkDescr w = new WorkDescr { ID = seed.NextID++, ProjectID = p.ID, Name = work };
                            if (line[3] != "") w.AddWork(work, line[3], "");
                            seed.Works.Add(w);
                        }
                    }
                }
                return seed;
            }
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return (FmtCatalogue)new XmlSerializer(typeof(FmtCatalogue)).Deserialize(stream);
        }

        private static void Save(FmtCatalogue c, string path)
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                new XmlSerializer(typeof(FmtCatalogue)).Serialize(stream, c);
        }

        private static T Read<T>(Func<FmtCatalogue, T> read)
        {
            lock (s_sync) return read(Load(FilePath));
        }

        private static T Write<T>(Func<FmtCatalogue, T> write)
        {
            lock (s_sync)
            {
                FmtCatalogue c = Load(FilePath);
                T result = write(c);
                Save(c, FilePath);
                return result;
            }
        }

        private static void Write(Action<FmtCatalogue> write)
        {
            Write<object>(c => { write(c); return null; });
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static void Copy(object from, object to)
        {
            foreach (var p in to.GetType().GetProperties().Where(p => p.CanWrite))
            {
                var src = from.GetType().GetProperty(p.Name);
                if (src == null) continue;
                object value = src.GetValue(from);
                if (value is List<TaskDescr> tasks)
                    value = tasks.Select(t => new TaskDescr { Name = t.Name, parameters = t.parameters, Extra = t.Extra }).ToList();
                p.SetValue(to, value);
            }
        }

        private static T Clone<T>(T from) where T : new()
        {
            T to = new T();
            Copy(from, to);
            return to;
        }

        #endregion

        #region Connections and lists

        /// <summary>Opens a connection to the named format database; the handle is greater than 0.</summary>
        public int FMTConnect(string database)
        {
            lock (s_sync)
            {
                int h = s_nextHandle++;
                s_connections[h] = database ?? "";
                return h;
            }
        }

        public void FMTDisconnect(int handle)
        {
            lock (s_sync) s_connections.Remove(handle);
        }

        private static void Check(int handle)
        {
            lock (s_sync)
                if (!s_connections.ContainsKey(handle)) throw Error("Format engine connection " + handle + " is not open");
        }

        /// <summary>Opens a list over the items and copies the first into the record: 0 when there is none.</summary>
        private static int First(int handle, IEnumerable<object> items, object record)
        {
            Check(handle);
            Queue<object> queue = new Queue<object>(items);
            if (queue.Count == 0) return 0;
            Copy(queue.Dequeue(), record);
            lock (s_sync)
            {
                int h = s_nextHandle++;
                s_lists[h] = queue;
                return h;
            }
        }

        /// <summary>Copies the next item into the record: 1 when one was copied, 0 at the end.</summary>
        public int FMTListGetNext(int list, object record)
        {
            Queue<object> queue;
            lock (s_sync)
                if (!s_lists.TryGetValue(list, out queue)) throw Error("Format engine list " + list + " is not open");
            if (queue.Count == 0) return 0;
            Copy(queue.Dequeue(), record);
            return 1;
        }

        public void FMTListClose(int list)
        {
            lock (s_sync) s_lists.Remove(list);
        }

        public int FMTOriginGetFirst(int handle, OriginDescr record) { return First(handle, Read(c => c.Origins.Cast<object>().ToList()), record); }
        public int FMTFamilyGetFirst(int handle, Family record) { return First(handle, Read(c => c.Families.Cast<object>().ToList()), record); }
        public int FMTListGetFirstFormat(int handle, FormatDescr record) { return First(handle, Read(c => c.Formats.Cast<object>().ToList()), record); }
        public int FMTProductGetFirst(int handle, ProductDescr record) { return First(handle, Read(c => c.Products.Cast<object>().ToList()), record); }

        /// <summary>Projects of the named product whose name matches the filter ("*" for all).</summary>
        public int FMTProjectGetFirst(int handle, ProjectDescr record, string filter, string productName)
        {
            return First(handle, Read(c =>
            {
                ProductDescr p = c.Products.FirstOrDefault(x => Same(x.Name, productName));
                return c.Projects.Where(x => p != null && x.ProductID == p.ID && (filter == "*" || string.IsNullOrEmpty(filter) || Same(x.Name, filter))).Cast<object>().ToList();
            }), record);
        }

        public int FMTListGetFirstProject(int handle, int productID, ProjectDescr record) { return First(handle, Read(c => c.Projects.Where(x => x.ProductID == productID).Cast<object>().ToList()), record); }
        public int FMTFamilyListGetFirstProject(int handle, int familyID, ProjectDescr record) { return First(handle, Read(c => c.Projects.Where(x => x.FamilyID == familyID).Cast<object>().ToList()), record); }
        public int FMTFormatListGetFirstProject(int handle, int formatID, ProjectDescr record) { return First(handle, Read(c => c.Projects.Where(x => x.FormatID == formatID).Cast<object>().ToList()), record); }
        public int FMTListGetFirstWork(int handle, int projectID, WorkDescr record) { return First(handle, Read(c => c.Works.Where(x => x.ProjectID == projectID).Cast<object>().ToList()), record); }

        public int FMTFormatsCount
        {
            get { return Read(c => c.Formats.Count); }
        }

        #endregion

        #region Descriptions

        public void FMTGetProductDescr(int handle, string name, ProductDescr record)
        {
            Check(handle);
            Copy(Read(c => c.Products.FirstOrDefault(x => Same(x.Name, name))) ?? throw Error("Product [" + name + "] not found"), record);
        }

        public void FMTGetFamilyDescr(int handle, string name, Family record)
        {
            Check(handle);
            Copy(Read(c => c.Families.FirstOrDefault(x => Same(x.Name, name))) ?? throw Error("Family [" + name + "] not found"), record);
        }

        public void FMTGetProjectDescrEx(int handle, ProductDescr product, string name, ProjectDescr record)
        {
            Check(handle);
            Copy(Read(c => c.Projects.FirstOrDefault(x => x.ProductID == product.ID && Same(x.Name, name))) ?? throw Error("Project [" + name + "] not found in product [" + product.Name + "]"), record);
        }

        public void FMTGetWorkDescrEx(int handle, ProjectDescr project, string name, WorkDescr record)
        {
            Check(handle);
            Copy(Read(c => c.Works.FirstOrDefault(x => x.ProjectID == project.ID && Same(x.Name, name))) ?? throw Error("Work [" + name + "] not found in project [" + project.Name + "]"), record);
        }

        /// <summary>The work by project name (the first project of that name) and work name.</summary>
        public void FMTGetWorkDescr(int handle, string projectName, string name, WorkDescr record)
        {
            Check(handle);
            Copy(Read(c => c.Works.FirstOrDefault(x => Same(x.Name, name) && c.Projects.Any(p => p.ID == x.ProjectID && Same(p.Name, projectName))))
                ?? throw Error("Work [" + name + "] not found in project [" + projectName + "]"), record);
        }

        #endregion

        #region Changes

        private static void Unique<T>(IEnumerable<T> items, Func<T, bool> same, string what)
        {
            if (items.Any(same)) throw Error(what + " already exists");
        }

        public void FMTAddProduct(int handle, ProductDescr record)
        {
            Check(handle);
            Write(c =>
            {
                Unique(c.Products, x => Same(x.Name, record.Name), "Product [" + record.Name + "]");
                record.ID = c.NextID++;
                c.Products.Add(Clone(record));
            });
        }

        public void FMTUpdateProduct(int handle, ProductDescr record)
        {
            Check(handle);
            Write(c => Copy(record, c.Products.FirstOrDefault(x => x.ID == record.ID) ?? throw Error("Product " + record.ID + " not found")));
        }

        /// <summary>Deletes the product with its projects and their works.</summary>
        public void FMTDelProduct(int handle, ProductDescr record)
        {
            Check(handle);
            Write(c =>
            {
                if (c.Products.RemoveAll(x => x.ID == record.ID) == 0) throw Error("Product " + record.ID + " not found");
                List<int> projects = c.Projects.Where(x => x.ProductID == record.ID).Select(x => x.ID).ToList();
                c.Projects.RemoveAll(x => projects.Contains(x.ID));
                c.Works.RemoveAll(x => projects.Contains(x.ProjectID));
            });
        }

        public void FMTAddProject(int handle, ProductDescr product, ProjectDescr record)
        {
            Check(handle);
            Write(c =>
            {
                if (!c.Products.Any(x => x.ID == product.ID)) throw Error("Product " + product.ID + " not found");
                Unique(c.Projects, x => x.ProductID == product.ID && Same(x.Name, record.Name), "Project [" + record.Name + "]");
                record.ID = c.NextID++;
                record.ProductID = product.ID;
                c.Projects.Add(Clone(record));
            });
        }

        public void FMTUpdateProject(int handle, ProjectDescr record)
        {
            Check(handle);
            Write(c => Copy(record, c.Projects.FirstOrDefault(x => x.ID == record.ID) ?? throw Error("Project " + record.ID + " not found")));
        }

        public void FMTDelProject(int handle, ProjectDescr record)
        {
            Check(handle);
            Write(c =>
            {
                if (c.Projects.RemoveAll(x => x.ID == record.ID) == 0) throw Error("Project " + record.ID + " not found");
                c.Works.RemoveAll(x => x.ProjectID == record.ID);
            });
        }

        public void FMTAddWork(int handle, ProjectDescr project, WorkDescr record)
        {
            Check(handle);
            Write(c =>
            {
                if (!c.Projects.Any(x => x.ID == project.ID)) throw Error("Project " + project.ID + " not found");
                Unique(c.Works, x => x.ProjectID == project.ID && Same(x.Name, record.Name), "Work [" + record.Name + "]");
                record.ID = c.NextID++;
                record.ProjectID = project.ID;
                c.Works.Add(Clone(record));
            });
        }

        public void FMTUpdateWork(int handle, WorkDescr record)
        {
            Check(handle);
            Write(c => Copy(record, c.Works.FirstOrDefault(x => x.ID == record.ID) ?? throw Error("Work " + record.ID + " not found")));
        }

        public void FMTDelWork(int handle, WorkDescr record)
        {
            Check(handle);
            Write(c => { if (c.Works.RemoveAll(x => x.ID == record.ID) == 0) throw Error("Work " + record.ID + " not found"); });
        }

        public void FMTAddFamily(int handle, Family record)
        {
            Check(handle);
            Write(c =>
            {
                Unique(c.Families, x => Same(x.Name, record.Name), "Family [" + record.Name + "]");
                record.ID = c.NextID++;
                c.Families.Add(Clone(record));
            });
        }

        public void FMTUpdateFamily(int handle, Family record)
        {
            Check(handle);
            Write(c => Copy(record, c.Families.FirstOrDefault(x => x.ID == record.ID) ?? throw Error("Family " + record.ID + " not found")));
        }

        public void FMTDelFamily(int handle, Family record)
        {
            Check(handle);
            Write(c =>
            {
                if (c.Projects.Any(x => x.FamilyID == record.ID)) throw Error("Family [" + record.Name + "] is used by a project");
                if (c.Families.RemoveAll(x => x.ID == record.ID) == 0) throw Error("Family " + record.ID + " not found");
            });
        }

        /// <summary>Writes the whole catalogue to the file.</summary>
        public void FMTExport(string file)
        {
            FmtCatalogue c = Read(x => x);
            Save(c, file);
        }

        /// <summary>
        /// Adds the families, formats, products, projects and works of an exported file that the
        /// catalogue lacks (matched by name); existing ones are kept. An imported format is not
        /// licensed here.
        /// </summary>
        public void FMTImport(string file, int options)
        {
            if (!File.Exists(file)) throw Error("Import file [" + file + "] not found");
            FmtCatalogue src = Load(file);
            Write(c =>
            {
                Dictionary<int, int> ids = new Dictionary<int, int>();
                foreach (Family f in src.Families)
                {
                    Family have = c.Families.FirstOrDefault(x => Same(x.Name, f.Name));
                    if (have == null) { have = Clone(f); have.ID = c.NextID++; c.Families.Add(have); }
                    ids[f.ID] = have.ID;
                }
                Dictionary<int, int> formats = new Dictionary<int, int>();
                foreach (FormatDescr f in src.Formats)
                {
                    FormatDescr have = c.Formats.FirstOrDefault(x => Same(x.Name, f.Name));
                    if (have == null) { have = Clone(f); have.ID = c.NextID++; have.Licence = 0; c.Formats.Add(have); }
                    formats[f.ID] = have.ID;
                }
                foreach (ProductDescr p in src.Products)
                {
                    ProductDescr have = c.Products.FirstOrDefault(x => Same(x.Name, p.Name));
                    if (have == null) { have = Clone(p); have.ID = c.NextID++; c.Products.Add(have); }
                    foreach (ProjectDescr j in src.Projects.Where(x => x.ProductID == p.ID))
                    {
                        ProjectDescr hj = c.Projects.FirstOrDefault(x => x.ProductID == have.ID && Same(x.Name, j.Name));
                        if (hj == null)
                        {
                            hj = Clone(j);
                            hj.ID = c.NextID++;
                            hj.ProductID = have.ID;
                            hj.FamilyID = ids.ContainsKey(j.FamilyID) ? ids[j.FamilyID] : j.FamilyID;
                            hj.FormatID = formats.ContainsKey(j.FormatID) ? formats[j.FormatID] : j.FormatID;
                            c.Projects.Add(hj);
                        }
                        foreach (WorkDescr w in src.Works.Where(x => x.ProjectID == j.ID))
                        {
                            if (c.Works.Any(x => x.ProjectID == hj.ID && Same(x.Name, w.Name))) continue;
                            WorkDescr hw = Clone(w);
                            hw.ID = c.NextID++;
                            hw.ProjectID = hj.ID;
                            c.Works.Add(hw);
                        }
                    }
                }
            });
        }

        #endregion

        #region Execution

        /// <summary>
        /// Runs a known work: 0 when done. The engine's scripts are not here, so the run is a plain
        /// pass-through: the input (the first path of the parameters naming an existing file) is
        /// copied to the output the caller reads (the -outputfile: value, else the last path after
        /// the input that is not an existing file, else the first path after it; a folder gets the
        /// input's name plus ".out"). An unknown work returns FMT_ERR_NO_WORK, parameters naming no
        /// input file FMT_ERR_NO_INPUT and no output FMT_ERR_NO_OUTPUT, with the message in
        /// FMTGetErrorString; the trace of the run is in FMTReadTraceEx.
        /// </summary>
        public int FMTWorkExecute(string product, string project, string work, string parameters, string logDir, bool wait, int option, int workType, object workArg = null)
        {
            WorkDescr found = Read(c =>
            {
                ProductDescr p = c.Products.FirstOrDefault(x => Same(x.Name, product));
                return c.Works.FirstOrDefault(w => Same(w.Name, work) && c.Projects.Any(j => j.ID == w.ProjectID && (p == null || j.ProductID == p.ID) && Same(j.Name, project)));
            });
            string run = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " FMTWorkExecute " + product + "/" + project + "/" + work + " type " + workType + ": ";
            if (found == null)
                return Fail(FMT_ERR_NO_WORK, "Work [" + work + "] of project [" + project + "] not found in product [" + product + "]", run);

            List<string> tokens = Tokens(parameters);
            string output = tokens.Where(t => t.StartsWith("-outputfile:", StringComparison.OrdinalIgnoreCase)).Select(t => t.Substring(12)).FirstOrDefault();
            List<string> paths = tokens.Where(t => !t.StartsWith("-") && Path.IsPathRooted(t)).ToList();
            int input = paths.FindIndex(File.Exists);
            string condition = tokens.FirstOrDefault(t => Regex.IsMatch(t, @"^\s*WHERE\s", RegexOptions.IgnoreCase));
            if (input < 0 && condition != null && paths.Count > 0)
                return Export(found, tokens, condition, paths[0], run);
            if (input < 0)
                return Fail(FMT_ERR_NO_INPUT, "Work [" + work + "] of project [" + project + "]: the parameters name no existing input file", run);
            List<string> after = paths.Skip(input + 1).ToList();
            output = output ?? after.LastOrDefault(t => !File.Exists(t)) ?? after.FirstOrDefault();
            if (string.IsNullOrEmpty(output))
                return Fail(FMT_ERR_NO_OUTPUT, "Work [" + work + "] of project [" + project + "]: the parameters name no output file", run);
            if (Directory.Exists(output))
                output = Path.Combine(output, Path.GetFileName(paths[input]) + ".out");

            File.Copy(paths[input], output, true);
            m_errorCode = 0;
            m_error = "";
            m_trace = run + paths[input] + " -> " + output + " (" + new FileInfo(output).Length + " bytes)";
            return 0;
        }

        /// <summary>
        /// A work that reads the database (its parameters hold a WHERE condition and name no input file):
        /// the rows of its table (the table its first task names, else the first TABLE.COLUMN of the
        /// condition) that meet the condition, in the order of the ORDER BY parameter, are read on the
        /// caller's connection and written to the output: a .pdf as plain pages of lines, a .xml as ROWS/ROW
        /// elements, another as a line of column names and lines of values separated by ';'. A select list
        /// (the parameter after the output, names separated by ';') keeps the columns it names, a name
        /// matching with or without its prefix (S_IDSTMT reads IDSTMT). The bank formats are not produced.
        /// </summary>
        private int Export(WorkDescr work, List<string> tokens, string condition, string output, string run)
        {
            string table = work.Tasks.Select(t => t.parameters).FirstOrDefault(t => Regex.IsMatch(t ?? "", @"^\w+$"));
            Match qualifier = Regex.Match(condition, @"\b([A-Za-z_]\w*)\.[A-Za-z_]");
            table = table ?? (qualifier.Success ? qualifier.Groups[1].Value : null);
            if (table == null || ActiveConnection == null)
                return Fail(FMT_ERR_NO_INPUT, "Work [" + work.Name + "]: no database connection or table to read", run);
            string order = tokens.FirstOrDefault(t => Regex.IsMatch(t, @"^\s*ORDER BY\s*\S", RegexOptions.IgnoreCase));
            int at = tokens.IndexOf(output) + 1;
            string select = at < tokens.Count && !tokens[at].Contains("=") && !tokens[at].Contains(" ") && !tokens[at].Contains(":") ? tokens[at] : "";

            object affected;
            // The schema's tables are upper case and the condition may name them in lower case, as SQL
            // Server reads names whatever their case: the table is aliased as the condition writes it.
            dynamic rs = ((dynamic)ActiveConnection).Execute("SELECT * FROM " + table.ToUpperInvariant() + " " + table + " " + condition + " " + order, out affected, -1);
            List<string> names = new List<string>();
            foreach (dynamic field in rs.Fields) names.Add((string)field.Name);
            List<string> columns = select.Split(';').Where(n => n != "").Select(n => names.FirstOrDefault(x => Same(x, n)) ?? names.FirstOrDefault(x => n.Contains("_") && Same(x, n.Substring(n.IndexOf('_') + 1))))
                .Where(n => n != null).Distinct().ToList();
            if (columns.Count == 0) columns = names;
            List<string[]> rows = new List<string[]>();
            while (!rs.EOF)
            {
                rows.Add(columns.Select(n => { object v = rs.Fields[n].Value; return v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(v, CultureInfo.InvariantCulture); }).ToArray());
                rs.MoveNext();
            }
            rs.Close();

            List<string> lines = new[] { string.Join(";", columns) }.Concat(rows.Select(r => string.Join(";", r))).ToList();
            if (output.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                new XElement("ROWS", rows.Select(r => new XElement("ROW", columns.Select((n, i) => new XElement(n, r[i]))))).Save(output);
            else if (output.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                WritePdf(output, new[] { work.Name }.Concat(lines).ToList());
            else
                File.WriteAllLines(output, lines);
            m_errorCode = 0;
            m_error = "";
            m_trace = run + table + " -> " + output + " (" + rows.Count + " rows)";
            return 0;
        }

        /// <summary>A PDF of the lines, 60 a page, in Helvetica 8 (characters past Latin-1 become '?').</summary>
        private static void WritePdf(string path, List<string> lines)
        {
            List<string> objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", "", "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            List<int> pages = new List<int>();
            for (int p = 0; p * 60 < lines.Count; p++)
            {
                string text = string.Concat(lines.Skip(p * 60).Take(60).Select(l => "(" + l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T* "));
                string stream = "BT /F1 8 Tf 12 TL 30 810 Td " + new string(text.Select(ch => ch > 255 ? '?' : ch).ToArray()) + "ET";
                objects.Add("<< /Length " + stream.Length + " >>\nstream\n" + stream + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + objects.Count + " 0 R >>");
                pages.Add(objects.Count);
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select(n => n + " 0 R")) + "] /Count " + pages.Count + " >>";
            System.Text.StringBuilder pdf = new System.Text.StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets) pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllText(path, pdf.ToString(), System.Text.Encoding.GetEncoding("ISO-8859-1"));
        }

        private int Fail(int code, string error, string run)
        {
            m_errorCode = code;
            m_error = error;
            m_trace = run + error;
            return code;
        }

        /// <summary>The parameters split at blanks outside double quotes, quotes removed (\" inside quotes is a quote).</summary>
        private static List<string> Tokens(string parameters)
        {
            List<string> tokens = new List<string>();
            System.Text.StringBuilder token = new System.Text.StringBuilder();
            bool quoted = false, any = false;
            string s = parameters ?? "";
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (quoted && ch == '\\' && i + 1 < s.Length && s[i + 1] == '"') { token.Append('"'); i++; }
                else if (ch == '"') { quoted = !quoted; any = true; }
                else if (char.IsWhiteSpace(ch) && !quoted)
                {
                    if (any || token.Length > 0) tokens.Add(token.ToString());
                    token.Clear();
                    any = false;
                }
                else token.Append(ch);
            }
            if (any || token.Length > 0) tokens.Add(token.ToString());
            return tokens;
        }

        public void FMTGetErrorString(out string error, out int code)
        {
            error = m_error;
            code = m_errorCode;
        }

        public string FMTReadTraceEx()
        {
            return m_trace;
        }

        #endregion
    }

    public class CFFmtRunClass : CFFmtRun { }
}

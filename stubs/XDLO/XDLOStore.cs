// Stand-in for the storage of the XDLO data-link server (outside COM server, absent here): the
// data-link groups (workgroups), their data links, database accounts, NT accounts and the
// references from database accounts to NT accounts, kept in one XML file. The file path comes
// from the XDLO_STORE environment variable or appSetting, by default
// <common application data>/XDLO/xdlo.xml. A missing file is created with workgroup WKGRP and
// the data links CS, BCP, PDS and NEXT to database backend on the local MariaDB.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Xml.Serialization;

namespace XDLO_COM_SERVER
{
    public class XdloNTAccount
    {
        public string Guid = System.Guid.NewGuid().ToString();
        public string Name = "";
        public bool IsNTGroup;
        public bool Write;
        public string ParentNtGroup = "";
    }

    public class XdloDBAccount
    {
        public string Guid = System.Guid.NewGuid().ToString();
        public string Name = "";
        public string User = "";
        public string Password = "";
        public enAuthorizationType AuthorizationType = enAuthorizationType.atServer;
        /// <summary>Guids of the referenced NT accounts.</summary>
        public List<string> References = new List<string>();
    }

    public class XdloLink
    {
        public string Guid = System.Guid.NewGuid().ToString();
        public string Name = "";
        public string Provider = "SQLOLEDB";
        public string DataSource = "";
        public string InitCatalog = "";
        public string DSN = "";
        public string ServerVersion = "";
        public string ODBCDriver = "";
        public bool IsODBC;
        public bool IsAvailabilityGroup;
        public string ExtraParameters = "";
        public List<XdloDBAccount> DBAccounts = new List<XdloDBAccount>();
    }

    public class XdloGroup
    {
        public string Guid = System.Guid.NewGuid().ToString();
        public string Name = "";
        public List<XdloLink> Links = new List<XdloLink>();
        public List<XdloNTAccount> NTAccounts = new List<XdloNTAccount>();
    }

    [XmlRoot("XDLO")]
    public class XdloData
    {
        public int Version;
        public List<XdloGroup> Groups = new List<XdloGroup>();

        public XdloGroup Group(string guid) => Groups.FirstOrDefault(g => g.Guid == guid) ?? throw XdloStore.Error("Unknown data-link group [" + guid + "]");
        public XdloGroup GroupByName(string name) => Groups.FirstOrDefault(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase));
        public XdloLink Link(string guid) => Groups.SelectMany(g => g.Links).FirstOrDefault(l => l.Guid == guid) ?? throw XdloStore.Error("Unknown data link [" + guid + "]");
        public XdloDBAccount DBAccount(string guid) => Groups.SelectMany(g => g.Links).SelectMany(l => l.DBAccounts).FirstOrDefault(a => a.Guid == guid) ?? throw XdloStore.Error("Unknown database account [" + guid + "]");
        public XdloNTAccount NTAccount(string guid) => Groups.SelectMany(g => g.NTAccounts).FirstOrDefault(a => a.Guid == guid) ?? throw XdloStore.Error("Unknown NT account [" + guid + "]");
        public XdloGroup GroupOfLink(XdloLink link) => Groups.First(g => g.Links.Contains(link));
    }

    /// <summary>
    /// The store file, read again when another process has changed it and written after each change.
    /// </summary>
    public static class XdloStore
    {
        public const string DefaultWorkgroup = "WKGRP";
        public const string Everyone = "Everyone";

        private static readonly object s_sync = new object();
        private static XdloData s_data;
        private static DateTime s_stamp;
        private static string s_path;

        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("XDLO_STORE");
                if (string.IsNullOrEmpty(path)) path = ConfigurationManager.AppSettings["XDLO_STORE"];
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "XDLO", "xdlo.xml");
                return path;
            }
        }

        public static COMException Error(string message)
        {
            return new COMException(message, unchecked((int)0x80040200));
        }

        public static T Read<T>(Func<XdloData, T> read)
        {
            lock (s_sync)
            {
                Load();
                return read(s_data);
            }
        }

        public static T Write<T>(Func<XdloData, T> write)
        {
            lock (s_sync)
            {
                Load();
                T result = write(s_data);
                s_data.Version++;
                Save();
                return result;
            }
        }

        public static void Write(Action<XdloData> write)
        {
            Write<object>(d => { write(d); return null; });
        }

        /// <summary>Drops the cached copy, so the next call reads the file again.</summary>
        public static void Reload()
        {
            lock (s_sync) { s_data = null; }
        }

        private static void Load()
        {
            string path = FilePath;
            if (!File.Exists(path))
            {
                s_path = path;
                s_data = Seed();
                Save();
                return;
            }
            DateTime stamp = File.GetLastWriteTimeUtc(path);
            if (s_data != null && s_path == path && stamp == s_stamp) return;
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                s_data = (XdloData)new XmlSerializer(typeof(XdloData)).Deserialize(stream);
            s_path = path;
            s_stamp = stamp;
        }

        private static void Save()
        {
            string dir = Path.GetDirectoryName(s_path);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            // Processes sharing the store may create or save it at once: each writes a temporary file of
            // its own, which replaces the store file (the last one written wins).
            string tmp = s_path + "." + Guid.NewGuid().ToString("N") + ".tmp";
            using (FileStream stream = new FileStream(tmp, FileMode.Create, FileAccess.Write, FileShare.None))
                new XmlSerializer(typeof(XdloData)).Serialize(stream, s_data);
            if (File.Exists(s_path)) File.Replace(tmp, s_path, null);
            else try { File.Move(tmp, s_path); } catch (IOException) { File.Replace(tmp, s_path, null); }
            s_stamp = File.GetLastWriteTimeUtc(s_path);
        }

        private static XdloData Seed()
        {
            XdloNTAccount everyone = new XdloNTAccount { Name = Everyone, IsNTGroup = true };
            XdloGroup group = new XdloGroup { Name = DefaultWorkgroup };
            // CS (the product), BCP (transport), PDS (signature) and NEXT (payments of the
            // accounting product, read by PAY sxacodetrnissuingagentbic): all on database backend.
            foreach (string linkName in new[] { "CS", "BCP", "PDS", "NEXT" })
            {
                XdloLink link = new XdloLink { Name = linkName, DataSource = "127.0.0.1", InitCatalog = "backend" };
                foreach (string name in new[] { "dba", "dbo", "users" })
                    link.DBAccounts.Add(new XdloDBAccount { Name = name, User = "backend", Password = "backend" });
                link.DBAccounts[2].References.Add(everyone.Guid);
                group.Links.Add(link);
            }
            group.NTAccounts.Add(everyone);
            XdloData data = new XdloData();
            data.Groups.Add(group);
            return data;
        }

        #region NT accounts

        private static string ShortName(string name)
        {
            name = name ?? "";
            int i = name.LastIndexOf('\\');
            return i < 0 ? name : name.Substring(i + 1);
        }

        /// <summary>
        /// An NT account stands for a user when the names are equal (with or without domain), or
        /// when it is the group Everyone.
        /// </summary>
        public static bool Matches(XdloNTAccount account, string ntUser)
        {
            if (account.IsNTGroup && string.Equals(account.Name, Everyone, StringComparison.OrdinalIgnoreCase)) return true;
            if (string.IsNullOrEmpty(ntUser)) return false;
            return string.Equals(account.Name, ntUser, StringComparison.OrdinalIgnoreCase)
                || (!account.IsNTGroup && string.Equals(ShortName(account.Name), ShortName(ntUser), StringComparison.OrdinalIgnoreCase));
        }

        public static string CurrentNTUser
        {
            get { return Environment.UserDomainName + "\\" + Environment.UserName; }
        }

        public static bool IsLocalAdministrator(string ntUser)
        {
            if (!string.Equals(ShortName(ntUser), Environment.UserName, StringComparison.OrdinalIgnoreCase)) return false;
            if (Environment.OSVersion.Platform == PlatformID.Unix) return Environment.UserName == "root";
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>The group of an NT user: the first whose NT accounts name the user itself, else one through a group.</summary>
        public static XdloGroup GroupOfUser(XdloData data, string ntUser)
        {
            return data.Groups.FirstOrDefault(g => g.NTAccounts.Any(a => !a.IsNTGroup && Matches(a, ntUser)))
                ?? data.Groups.FirstOrDefault(g => g.NTAccounts.Any(a => Matches(a, ntUser)));
        }

        public static bool IsGrantedToWrite(XdloData data, string ntUser)
        {
            return data.Groups.Any(g => g.NTAccounts.Any(a => a.Write && Matches(a, ntUser)));
        }

        public static enNTAccountStatus Status(XdloData data, string ntUser)
        {
            if (IsGrantedToWrite(data, ntUser) || IsLocalAdministrator(ntUser)) return enNTAccountStatus.Administrator;
            return GroupOfUser(data, ntUser) != null ? enNTAccountStatus.User : enNTAccountStatus.NotGranted;
        }

        #endregion

        #region Connection strings

        public static XdloDBAccount Account(XdloLink link, string name)
        {
            return link.DBAccounts.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The database account of an NT user: the account of that name, else the one referencing
        /// one of the user's NT accounts.
        /// </summary>
        public static XdloDBAccount AccountOfUser(XdloData data, XdloLink link, string ntUser)
        {
            XdloDBAccount account = Account(link, ntUser);
            if (account != null) return account;
            XdloGroup group = data.GroupOfLink(link);
            List<string> ids = group.NTAccounts.Where(a => !a.IsNTGroup && Matches(a, ntUser)).Select(a => a.Guid).ToList();
            account = link.DBAccounts.FirstOrDefault(a => a.References.Any(ids.Contains));
            if (account != null) return account;
            ids = group.NTAccounts.Where(a => Matches(a, ntUser)).Select(a => a.Guid).ToList();
            account = link.DBAccounts.FirstOrDefault(a => a.References.Any(ids.Contains));
            if (account == null)
                throw Error("NT account [" + ntUser + "] has no database account in data link [" + link.Name + "]");
            return account;
        }

        public static XdloDBAccount NamedAccount(XdloLink link, string name)
        {
            return Account(link, name) ?? throw Error("Data link [" + link.Name + "] has no [" + name + "] account");
        }

        private static string Server(XdloLink link)
        {
            return string.IsNullOrEmpty(link.DataSource) ? "localhost" : link.DataSource;
        }

        private static string Extra(XdloLink link)
        {
            return string.IsNullOrEmpty(link.ExtraParameters) ? "" : ";" + link.ExtraParameters.Trim(';');
        }

        /// <summary>OLE DB form: Provider=..;Data Source=..;Initial Catalog=..;User ID=..;Password=..</summary>
        public static string ConnString(XdloLink link, XdloDBAccount account)
        {
            string cs = "Provider=" + link.Provider + ";Data Source=" + Server(link) + ";Initial Catalog=" + link.InitCatalog + ";";
            if (account.AuthorizationType == enAuthorizationType.atSystem)
                cs += "Integrated Security=SSPI";
            else
                cs += "User ID=" + account.User + ";Password=" + account.Password;
            return cs + Extra(link);
        }

        /// <summary>ODBC form: through the link's DSN when it has one, else through its driver.</summary>
        public static string DSNConnString(XdloLink link, XdloDBAccount account)
        {
            string cs = !string.IsNullOrEmpty(link.DSN) ? "DSN=" + link.DSN + ";"
                : "Driver={" + link.ODBCDriver + "};Server=" + Server(link) + ";Database=" + link.InitCatalog + ";";
            if (account.AuthorizationType == enAuthorizationType.atSystem)
                cs += "Trusted_Connection=Yes";
            else
                cs += "UID=" + account.User + ";PWD=" + account.Password;
            return cs + Extra(link);
        }

        /// <summary>One value of a product's data link for an NT user, by kind.</summary>
        public static string GetEx(XdloData data, string ntUser, string product, enRetValueType type)
        {
            if (string.IsNullOrEmpty(ntUser)) ntUser = CurrentNTUser;
            XdloGroup group = GroupOfUser(data, ntUser) ?? throw Error("NT account [" + ntUser + "] is not granted to any data-link group");
            if (type == enRetValueType.rvtUserWorkgroupName) return group.Name;
            XdloLink link = group.Links.FirstOrDefault(l => string.Equals(l.Name, product, StringComparison.OrdinalIgnoreCase))
                ?? throw Error("Data-link group [" + group.Name + "] has no data link [" + product + "]");
            switch (type)
            {
                case enRetValueType.rvtCS_DBA: return ConnString(link, NamedAccount(link, "dba"));
                case enRetValueType.rvtCS_DBO: return ConnString(link, NamedAccount(link, "dbo"));
                case enRetValueType.rvtODBC_DSN: return link.DSN;
                case enRetValueType.rvtODBC_CS_Default: return DSNConnString(link, AccountOfUser(data, link, ntUser));
                case enRetValueType.rvtODBC_CS_DBA: return DSNConnString(link, NamedAccount(link, "dba"));
                case enRetValueType.rvtODBC_CS_DBO: return DSNConnString(link, NamedAccount(link, "dbo"));
                case enRetValueType.rvtDBOUserName: return NamedAccount(link, "dbo").User;
                case enRetValueType.rvtInitialCatalog: return link.InitCatalog;
                case enRetValueType.rvtServerVersion: return link.ServerVersion;
                default: return ConnString(link, AccountOfUser(data, link, ntUser));
            }
        }

        #endregion
    }
}

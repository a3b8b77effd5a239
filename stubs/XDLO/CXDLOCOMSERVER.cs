// Stand-in for the XDLO COM server object (outside COM library XDLO_COM_SERVER, coclass
// CXDLOCOMSERVER) that the PrilaNia XDLO web service drives. Every object is reached through a
// handle string: data-link groups, links, database and NT accounts by their guid in the store,
// the collections (groups, links, accounts, references) by handles opened for a session
// (GetUserDLGroups) and released by CloseSession. Data lives in the store of XDLOStore.cs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace XDLO_COM_SERVER
{
    /// <summary>Changes shared by the server object and the remoteclient objects.</summary>
    public static class XdloServerOps
    {
        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        public static void RenameGroup(XdloData d, XdloGroup g, string name)
        {
            if (string.IsNullOrWhiteSpace(name)) throw XdloStore.Error("A data-link group needs a name");
            XdloGroup other = d.GroupByName(name);
            if (other != null && other != g) throw XdloStore.Error("Data-link group [" + name + "] already exists");
            g.Name = name;
        }

        public static XdloLink AddLink(XdloGroup g, string name, string provider, string dataSource, string initCatalog, string dsn)
        {
            if (string.IsNullOrWhiteSpace(name)) throw XdloStore.Error("A data link needs a name");
            if (g.Links.Any(l => Same(l.Name, name))) throw XdloStore.Error("Data link [" + name + "] already exists in [" + g.Name + "]");
            XdloLink link = new XdloLink { Name = name, Provider = provider ?? "", DataSource = dataSource ?? "", InitCatalog = initCatalog ?? "", DSN = dsn ?? "" };
            g.Links.Add(link);
            return link;
        }

        public static void RemoveLink(XdloGroup g, string name)
        {
            XdloLink link = g.Links.FirstOrDefault(l => Same(l.Name, name)) ?? throw XdloStore.Error("Unknown data link [" + name + "] in [" + g.Name + "]");
            g.Links.Remove(link);
        }

        public static void RenameLink(XdloData d, XdloLink link, string name)
        {
            if (string.IsNullOrWhiteSpace(name)) throw XdloStore.Error("A data link needs a name");
            if (d.GroupOfLink(link).Links.Any(l => l != link && Same(l.Name, name))) throw XdloStore.Error("Data link [" + name + "] already exists");
            link.Name = name;
        }

        public static XdloDBAccount AddDBAccount(XdloLink link, string name, string user, string password, enAuthorizationType type)
        {
            if (string.IsNullOrWhiteSpace(name)) throw XdloStore.Error("A database account needs a name");
            if (XdloStore.Account(link, name) != null) throw XdloStore.Error("Database account [" + name + "] already exists in [" + link.Name + "]");
            XdloDBAccount account = new XdloDBAccount { Name = name, User = user ?? "", Password = password ?? "", AuthorizationType = type };
            link.DBAccounts.Add(account);
            return account;
        }

        public static void RemoveDBAccount(XdloLink link, string name)
        {
            XdloDBAccount account = XdloStore.Account(link, name) ?? throw XdloStore.Error("Unknown database account [" + name + "] in [" + link.Name + "]");
            link.DBAccounts.Remove(account);
        }

        public static XdloNTAccount AddNTAccount(XdloGroup g, string name, bool write, bool isGroup)
        {
            if (string.IsNullOrWhiteSpace(name)) throw XdloStore.Error("An NT account needs a name");
            if (g.NTAccounts.Any(a => Same(a.Name, name))) throw XdloStore.Error("NT account [" + name + "] already exists in [" + g.Name + "]");
            XdloNTAccount account = new XdloNTAccount { Name = name, Write = write, IsNTGroup = isGroup };
            g.NTAccounts.Add(account);
            return account;
        }

        /// <summary>Removes the NT account and every reference a database account holds to it.</summary>
        public static void RemoveNTAccount(XdloData d, XdloGroup g, string name)
        {
            XdloNTAccount account = g.NTAccounts.FirstOrDefault(a => Same(a.Name, name)) ?? throw XdloStore.Error("Unknown NT account [" + name + "] in [" + g.Name + "]");
            g.NTAccounts.Remove(account);
            foreach (XdloDBAccount db in d.Groups.SelectMany(x => x.Links).SelectMany(l => l.DBAccounts))
                db.References.Remove(account.Guid);
        }

        /// <summary>
        /// Moves an NT user's own account to the named group (created there when the user had none),
        /// keeping its write access; references to it in the old group are dropped.
        /// </summary>
        public static void MoveNTAccount(XdloData d, string user, string groupName)
        {
            XdloGroup target = d.GroupByName(groupName) ?? throw XdloStore.Error("Unknown data-link group [" + groupName + "]");
            XdloNTAccount account = null;
            foreach (XdloGroup g in d.Groups)
            {
                XdloNTAccount found = g.NTAccounts.FirstOrDefault(a => !a.IsNTGroup && XdloStore.Matches(a, user));
                if (found == null || g == target) continue;
                RemoveNTAccount(d, g, found.Name);
                account = found;
            }
            if (target.NTAccounts.Any(a => !a.IsNTGroup && XdloStore.Matches(a, user))) return;
            target.NTAccounts.Add(new XdloNTAccount { Name = account != null ? account.Name : user, Write = account != null && account.Write });
        }

        public static bool IsClientDBO(XdloData d, XdloLink link, string ntUser)
        {
            XdloDBAccount account;
            try { account = XdloStore.AccountOfUser(d, link, ntUser); }
            catch (System.Runtime.InteropServices.COMException) { return false; }
            return Same(account.Name, "dbo");
        }
    }

    public class CXDLOCOMSERVER
    {
        private enum Kind { Groups, Links, DBAccounts, NTAccounts, References }

        private class Handle
        {
            public string Session;
            public Kind Kind;
            public string Owner;
        }

        private class Session
        {
            public string NTUser;
            public string LoggedGroup;
        }

        private readonly object m_sync = new object();
        private readonly Dictionary<string, Session> m_sessions = new Dictionary<string, Session>();
        private readonly Dictionary<string, Handle> m_handles = new Dictionary<string, Handle>();

        public const string AdministratorsGroupName = "Administrators";

        /// <summary>Opens the store (creating it on first use).</summary>
        public void Open()
        {
            XdloStore.Read(d => d.Version);
        }

        public int Version
        {
            get { return XdloStore.Read(d => d.Version); }
        }

        public string ServPrcName
        {
            get { return Environment.MachineName + "/" + Process.GetCurrentProcess().ProcessName; }
        }

        public string LocalAdministratorsGroupName
        {
            get { return AdministratorsGroupName; }
        }

        /// <summary>Status of an NT user towards XDLO.</summary>
        public enNTAccountStatus this[string user]
        {
            get { return XdloStore.Read(d => XdloStore.Status(d, user)); }
        }

        /// <summary>
        /// The token is "session;user;host" and the domain apart. There are no Windows logon
        /// sessions here: a token of that form is accepted and the web service checks its session.
        /// </summary>
        public bool CheckToken(string token, string domain)
        {
            string[] parts = (token ?? "").Split(';');
            return parts.Length == 3 && parts.All(p => !string.IsNullOrWhiteSpace(p));
        }

        /// <summary>Whether an NT group of that name is known (one of the store or a built-in one).</summary>
        public bool IsExistentNtGroup(string ntaccount)
        {
            if (string.Equals(ntaccount, XdloStore.Everyone, StringComparison.OrdinalIgnoreCase) || string.Equals(ntaccount, AdministratorsGroupName, StringComparison.OrdinalIgnoreCase))
                return true;
            return XdloStore.Read(d => d.Groups.SelectMany(g => g.NTAccounts).Any(a => a.IsNTGroup && string.Equals(a.Name, ntaccount, StringComparison.OrdinalIgnoreCase)));
        }

        public string GetEx(string user, string ntaccount, string product, enRetValueType type)
        {
            XdloLog.Write("Connection string of [{0}] for product [{1}] ({2})", ntaccount, product, type);
            return XdloStore.Read(d => XdloStore.GetEx(d, ntaccount, product, type));
        }

        /// <summary>Changes are written as they are made: this reads the store again.</summary>
        public void Update(string user)
        {
            XdloStore.Reload();
        }

        public int UpdateEx(string user)
        {
            XdloStore.Reload();
            return Version;
        }

        #region Sessions and handles

        public string GetUserDLGroups(string user, string ntuser)
        {
            lock (m_sync)
            {
                string guid = Guid.NewGuid().ToString();
                m_sessions[guid] = new Session { NTUser = string.IsNullOrEmpty(ntuser) ? user : ntuser };
                return guid;
            }
        }

        public void CloseSession(string dlgroupsguid)
        {
            lock (m_sync)
            {
                m_sessions.Remove(dlgroupsguid ?? "");
                foreach (string key in m_handles.Where(h => h.Value.Session == dlgroupsguid).Select(h => h.Key).ToList())
                    m_handles.Remove(key);
            }
        }

        // Ends every open session and releases its handles.
        public void Close()
        {
            lock (m_sync)
            {
                m_sessions.Clear();
                m_handles.Clear();
            }
        }

        private Session GetSession(string dlgroupsguid)
        {
            lock (m_sync)
            {
                Session s;
                if (dlgroupsguid == null || !m_sessions.TryGetValue(dlgroupsguid, out s)) throw XdloStore.Error("Unknown or closed data-link groups handle [" + dlgroupsguid + "]");
                return s;
            }
        }

        private string Open(string dlgroupsguid, Kind kind, string owner)
        {
            GetSession(dlgroupsguid);
            lock (m_sync)
            {
                string guid = Guid.NewGuid().ToString();
                m_handles[guid] = new Handle { Session = dlgroupsguid, Kind = kind, Owner = owner };
                return guid;
            }
        }

        /// <summary>The owner guid of a collection handle of the session.</summary>
        private string Owner(string dlgroupsguid, string handle, Kind kind)
        {
            GetSession(dlgroupsguid);
            lock (m_sync)
            {
                Handle h;
                if (handle == null || !m_handles.TryGetValue(handle, out h) || h.Kind != kind || h.Session != dlgroupsguid)
                    throw XdloStore.Error("Unknown or closed " + kind + " handle [" + handle + "]");
                return h.Owner;
            }
        }

        private static T At<T>(IList<T> list, int index, string what)
        {
            if (index < 1 || index > list.Count) throw new IndexOutOfRangeException(what + " index " + index + " out of 1.." + list.Count);
            return list[index - 1];
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region DataLinksGroups

        public int GetDLGroupsGetCount(string dlgroupsguid)
        {
            GetSession(dlgroupsguid);
            return XdloStore.Read(d => d.Groups.Count);
        }

        public string GetDLGroupsGetItem(string dlgroupsguid, int index)
        {
            GetSession(dlgroupsguid);
            return XdloStore.Read(d => At(d.Groups, index, "Data-link group").Guid);
        }

        /// <summary>The group's guid, or an empty string when there is no group of that name.</summary>
        public string GetDLGroupsFind(string user, string dlgroupsguid, string name)
        {
            GetSession(dlgroupsguid);
            return XdloStore.Read(d => d.GroupByName(name)?.Guid ?? "");
        }

        public string GetDLGroupsGetByLoggedNTUser(string user, string dlgroupsguid, string ntuser)
        {
            Session s = GetSession(dlgroupsguid);
            return XdloStore.Read(d =>
            {
                if (s.LoggedGroup != null && Same(s.NTUser, ntuser) && d.Groups.Any(g => g.Guid == s.LoggedGroup)) return s.LoggedGroup;
                return (XdloStore.GroupOfUser(d, ntuser) ?? throw XdloStore.Error("NT account [" + ntuser + "] is not granted to any data-link group")).Guid;
            });
        }

        public string GetDLGroupsAddNew(string dlgroupsguid, string name)
        {
            GetSession(dlgroupsguid);
            return XdloStore.Write(d =>
            {
                if (string.IsNullOrWhiteSpace(name)) throw XdloStore.Error("A data-link group needs a name");
                if (d.GroupByName(name) != null) throw XdloStore.Error("Data-link group [" + name + "] already exists");
                XdloGroup g = new XdloGroup { Name = name };
                d.Groups.Add(g);
                return g.Guid;
            });
        }

        public void GetDLGroupsRemove(string user, string dlgroupsguid, string name)
        {
            GetSession(dlgroupsguid);
            XdloStore.Write(d => { d.Groups.Remove(d.GroupByName(name) ?? throw XdloStore.Error("Unknown data-link group [" + name + "]")); });
        }

        public void GetDLGroupsRename(string user, string dlgroupsguid, string name, string newname)
        {
            GetSession(dlgroupsguid);
            XdloStore.Write(d => XdloServerOps.RenameGroup(d, d.GroupByName(name) ?? throw XdloStore.Error("Unknown data-link group [" + name + "]"), newname));
        }

        public void GetDLGroupsMoveNTAccount(string user, string dlgroupsguid, string ntuser, string group)
        {
            GetSession(dlgroupsguid);
            XdloStore.Write(d => XdloServerOps.MoveNTAccount(d, ntuser, group));
        }

        public int GetDLGroupsIsNTUserGrantedToWrite(string user, string dlgroupsguid, string ntuser)
        {
            GetSession(dlgroupsguid);
            return XdloStore.Read(d => XdloStore.IsGrantedToWrite(d, ntuser) ? 1 : 0);
        }

        public int GetDLGroupsIsPresentLoggedIn(string user, string dlgroupsguid, string ntuser)
        {
            Session s = GetSession(dlgroupsguid);
            if (s.LoggedGroup != null && Same(s.NTUser, ntuser)) return 1;
            return XdloStore.Read(d => XdloStore.GroupOfUser(d, ntuser) != null ? 1 : 0);
        }

        /// <summary>Starts the session again for an NT user: store read again, logged group cleared.</summary>
        public void GetDLGroupsInitialize(string user, string dlgroupsguid, string ntuser)
        {
            Session s = GetSession(dlgroupsguid);
            lock (m_sync)
            {
                s.NTUser = ntuser;
                s.LoggedGroup = null;
            }
            XdloStore.Reload();
        }

        #endregion

        #region DataLinksGroup

        public string GetDLGroupGetName(string dlgroupsguid, string dlgroupguid)
        {
            GetSession(dlgroupsguid);
            return XdloStore.Read(d => d.Group(dlgroupguid).Name);
        }

        public void GetDLGroupPutName(string user, string dlgroupsguid, string dlgroupguid, string name)
        {
            GetSession(dlgroupsguid);
            XdloStore.Write(d => XdloServerOps.RenameGroup(d, d.Group(dlgroupguid), name));
        }

        public string GetDLGroupGetDataLinks(string dlgroupsguid, string dlgroupguid)
        {
            XdloStore.Read(d => d.Group(dlgroupguid));
            return Open(dlgroupsguid, Kind.Links, dlgroupguid);
        }

        public string GetDLGroupGetNTAccounts(string dlgroupsguid, string dlgroupguid)
        {
            XdloStore.Read(d => d.Group(dlgroupguid));
            return Open(dlgroupsguid, Kind.NTAccounts, dlgroupguid);
        }

        private XdloLink ProductLink(XdloData d, string dlgroupguid, string product)
        {
            XdloGroup g = d.Group(dlgroupguid);
            return g.Links.FirstOrDefault(l => Same(l.Name, product)) ?? throw XdloStore.Error("Data-link group [" + g.Name + "] has no data link [" + product + "]");
        }

        public string GetDLGroupGetConnString(string user, string dlgroupsguid, string dlgroupguid, string product)
        {
            Session s = GetSession(dlgroupsguid);
            return XdloStore.Read(d => { XdloLink l = ProductLink(d, dlgroupguid, product); return XdloStore.ConnString(l, XdloStore.AccountOfUser(d, l, s.NTUser)); });
        }

        public string GetDLGroupGetDSNConnString(string user, string dlgroupsguid, string dlgroupguid, string product)
        {
            Session s = GetSession(dlgroupsguid);
            return XdloStore.Read(d => { XdloLink l = ProductLink(d, dlgroupguid, product); return XdloStore.DSNConnString(l, XdloStore.AccountOfUser(d, l, s.NTUser)); });
        }

        /// <summary>Makes this group the logged NT user's group for the session.</summary>
        public void GetDLGroupPutLoggedNTUser(string user, string dlgroupsguid, string dlgroupguid, string ntuser)
        {
            Session s = GetSession(dlgroupsguid);
            XdloStore.Read(d => d.Group(dlgroupguid));
            lock (m_sync)
            {
                s.NTUser = ntuser;
                s.LoggedGroup = dlgroupguid;
            }
        }

        public string GetDLGroupGetServPrcName(string dlgroupsguid, string dlgroupguid)
        {
            GetSession(dlgroupsguid);
            return ServPrcName;
        }

        #endregion

        #region DataLinks

        public int GetDLinksGetCount(string dlgroupsguid, string dlgroupguid, string dlinksguid)
        {
            string g = Owner(dlgroupsguid, dlinksguid, Kind.Links);
            return XdloStore.Read(d => d.Group(g).Links.Count);
        }

        public string GetDLinksGetItem(string dlgroupsguid, string dlgroupguid, string dlinksguid, int index)
        {
            string g = Owner(dlgroupsguid, dlinksguid, Kind.Links);
            return XdloStore.Read(d => At(d.Group(g).Links, index, "Data link").Guid);
        }

        public string GetDLinksFind(string dlgroupsguid, string dlgroupguid, string dlinksguid, string name)
        {
            string g = Owner(dlgroupsguid, dlinksguid, Kind.Links);
            return XdloStore.Read(d => d.Group(g).Links.FirstOrDefault(l => Same(l.Name, name))?.Guid ?? "");
        }

        public string GetDLinksAddNewEx(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string name, string provider, string datasource, string initcatalog, string odbcdsn)
        {
            string g = Owner(dlgroupsguid, dlinksguid, Kind.Links);
            return XdloStore.Write(d => XdloServerOps.AddLink(d.Group(g), name, provider, datasource, initcatalog, odbcdsn).Guid);
        }

        public void GetDLinksRemove(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string name)
        {
            string g = Owner(dlgroupsguid, dlinksguid, Kind.Links);
            XdloStore.Write(d => XdloServerOps.RemoveLink(d.Group(g), name));
        }

        public string GetDLinksGetServPrcName(string dlgroupsguid, string dlgroupguid, string dlinksguid)
        {
            Owner(dlgroupsguid, dlinksguid, Kind.Links);
            return ServPrcName;
        }

        #endregion

        #region DataLink

        private T Link<T>(string dlgroupsguid, string dlinkguid, Func<XdloData, XdloLink, T> get)
        {
            GetSession(dlgroupsguid);
            return XdloStore.Read(d => get(d, d.Link(dlinkguid)));
        }

        private void PutLink(string dlgroupsguid, string dlinkguid, Action<XdloLink> set)
        {
            GetSession(dlgroupsguid);
            XdloStore.Write(d => set(d.Link(dlinkguid)));
        }

        /// <summary>Connection string for the database account of that name, or of that NT user.</summary>
        public string GetDLinkGetConnStr(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string name)
        {
            return Link(dlgroupsguid, dlinkguid, (d, l) => XdloStore.ConnString(l, XdloStore.AccountOfUser(d, l, name)));
        }

        public string GetDLinkGetConnStrDBA(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            return Link(dlgroupsguid, dlinkguid, (d, l) => XdloStore.ConnString(l, XdloStore.NamedAccount(l, "dba")));
        }

        public string GetDLinkGetConnStrDBO(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            return Link(dlgroupsguid, dlinkguid, (d, l) => XdloStore.ConnString(l, XdloStore.NamedAccount(l, "dbo")));
        }

        public string GetDLinkGetDSNCS(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string ntuser)
        {
            return Link(dlgroupsguid, dlinkguid, (d, l) => XdloStore.DSNConnString(l, XdloStore.AccountOfUser(d, l, ntuser)));
        }

        public string GetDLinkGetDSNCSDBA(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            return Link(dlgroupsguid, dlinkguid, (d, l) => XdloStore.DSNConnString(l, XdloStore.NamedAccount(l, "dba")));
        }

        public string GetDLinkGetDSNCSDBO(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            return Link(dlgroupsguid, dlinkguid, (d, l) => XdloStore.DSNConnString(l, XdloStore.NamedAccount(l, "dbo")));
        }

        public bool GetDLinkGetIsClientDBO(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            Session s = GetSession(dlgroupsguid);
            return Link(dlgroupsguid, dlinkguid, (d, l) => XdloServerOps.IsClientDBO(d, l, s.NTUser));
        }

        public string GetDLinkGetDBAccounts(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            Link(dlgroupsguid, dlinkguid, (d, l) => l);
            return Open(dlgroupsguid, Kind.DBAccounts, dlinkguid);
        }

        public string GetDLinkGetName(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid) { return Link(dlgroupsguid, dlinkguid, (d, l) => l.Name); }
        public void GetDLinkPutName(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string name)
        {
            GetSession(dlgroupsguid);
            XdloStore.Write(d => XdloServerOps.RenameLink(d, d.Link(dlinkguid), name));
        }
        public string GetDLinkGetProvider(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid) { return Link(dlgroupsguid, dlinkguid, (d, l) => l.Provider); }
        public void GetDLinkPutProvider(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string provider) { PutLink(dlgroupsguid, dlinkguid, l => l.Provider = provider); }
        public string GetDLinkGetDataSource(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid) { return Link(dlgroupsguid, dlinkguid, (d, l) => l.DataSource); }
        public void GetDLinkPutDataSource(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string datasource) { PutLink(dlgroupsguid, dlinkguid, l => l.DataSource = datasource); }
        public string GetDLinkGetInitCatalog(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid) { return Link(dlgroupsguid, dlinkguid, (d, l) => l.InitCatalog); }
        public void GetDLinkPutInitCatalog(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string initcatalog) { PutLink(dlgroupsguid, dlinkguid, l => l.InitCatalog = initcatalog); }
        public string GetDLinkGetDSN(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid) { return Link(dlgroupsguid, dlinkguid, (d, l) => l.DSN); }
        public void GetDLinkPutDSN(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dsn) { PutLink(dlgroupsguid, dlinkguid, l => l.DSN = dsn); }
        public string GetDLinkGetServerVersion(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid) { return Link(dlgroupsguid, dlinkguid, (d, l) => l.ServerVersion); }
        public void GetDLinkPutServerVersion(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string serverversion) { PutLink(dlgroupsguid, dlinkguid, l => l.ServerVersion = serverversion); }
        public string GetDLinkGetODBCDriver(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid) { return Link(dlgroupsguid, dlinkguid, (d, l) => l.ODBCDriver); }
        public void GetDLinkPutODBCDriver(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string odbcdriver) { PutLink(dlgroupsguid, dlinkguid, l => l.ODBCDriver = odbcdriver); }
        public bool GetDLinkGetIsODBC(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid) { return Link(dlgroupsguid, dlinkguid, (d, l) => l.IsODBC); }
        public void GetDLinkPutIsODBC(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, bool isodbc) { PutLink(dlgroupsguid, dlinkguid, l => l.IsODBC = isodbc); }
        public bool GetDLinkGetIsAvailabilityGroup(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid) { return Link(dlgroupsguid, dlinkguid, (d, l) => l.IsAvailabilityGroup); }
        public void GetDLinkPutIsAvailabilityGroup(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, bool isavailable) { PutLink(dlgroupsguid, dlinkguid, l => l.IsAvailabilityGroup = isavailable); }
        public string GetDLinkGetExtraParameters(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid) { return Link(dlgroupsguid, dlinkguid, (d, l) => l.ExtraParameters); }
        public void GetDLinkPutExtraParameters(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string parameters) { PutLink(dlgroupsguid, dlinkguid, l => l.ExtraParameters = parameters); }
        public string GetDLinkGetServPrcName(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid) { GetSession(dlgroupsguid); return ServPrcName; }

        #endregion

        #region DBAccounts

        public int GetDBAccountsGetCount(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid)
        {
            string l = Owner(dlgroupsguid, dbaccountsguid, Kind.DBAccounts);
            return XdloStore.Read(d => d.Link(l).DBAccounts.Count);
        }

        public string GetDBAccountsGetItem(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, int index)
        {
            string l = Owner(dlgroupsguid, dbaccountsguid, Kind.DBAccounts);
            return XdloStore.Read(d => At(d.Link(l).DBAccounts, index, "Database account").Guid);
        }

        public string GetDBAccountsAddNew(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string name, string dbuser, string password, enAuthorizationType type)
        {
            string l = Owner(dlgroupsguid, dbaccountsguid, Kind.DBAccounts);
            return XdloStore.Write(d => XdloServerOps.AddDBAccount(d.Link(l), name, dbuser, password, type).Guid);
        }

        public void GetDBAccountsRemove(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string name)
        {
            string l = Owner(dlgroupsguid, dbaccountsguid, Kind.DBAccounts);
            XdloStore.Write(d => XdloServerOps.RemoveDBAccount(d.Link(l), name));
        }

        public string GetDBAccountsFind(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string name)
        {
            string l = Owner(dlgroupsguid, dbaccountsguid, Kind.DBAccounts);
            return XdloStore.Read(d => XdloStore.Account(d.Link(l), name)?.Guid ?? "");
        }

        public string GetDBAccountsGetServPrcName(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid)
        {
            Owner(dlgroupsguid, dbaccountsguid, Kind.DBAccounts);
            return ServPrcName;
        }

        #endregion

        #region DBAccount

        private T Account<T>(string dlgroupsguid, string dbaccountguid, Func<XdloData, XdloDBAccount, T> get)
        {
            GetSession(dlgroupsguid);
            return XdloStore.Read(d => get(d, d.DBAccount(dbaccountguid)));
        }

        private void PutAccount(string dlgroupsguid, string dbaccountguid, Action<XdloData, XdloDBAccount> set)
        {
            GetSession(dlgroupsguid);
            XdloStore.Write(d => set(d, d.DBAccount(dbaccountguid)));
        }

        public string GetDBAccountGetName(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid) { return Account(dlgroupsguid, dbaccountguid, (d, a) => a.Name); }
        public void GetDBAccountPutName(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string name)
        {
            PutAccount(dlgroupsguid, dbaccountguid, (d, a) =>
            {
                XdloLink link = d.Groups.SelectMany(g => g.Links).First(l => l.DBAccounts.Contains(a));
                XdloDBAccount other = XdloStore.Account(link, name);
                if (string.IsNullOrWhiteSpace(name) || (other != null && other != a)) throw XdloStore.Error("Database account [" + name + "] already exists or is empty");
                a.Name = name;
            });
        }
        public string GetDBAccountGetUser(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid) { return Account(dlgroupsguid, dbaccountguid, (d, a) => a.User); }
        public void GetDBAccountPutUser(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string dbuser) { PutAccount(dlgroupsguid, dbaccountguid, (d, a) => a.User = dbuser); }
        public string GetDBAccountGetPassword(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid) { return Account(dlgroupsguid, dbaccountguid, (d, a) => a.Password); }
        public void GetDBAccountPutPassword(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string password) { PutAccount(dlgroupsguid, dbaccountguid, (d, a) => a.Password = password); }
        public enAuthorizationType GetDBAccountGetAuthorizationType(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid) { return Account(dlgroupsguid, dbaccountguid, (d, a) => a.AuthorizationType); }
        public void GetDBAccountPutAuthorizationType(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, enAuthorizationType type) { PutAccount(dlgroupsguid, dbaccountguid, (d, a) => a.AuthorizationType = type); }
        public string GetDBAccountGetServPrcName(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid) { GetSession(dlgroupsguid); return ServPrcName; }

        public bool GetDBAccountIsRefPresent(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string ntuser)
        {
            return Account(dlgroupsguid, dbaccountguid, (d, a) => a.References.Any(r => XdloStore.Matches(d.NTAccount(r), ntuser)));
        }

        public string GetDBAccountGetReferences(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid)
        {
            Account(dlgroupsguid, dbaccountguid, (d, a) => a);
            return Open(dlgroupsguid, Kind.References, dbaccountguid);
        }

        /// <summary>Makes the database account reference the NT account.</summary>
        public void GetDBAccountAddNewRef(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string ntdlgroupsguid, string ntdlgroupguid, string ntaccountsguid, string ntaccountguid)
        {
            PutAccount(dlgroupsguid, dbaccountguid, (d, a) =>
            {
                d.NTAccount(ntaccountguid);
                if (a.References.Contains(ntaccountguid)) throw XdloStore.Error("The reference already exists");
                a.References.Add(ntaccountguid);
            });
        }

        #endregion

        #region References

        public int GetReferencesGetCount(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid)
        {
            string a = Owner(dlgroupsguid, referencesguid, Kind.References);
            return XdloStore.Read(d => d.DBAccount(a).References.Count);
        }

        public string GetReferencesGetItem(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, int index)
        {
            string a = Owner(dlgroupsguid, referencesguid, Kind.References);
            return XdloStore.Read(d => At(d.DBAccount(a).References, index, "Reference"));
        }

        public void GetReferencesAddNew(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, string ntdlgroupsguid, string ntdlgroupguid, string ntaccountsguid, string ntaccountguid)
        {
            string a = Owner(dlgroupsguid, referencesguid, Kind.References);
            GetDBAccountAddNewRef(user, dlgroupsguid, dlgroupguid, dlinksguid, dlinkguid, dbaccountsguid, a, ntdlgroupsguid, ntdlgroupguid, ntaccountsguid, ntaccountguid);
        }

        public void GetReferencesRemove(string user, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, string name)
        {
            string a = Owner(dlgroupsguid, referencesguid, Kind.References);
            XdloStore.Write(d =>
            {
                XdloDBAccount account = d.DBAccount(a);
                string r = account.References.FirstOrDefault(x => Same(d.NTAccount(x).Name, name)) ?? throw XdloStore.Error("No reference to [" + name + "]");
                account.References.Remove(r);
            });
        }

        public string GetReferencesFind(string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, string name)
        {
            string a = Owner(dlgroupsguid, referencesguid, Kind.References);
            return XdloStore.Read(d => d.DBAccount(a).References.FirstOrDefault(x => Same(d.NTAccount(x).Name, name)) ?? "");
        }

        #endregion

        #region NTAccounts

        public int GetNTAccountsGetCount(string dlgroupsguid, string dlgroupguid, string ntaccountsguid)
        {
            string g = Owner(dlgroupsguid, ntaccountsguid, Kind.NTAccounts);
            return XdloStore.Read(d => d.Group(g).NTAccounts.Count);
        }

        public string GetNTAccountsGetItem(string dlgroupsguid, string dlgroupguid, string ntaccountsguid, int index)
        {
            string g = Owner(dlgroupsguid, ntaccountsguid, Kind.NTAccounts);
            return XdloStore.Read(d => At(d.Group(g).NTAccounts, index, "NT account").Guid);
        }

        public string GetNTAccountsAddNew(string user, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string name, bool access)
        {
            string g = Owner(dlgroupsguid, ntaccountsguid, Kind.NTAccounts);
            return XdloStore.Write(d => XdloServerOps.AddNTAccount(d.Group(g), name, access, false).Guid);
        }

        public string GetNTAccountsAddNewGroup(string user, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string name, bool access)
        {
            string g = Owner(dlgroupsguid, ntaccountsguid, Kind.NTAccounts);
            return XdloStore.Write(d => XdloServerOps.AddNTAccount(d.Group(g), name, access, true).Guid);
        }

        public void GetNTAccountsRemove(string user, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string name)
        {
            string g = Owner(dlgroupsguid, ntaccountsguid, Kind.NTAccounts);
            XdloStore.Write(d => XdloServerOps.RemoveNTAccount(d, d.Group(g), name));
        }

        public string GetNTAccountsFind(string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string name)
        {
            string g = Owner(dlgroupsguid, ntaccountsguid, Kind.NTAccounts);
            return XdloStore.Read(d => d.Group(g).NTAccounts.FirstOrDefault(a => Same(a.Name, name))?.Guid ?? "");
        }

        #endregion

        #region NTAccount

        private T NT<T>(string dlgroupsguid, string ntaccountguid, Func<XdloNTAccount, T> get)
        {
            GetSession(dlgroupsguid);
            return XdloStore.Read(d => get(d.NTAccount(ntaccountguid)));
        }

        public string GetNTAccountGetName(string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid) { return NT(dlgroupsguid, ntaccountguid, a => a.Name); }
        public bool GetNTAccountGetIsNTGroup(string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid) { return NT(dlgroupsguid, ntaccountguid, a => a.IsNTGroup); }
        public string GetNTAccountGetParentNtGroup(string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid) { return NT(dlgroupsguid, ntaccountguid, a => a.ParentNtGroup); }
        public bool GetNTAccountIsGrantedToWrite(string user, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid) { return NT(dlgroupsguid, ntaccountguid, a => a.Write); }

        public void GetNTAccountPutName(string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, string name)
        {
            GetSession(dlgroupsguid);
            XdloStore.Write(d =>
            {
                XdloNTAccount a = d.NTAccount(ntaccountguid);
                XdloGroup g = d.Groups.First(x => x.NTAccounts.Contains(a));
                if (string.IsNullOrWhiteSpace(name) || g.NTAccounts.Any(x => x != a && Same(x.Name, name))) throw XdloStore.Error("NT account [" + name + "] already exists or is empty");
                a.Name = name;
            });
        }

        public void GetNTAccountChangeWriteAccess(string user, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, bool access)
        {
            GetSession(dlgroupsguid);
            XdloStore.Write(d => { d.NTAccount(ntaccountguid).Write = access; });
        }

        #endregion
    }
}

// Stand-in for the XDLO client coclasses (outside COM library remoteclient: CDComXDLO,
// CCSCache) and the objects they hand out (groups, links, database accounts). Each object reads
// and writes the data-link store of XDLOStore.cs; nothing is cached between calls, so a change
// made by one process is seen by the others.
using System;
using System.Linq;
using XDLO_COM_SERVER;
using Srv = XDLO_COM_SERVER;

namespace remoteclient
{
    public class CDComXDLO : IDComXDLO
    {
        public IXDLOCOM GetRemoteXDLO()
        {
            return new XdloSession(null);
        }

        /// <summary>Changes are written as they are made; this reads the store again.</summary>
        public void Update(IXDLOCOM pXDLO)
        {
            XdloStore.Reload();
        }
    }

    public class CDComXDLOClass : CDComXDLO
    {
    }

    public class CCSCache : ICSCache
    {
        public string GetEx(string bstrNTAccount, string bstrProduct, enRetValueType Type = enRetValueType.enGetODBCConnString)
        {
            XdloLog.Write("Connection string of [{0}] for product [{1}] ({2})", bstrNTAccount, bstrProduct, Type);
            return XdloStore.Read(d => XdloStore.GetEx(d, bstrNTAccount, bstrProduct, (Srv.enRetValueType)(int)Type));
        }

        // The cache reads the store on each call and holds nothing to release.
        public void Close()
        {
        }
    }

    public class CCSCacheClass : CCSCache
    {
    }

    internal class XdloSession : IXDLOCOM
    {
        private readonly string m_user;
        private bool m_closed;

        public XdloSession(string user)
        {
            m_user = user;
            XdloLog.Write("XDLO session opened for [{0}]", user ?? Environment.UserName);
        }

        private void Check()
        {
            if (m_closed) throw XdloStore.Error("The XDLO session is closed");
        }

        public IDataLinksGroups GetDLGroups()
        {
            Check();
            return new XdloGroups(m_user);
        }

        public IDataLinksGroups GetUserDLGroups(string bstrNTUser)
        {
            Check();
            return new XdloGroups(bstrNTUser ?? "");
        }

        public remoteclient.enNTAccountStatus ClientNTAccountStatus
        {
            get { Check(); return (remoteclient.enNTAccountStatus)(int)XdloStore.Read(d => XdloStore.Status(d, XdloStore.CurrentNTUser)); }
        }

        public void CloseSession()
        {
            m_closed = true;
        }

        public void Exit()
        {
            m_closed = true;
        }
    }

    /// <summary>The groups collection; for an NT user, only the group that user belongs to.</summary>
    internal class XdloGroups : IDataLinksGroups
    {
        private readonly string m_user;

        public XdloGroups(string user)
        {
            m_user = user;
        }

        private XdloGroup[] List(XdloData d)
        {
            if (m_user == null) return d.Groups.ToArray();
            XdloGroup g = XdloStore.GroupOfUser(d, m_user);
            return g == null ? new XdloGroup[0] : new[] { g };
        }

        public int Count
        {
            get { return XdloStore.Read(d => List(d).Length); }
        }

        /// <summary>Items are numbered from 1 to Count.</summary>
        public IDataLinksGroup this[int Index]
        {
            get
            {
                return XdloStore.Read(d =>
                {
                    XdloGroup[] list = List(d);
                    if (Index < 1 || Index > list.Length) throw new IndexOutOfRangeException("Data-link group index " + Index + " out of 1.." + list.Length);
                    return new XdloGroupItem(list[Index - 1].Guid);
                });
            }
        }

        public XDLGroup Find(string bstrName)
        {
            return XdloStore.Read(d =>
            {
                XdloGroup g = List(d).FirstOrDefault(x => string.Equals(x.Name, bstrName, StringComparison.OrdinalIgnoreCase));
                return g == null ? null : new XdloGroupItem(g.Guid);
            });
        }

        public IDataLinksGroup AddNew(string bstrName)
        {
            return XdloStore.Write(d =>
            {
                if (string.IsNullOrWhiteSpace(bstrName)) throw XdloStore.Error("A data-link group needs a name");
                if (d.GroupByName(bstrName) != null) throw XdloStore.Error("Data-link group [" + bstrName + "] already exists");
                XdloGroup g = new XdloGroup { Name = bstrName };
                d.Groups.Add(g);
                return new XdloGroupItem(g.Guid);
            });
        }

        public void Remove(string bstrName)
        {
            XdloStore.Write(d =>
            {
                XdloGroup g = d.GroupByName(bstrName) ?? throw XdloStore.Error("Unknown data-link group [" + bstrName + "]");
                d.Groups.Remove(g);
            });
        }

        public IDataLinksGroup GetByLoggedNTUser(string bstrNTUser)
        {
            return XdloStore.Read(d =>
            {
                XdloGroup g = XdloStore.GroupOfUser(d, bstrNTUser) ?? throw XdloStore.Error("NT account [" + bstrNTUser + "] is not granted to any data-link group");
                return new XdloGroupItem(g.Guid);
            });
        }

        public void MoveNTAccount(string bstrNTUser, string bstrGroupName)
        {
            XdloStore.Write(d => XdloServerOps.MoveNTAccount(d, bstrNTUser, bstrGroupName));
        }

        public int IsNTUserGrantedToWrite(string bstrNTUser)
        {
            return XdloStore.Read(d => XdloStore.IsGrantedToWrite(d, bstrNTUser) ? 1 : 0);
        }
    }

    internal class XdloGroupItem : XDLGroup
    {
        private readonly string m_guid;

        public XdloGroupItem(string guid)
        {
            m_guid = guid;
        }

        public string Name
        {
            get { return XdloStore.Read(d => d.Group(m_guid).Name); }
            set { XdloStore.Write(d => XdloServerOps.RenameGroup(d, d.Group(m_guid), value)); }
        }

        public IDataLinks GetDataLinks()
        {
            return new XdloLinks(m_guid);
        }

        /// <summary>The connection string of the group's link for the product, for the logged NT user.</summary>
        public string GetConnString(string Prod)
        {
            return XdloStore.Read(d =>
            {
                XdloLink link = d.Group(m_guid).Links.FirstOrDefault(l => string.Equals(l.Name, Prod, StringComparison.OrdinalIgnoreCase))
                    ?? throw XdloStore.Error("Data-link group [" + d.Group(m_guid).Name + "] has no data link [" + Prod + "]");
                return XdloStore.ConnString(link, XdloStore.AccountOfUser(d, link, XdloStore.CurrentNTUser));
            });
        }
    }

    internal class XdloLinks : IDataLinks
    {
        private readonly string m_group;

        public XdloLinks(string group)
        {
            m_group = group;
        }

        public int Count
        {
            get { return XdloStore.Read(d => d.Group(m_group).Links.Count); }
        }

        public IDataLink this[int Index]
        {
            get
            {
                return XdloStore.Read(d =>
                {
                    var links = d.Group(m_group).Links;
                    if (Index < 1 || Index > links.Count) throw new IndexOutOfRangeException("Data link index " + Index + " out of 1.." + links.Count);
                    return new XdloLinkItem(links[Index - 1].Guid);
                });
            }
        }

        /// <summary>Null when the group has no link of that name.</summary>
        public IDataLink Find(string bstrName)
        {
            return XdloStore.Read(d =>
            {
                XdloLink l = d.Group(m_group).Links.FirstOrDefault(x => string.Equals(x.Name, bstrName, StringComparison.OrdinalIgnoreCase));
                return l == null ? null : new XdloLinkItem(l.Guid);
            });
        }

        public IDataLink AddNew(string bstrName, string bstrProvider, string bstrDataSource, string bstrInitCatalog)
        {
            return XdloStore.Write(d => new XdloLinkItem(XdloServerOps.AddLink(d.Group(m_group), bstrName, bstrProvider, bstrDataSource, bstrInitCatalog, "").Guid));
        }

        public void Remove(string bstrName)
        {
            XdloStore.Write(d => XdloServerOps.RemoveLink(d.Group(m_group), bstrName));
        }
    }

    internal class XdloLinkItem : IDataLink
    {
        private readonly string m_guid;

        public XdloLinkItem(string guid)
        {
            m_guid = guid;
        }

        private T Get<T>(Func<XdloLink, T> get)
        {
            return XdloStore.Read(d => get(d.Link(m_guid)));
        }

        private void Set(Action<XdloLink> set)
        {
            XdloStore.Write(d => set(d.Link(m_guid)));
        }

        public string GetConnStr(string ntName = "users")
        {
            return XdloStore.Read(d => { XdloLink l = d.Link(m_guid); return XdloStore.ConnString(l, XdloStore.AccountOfUser(d, l, ntName)); });
        }

        public string GetConnStrDBA()
        {
            return Get(l => XdloStore.ConnString(l, XdloStore.NamedAccount(l, "dba")));
        }

        public string GetConnStrDBO()
        {
            return Get(l => XdloStore.ConnString(l, XdloStore.NamedAccount(l, "dbo")));
        }

        public string GetDSNCS(string ntName)
        {
            return XdloStore.Read(d => { XdloLink l = d.Link(m_guid); return XdloStore.DSNConnString(l, XdloStore.AccountOfUser(d, l, ntName)); });
        }

        public string Guid
        {
            get { return m_guid; }
            set { throw XdloStore.Error("The guid of a data link cannot be changed"); }
        }

        public string Name
        {
            get { return Get(l => l.Name); }
            set { XdloStore.Write(d => XdloServerOps.RenameLink(d, d.Link(m_guid), value)); }
        }

        public IDBAccounts GetDBAccounts()
        {
            return new XdloDBAccounts(m_guid);
        }

        public string Provider { get { return Get(l => l.Provider); } set { Set(l => l.Provider = value); } }
        public string DataSource { get { return Get(l => l.DataSource); } set { Set(l => l.DataSource = value); } }
        public string InitCatalog { get { return Get(l => l.InitCatalog); } set { Set(l => l.InitCatalog = value); } }
        public string DSN { get { return Get(l => l.DSN); } set { Set(l => l.DSN = value); } }
        public string ServerVersion { get { return Get(l => l.ServerVersion); } set { Set(l => l.ServerVersion = value); } }
        public string ODBCDriver { get { return Get(l => l.ODBCDriver); } set { Set(l => l.ODBCDriver = value); } }
        public bool IsODBC { get { return Get(l => l.IsODBC); } set { Set(l => l.IsODBC = value); } }
        public bool IsAvailabilityGroup { get { return Get(l => l.IsAvailabilityGroup); } set { Set(l => l.IsAvailabilityGroup = value); } }
        public string ExtraParameters { get { return Get(l => l.ExtraParameters); } set { Set(l => l.ExtraParameters = value); } }

        /// <summary>Whether the logged NT user works through the dbo account.</summary>
        public bool IsClientDBO
        {
            get { return XdloStore.Read(d => XdloServerOps.IsClientDBO(d, d.Link(m_guid), XdloStore.CurrentNTUser)); }
        }
    }

    internal class XdloDBAccounts : IDBAccounts
    {
        private readonly string m_link;

        public XdloDBAccounts(string link)
        {
            m_link = link;
        }

        public int Count
        {
            get { return XdloStore.Read(d => d.Link(m_link).DBAccounts.Count); }
        }

        public IDBAccount this[int Index]
        {
            get
            {
                return XdloStore.Read(d =>
                {
                    var list = d.Link(m_link).DBAccounts;
                    if (Index < 1 || Index > list.Count) throw new IndexOutOfRangeException("Database account index " + Index + " out of 1.." + list.Count);
                    return new XdloDBAccountItem(list[Index - 1].Guid);
                });
            }
        }

        public IDBAccount AddNew(string bstrName, string bstrUser, string bstrPassword, remoteclient.enAuthorizationType Type)
        {
            return XdloStore.Write(d => new XdloDBAccountItem(XdloServerOps.AddDBAccount(d.Link(m_link), bstrName, bstrUser, bstrPassword, (Srv.enAuthorizationType)(int)Type).Guid));
        }
    }

    internal class XdloDBAccountItem : IDBAccount
    {
        private readonly string m_guid;

        public XdloDBAccountItem(string guid)
        {
            m_guid = guid;
        }

        public string Name
        {
            get { return XdloStore.Read(d => d.DBAccount(m_guid).Name); }
            set { XdloStore.Write(d => { d.DBAccount(m_guid).Name = value; }); }
        }

        public string User
        {
            get { return XdloStore.Read(d => d.DBAccount(m_guid).User); }
            set { XdloStore.Write(d => { d.DBAccount(m_guid).User = value; }); }
        }

        public string Password
        {
            get { return XdloStore.Read(d => d.DBAccount(m_guid).Password); }
            set { XdloStore.Write(d => { d.DBAccount(m_guid).Password = value; }); }
        }

        public remoteclient.enAuthorizationType AuthorizationType
        {
            get { return (remoteclient.enAuthorizationType)(int)XdloStore.Read(d => d.DBAccount(m_guid).AuthorizationType); }
            set { XdloStore.Write(d => { d.DBAccount(m_guid).AuthorizationType = (Srv.enAuthorizationType)(int)value; }); }
        }

        /// <summary>Whether the account references an NT account of that name (or one standing for it).</summary>
        public bool IsRefPresent(string _nta)
        {
            return XdloStore.Read(d =>
            {
                XdloDBAccount a = d.DBAccount(m_guid);
                return a.References.Any(r => XdloStore.Matches(d.NTAccount(r), _nta));
            });
        }
    }
}

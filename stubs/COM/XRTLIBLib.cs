// Stand-in for the system library XRTLIBLib (COM XlDomains, XlUserAccounts): lists the Windows
// domains and their user accounts. Here there is no domain: the list holds the local computer,
// and only its accounts (the local user database, /etc/passwd on Unix) can be enumerated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace XRTLIBLib
{
    public class XlDomain
    {
        public string Name { get; internal set; }
        /// <summary>Non-zero for the local computer.</summary>
        public int IsLocalComputer { get; internal set; }
    }

    public class XlDomains : IEnumerable
    {
        private readonly List<XlDomain> m_list = new List<XlDomain>();

        public XlDomains()
        {
            m_list.Add(new XlDomain { Name = Environment.MachineName, IsLocalComputer = 1 });
            if (!string.Equals(Environment.UserDomainName, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                m_list.Add(new XlDomain { Name = Environment.UserDomainName, IsLocalComputer = 0 });
        }

        public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
    }

    public class XlUserAccount
    {
        public string Name { get; internal set; }
    }

    public class XlUserAccounts : IEnumerable
    {
        private readonly List<XlUserAccount> m_list = new List<XlUserAccount>();

        /// <summary>Regular expression the account names must match.</summary>
        public string Filter { get; set; } = ".*";

        /// <summary>Fills the list with the accounts of the domain; only the local computer can be read here.</summary>
        public void EnumUsersAccount(string domain)
        {
            m_list.Clear();
            if (!string.IsNullOrEmpty(domain) && !string.Equals(domain, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                throw new COMException("Domain [" + domain + "] cannot be reached from this machine", unchecked((int)0x8007054B));
            Regex filter = new Regex(Filter ?? ".*", RegexOptions.IgnoreCase);
            List<string> names = new List<string>();
            if (File.Exists("/etc/passwd"))
            {
                foreach (string line in File.ReadAllLines("/etc/passwd"))
                {
                    string[] f = line.Split(':');
                    int uid;
                    if (f.Length > 2 && int.TryParse(f[2], out uid) && (uid == 0 || (uid >= 1000 && uid < 65534)))
                        names.Add(f[0]);
                }
            }
            else
                names.Add(Environment.UserName);
            foreach (string name in names)
                if (filter.IsMatch(name)) m_list.Add(new XlUserAccount { Name = name });
        }

        public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
    }
}

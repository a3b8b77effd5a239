// Stand-in for the collections of the UMAPILib COM library (UMAPIUsers here): the users of a
// workgroup, or the members of a profile or site; adding or removing writes UM_USERS or the
// membership table at once.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UMAPILib
{
    /// <summary>Items of a UMAPI collection, reached by position or by code.</summary>
    public abstract class UMAPICollection<T> : BaseObject, IEnumerable where T : BaseObject
    {
        internal readonly List<T> m_lstItems = new List<T>();

        public int Count
        {
            get { return m_lstItems.Count; }
        }

        /// <summary>Item by position (0-based) or by code.</summary>
        public T this[object p_oKey]
        {
            get { return m_lstItems[IndexOf(p_oKey)]; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_lstItems.GetEnumerator();
        }

        internal abstract string CodeOf(T p_oItem);

        internal int IndexOf(object p_oKey)
        {
            string l_strCode = p_oKey as string;
            if (l_strCode == null)
            {
                int l_iIndex = Convert.ToInt32(p_oKey);
                if (l_iIndex < 0 || l_iIndex >= m_lstItems.Count)
                    throw new UMAPIException(string.Format("No item at position {0}.", l_iIndex));
                return l_iIndex;
            }
            int l_iFound = m_lstItems.FindIndex(i => string.Equals(CodeOf(i), l_strCode, StringComparison.OrdinalIgnoreCase));
            if (l_iFound < 0)
                throw new UMAPIException(string.Format("'{0}' is not in the list.", l_strCode));
            return l_iFound;
        }

        internal T Adopt(T p_oItem)
        {
            p_oItem.CopyWorkgroupInfos(this);
            m_lstItems.Add(p_oItem);
            return p_oItem;
        }
    }

    public class UMAPIUsers : UMAPICollection<UMAPIUser>
    {
        /// <summary>Membership table and column when the list is the members of a profile or site.</summary>
        private string m_strLinkTable;
        private string m_strLinkColumn;
        private string m_strLinkCode;

        internal override string CodeOf(UMAPIUser p_oItem)
        {
            return p_oItem.Code;
        }

        /// <summary>Reads the users of the workgroup whose code matches the filter (null or empty: all).</summary>
        public void Open(UMAPIDatabase p_oDatabase, UMAPIUser p_oUser, string p_strFilter)
        {
            CopyWorkgroupInfos(p_oUser);
            m_lstItems.Clear();
            string l_strSql = "SELECT * FROM UM_USERS";
            List<Dictionary<string, object>> l_lst = string.IsNullOrEmpty(p_strFilter)
                ? UmDb.Query(ActiveConnection, l_strSql + " ORDER BY USER_CODE")
                : UmDb.Query(ActiveConnection, l_strSql + " WHERE USER_CODE LIKE ? ORDER BY USER_CODE", p_strFilter.Replace('*', '%'));
            Fill(l_lst);
        }

        /// <summary>Reads the one user of the workgroup with the code; the list stays empty when there is none.</summary>
        public void OpenSingleUser(UMAPIDatabase p_oDatabase, UMAPIUser p_oUser, string p_strCode)
        {
            CopyWorkgroupInfos(p_oUser);
            m_lstItems.Clear();
            Fill(UmDb.Query(ActiveConnection, "SELECT * FROM UM_USERS WHERE USER_CODE = ?", p_strCode ?? ""));
        }

        internal void OpenMembers(string p_strTable, string p_strColumn, string p_strCode)
        {
            m_strLinkTable = p_strTable;
            m_strLinkColumn = p_strColumn;
            m_strLinkCode = p_strCode;
            m_lstItems.Clear();
            Fill(UmDb.Query(ActiveConnection, "SELECT U.* FROM UM_USERS U, " + p_strTable + " L WHERE U.USER_CODE = L.USER_CODE AND L." + p_strColumn + " = ? ORDER BY U.USER_CODE", p_strCode));
        }

        private void Fill(List<Dictionary<string, object>> p_lst)
        {
            foreach (Dictionary<string, object> l_oRow in p_lst)
            {
                UMAPIUser l_oUser = new UMAPIUser();
                l_oUser.Load(l_oRow);
                Adopt(l_oUser);
            }
        }

        /// <summary>
        /// Creates the user in the workgroup, or makes it a member of the profile or site of this list
        /// (a virtual user, a member of an NT or LDAP group, is created with its first membership).
        /// </summary>
        public void Add(UMAPIUser p_oUser)
        {
            if (m_strLinkTable == null)
            {
                if (string.IsNullOrEmpty(p_oUser.Workgroup)) p_oUser.CopyWorkgroupInfos(this);
                p_oUser.Insert();
            }
            else
            {
                if (Convert.ToInt32(UmDb.Scalar(ActiveConnection, "SELECT COUNT(*) FROM UM_USERS WHERE USER_CODE = ?", p_oUser.Code)) == 0)
                {
                    if (!p_oUser.Virtual)
                        throw new UMAPIException(string.Format("The user '{0}' does not exist.", p_oUser.Code));
                    p_oUser.Insert();
                }
                if (Convert.ToInt32(UmDb.Scalar(ActiveConnection, "SELECT COUNT(*) FROM " + m_strLinkTable + " WHERE USER_CODE = ? AND " + m_strLinkColumn + " = ?", p_oUser.Code, m_strLinkCode)) == 0)
                    UmDb.Exec(ActiveConnection, "INSERT INTO " + m_strLinkTable + " (USER_CODE, " + m_strLinkColumn + ") VALUES (?, ?)", p_oUser.Code, m_strLinkCode);
                UmDb.BumpDataVersion(ActiveConnection);
            }
            m_lstItems.Add(p_oUser);
        }

        /// <summary>Deletes the user (by position or code) from the workgroup, or from the profile or site of this list.</summary>
        public void Remove(object p_oKey)
        {
            int l_iIndex = IndexOf(p_oKey);
            string l_strCode = m_lstItems[l_iIndex].Code;
            if (m_strLinkTable == null)
            {
                UmDb.Exec(ActiveConnection, "DELETE FROM UM_USER_PROFILES WHERE USER_CODE = ?", l_strCode);
                UmDb.Exec(ActiveConnection, "DELETE FROM UM_USER_SITES WHERE USER_CODE = ?", l_strCode);
                UmDb.Exec(ActiveConnection, "DELETE FROM UM_SESSIONS WHERE USER_CODE = ?", l_strCode);
                UmDb.Exec(ActiveConnection, "DELETE FROM UM_PASSWORD_HISTORY WHERE USER_CODE = ?", l_strCode);
                UmDb.Exec(ActiveConnection, "DELETE FROM UM_USERS WHERE USER_CODE = ?", l_strCode);
            }
            else
            {
                UmDb.Exec(ActiveConnection, "DELETE FROM " + m_strLinkTable + " WHERE USER_CODE = ? AND " + m_strLinkColumn + " = ?", l_strCode, m_strLinkCode);
            }
            m_lstItems.RemoveAt(l_iIndex);
            UmDb.BumpDataVersion(ActiveConnection);
        }

        /// <summary>Number of inactive users of the workgroup.</summary>
        public int CountInactive(UMAPIUser p_oUser)
        {
            CopyWorkgroupInfos(p_oUser);
            return Convert.ToInt32(UmDb.Scalar(ActiveConnection, "SELECT COUNT(*) FROM UM_USERS WHERE ACTIVE <> '1'"));
        }

        /// <summary>Drops the user's two-factor secret: the next sign-in enrols again.</summary>
        public void ReinitTwofactorauth(string p_strCode)
        {
            UmDb.Exec(ActiveConnection, "UPDATE UM_USERS SET TFA_SECRET = '', TFA_SECRET_CODE_VALID = '0' WHERE USER_CODE = ?", p_strCode);
        }
    }
}

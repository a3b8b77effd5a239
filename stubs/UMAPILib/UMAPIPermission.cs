// Stand-in for UMAPIFunction(s) and UMAPIPermission(s) of the UMAPILib COM library: the functions
// (rights) of a workgroup are the rows of UM_FUNCTIONS, a tree through PARENT_CODE; a permission is a
// function with one profile's status.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace UMAPILib
{
    public class UMAPIFunction : BaseObject
    {
        public int Code { get; set; }
    }

    public class UMAPIFunctions : BaseObject
    {
        /// <summary>
        /// Loads function definitions from an XML file into UM_FUNCTIONS of the workgroup's database:
        /// every element with a "code" attribute is a function ("description" or "name", "order"),
        /// nested in its parent function; a function already there is rewritten.
        /// </summary>
        public void Import(string p_strFile)
        {
            XDocument l_oDoc = XDocument.Load(p_strFile);
            int l_iOrder = 0;
            foreach (XElement l_oElement in l_oDoc.Descendants().Where(e => Attr(e, "code") != null))
            {
                int l_iCode = int.Parse(Attr(l_oElement, "code"));
                XElement l_oParent = l_oElement.Ancestors().FirstOrDefault(e => Attr(e, "code") != null);
                int l_iDisplay;
                if (!int.TryParse(Attr(l_oElement, "order"), out l_iDisplay)) l_iDisplay = ++l_iOrder;
                UmDb.Exec(ActiveConnection, "DELETE FROM UM_FUNCTIONS WHERE FUNCTION_CODE = ?", l_iCode);
                UmDb.Exec(ActiveConnection, "INSERT INTO UM_FUNCTIONS (FUNCTION_CODE, PARENT_CODE, DESCRIPTION, DISPLAY_ORDER) VALUES (?, ?, ?, ?)",
                    l_iCode, l_oParent == null ? null : (object)int.Parse(Attr(l_oParent, "code")), Attr(l_oElement, "description") ?? Attr(l_oElement, "name") ?? "",
                    l_iDisplay);
            }
            UmDb.BumpDataVersion(ActiveConnection);
        }

        private static string Attr(XElement p_oElement, string p_strName)
        {
            XAttribute l_oAttr = p_oElement.Attributes().FirstOrDefault(a => string.Equals(a.Name.LocalName, p_strName, StringComparison.OrdinalIgnoreCase));
            return l_oAttr == null ? null : l_oAttr.Value;
        }
    }

    public class UMAPIPermissionDesc : BaseObject
    {
        public int m_FunctionCode;
        public string m_Description = "";
        public int m_DisplayOrder;
    }

    public class UMAPIPermission : UMAPIPermissionDesc
    {
        public UmapiEnums.UmapiPermissionStatusEnum Status { get; set; }
        internal UMAPIPermissions m_oChildren = new UMAPIPermissions();

        public int FunctionCode
        {
            get { return m_FunctionCode; }
        }

        public bool IsNode
        {
            get { return m_oChildren.Count > 0; }
        }

        /// <summary>The functions under this one.</summary>
        public UMAPIPermissions Permissions
        {
            get { return m_oChildren; }
        }
    }

    public class UMAPIPermissions : BaseObject
    {
        private readonly List<UMAPIPermission> m_lstItems = new List<UMAPIPermission>();

        public int Count
        {
            get { return m_lstItems.Count; }
        }

        public UMAPIPermission this[int p_iIndex]
        {
            get { return m_lstItems[p_iIndex]; }
        }

        /// <summary>The function tree of the profile's workgroup with the profile's statuses.</summary>
        internal static UMAPIPermissions Tree(UMAPIProfile p_oProfile, Dictionary<int, UmapiEnums.UmapiPermissionStatusEnum> p_dicRights)
        {
            List<Dictionary<string, object>> l_lstRows = UmDb.Query(p_oProfile.ActiveConnection, "SELECT * FROM UM_FUNCTIONS ORDER BY DISPLAY_ORDER, FUNCTION_CODE");
            Dictionary<int, UMAPIPermission> l_dicAll = new Dictionary<int, UMAPIPermission>();
            foreach (Dictionary<string, object> l_oRow in l_lstRows)
            {
                UMAPIPermission l_oPermission = new UMAPIPermission();
                l_oPermission.CopyWorkgroupInfos(p_oProfile);
                l_oPermission.m_FunctionCode = UmDb.Int(l_oRow, "FUNCTION_CODE");
                l_oPermission.m_Description = UmDb.Str(l_oRow, "DESCRIPTION");
                l_oPermission.m_DisplayOrder = UmDb.Int(l_oRow, "DISPLAY_ORDER");
                UmapiEnums.UmapiPermissionStatusEnum l_eStatus;
                l_oPermission.Status = p_dicRights.TryGetValue(l_oPermission.m_FunctionCode, out l_eStatus) ? l_eStatus : UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionDenied;
                l_dicAll[l_oPermission.m_FunctionCode] = l_oPermission;
            }
            UMAPIPermissions l_oRoot = new UMAPIPermissions();
            l_oRoot.CopyWorkgroupInfos(p_oProfile);
            foreach (Dictionary<string, object> l_oRow in l_lstRows)
            {
                UMAPIPermission l_oPermission = l_dicAll[UmDb.Int(l_oRow, "FUNCTION_CODE")];
                UMAPIPermission l_oParent;
                object l_oParentCode = l_oRow["PARENT_CODE"];
                if (l_oParentCode != null && l_dicAll.TryGetValue(Convert.ToInt32(l_oParentCode), out l_oParent))
                    l_oParent.m_oChildren.m_lstItems.Add(l_oPermission);
                else
                    l_oRoot.m_lstItems.Add(l_oPermission);
            }
            return l_oRoot;
        }
    }
}

// Stand-in for ADODB.Property and ADODB.Properties (ADO 2.x): the provider properties of a Connection.
using System;
using System.Collections.Generic;

namespace ADODB
{
    public class Property
    {
        public string Name { get; internal set; }
        public dynamic Value { get; set; }
    }

    public class Properties
    {
        private readonly List<Property> m_lstProps = new List<Property>();

        internal void Add(string p_strName, object p_oValue)
        {
            m_lstProps.Add(new Property { Name = p_strName, Value = p_oValue });
        }

        public int Count { get { return m_lstProps.Count; } }

        public Property this[object Index]
        {
            get
            {
                string l_strName = Index as string;
                Property l_oProp = l_strName == null ? m_lstProps[Convert.ToInt32(Index)] : m_lstProps.Find(p => string.Equals(p.Name, l_strName, StringComparison.OrdinalIgnoreCase));
                if (l_oProp == null)
                    throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
                return l_oProp;
            }
        }
    }
}

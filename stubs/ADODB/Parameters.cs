// Stand-in for ADODB.Parameter and ADODB.Parameters (ADO 2.x): the values a Command binds, in the
// order they were appended.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ADODB
{
    public class Parameter
    {
        public string Name { get; set; } = "";
        public DataTypeEnum Type { get; set; }
        public ParameterDirectionEnum Direction { get; set; } = ParameterDirectionEnum.adParamInput;
        public int Size { get; set; }
        public byte Precision { get; set; }
        public byte NumericScale { get; set; }
        public int Attributes { get; set; }
        public dynamic Value { get; set; }

        internal static object ToDb(object p_oValue)
        {
            if (p_oValue == null || p_oValue == System.Type.Missing) return DBNull.Value;
            return p_oValue;
        }
    }

    public class Parameters : IEnumerable
    {
        private readonly List<Parameter> m_lstParams = new List<Parameter>();

        public int Count { get { return m_lstParams.Count; } }

        public Parameter this[object Index]
        {
            get { return m_lstParams[IndexOf(Index)]; }
        }

        public void Append(object Object)
        {
            m_lstParams.Add((Parameter)Object);
        }

        public void Delete(object Index)
        {
            m_lstParams.RemoveAt(IndexOf(Index));
        }

        public void Refresh()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return m_lstParams.GetEnumerator();
        }

        private int IndexOf(object p_oIndex)
        {
            string l_strName = p_oIndex as string;
            if (l_strName == null)
            {
                int l_iIndex = Convert.ToInt32(p_oIndex);
                if (l_iIndex < 0 || l_iIndex >= m_lstParams.Count)
                    throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
                return l_iIndex;
            }
            int l_iFound = m_lstParams.FindIndex(p => string.Equals(p.Name, l_strName, StringComparison.OrdinalIgnoreCase));
            if (l_iFound < 0)
                throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
            return l_iFound;
        }
    }
}

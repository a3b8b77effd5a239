// Stand-in for ADODB.Field and ADODB.Fields (ADO 2.x): the columns of a Recordset; Value reads the
// current row.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ADODB
{
    public class Field : Field20
    {
        private readonly Recordset m_oRs;
        private readonly int m_iIndex;

        internal Field(Recordset p_oRs, int p_iIndex, string p_strName, DataTypeEnum p_eType)
        {
            m_oRs = p_oRs;
            m_iIndex = p_iIndex;
            Name = p_strName;
            Type = p_eType;
        }

        public string Name { get; private set; }
        public DataTypeEnum Type { get; set; }

        public dynamic Value
        {
            get { return m_oRs.CurrentRow[m_iIndex]; }
            set { m_oRs.CurrentRow[m_iIndex] = value ?? DBNull.Value; }
        }

        public int ActualSize
        {
            get
            {
                object l_oValue = m_oRs.CurrentRow[m_iIndex];
                if (l_oValue is DBNull) return 0;
                if (l_oValue is string) return ((string)l_oValue).Length;
                if (l_oValue is byte[]) return ((byte[])l_oValue).Length;
                return System.Runtime.InteropServices.Marshal.SizeOf(l_oValue);
            }
        }
    }

    public class Fields : Fields20, IEnumerable
    {
        internal readonly List<Field> Columns = new List<Field>();

        internal Fields(Recordset p_oRs)
        {
        }

        public int Count { get { return Columns.Count; } }

        public Field this[object Index]
        {
            get
            {
                string l_strName = Index as string;
                if (l_strName == null)
                {
                    int l_iIndex = Convert.ToInt32(Index);
                    if (l_iIndex >= 0 && l_iIndex < Columns.Count) return Columns[l_iIndex];
                }
                else
                {
                    Field l_oField = Columns.Find(f => string.Equals(f.Name, l_strName, StringComparison.OrdinalIgnoreCase));
                    if (l_oField != null) return l_oField;
                }
                throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
            }
        }

        public IEnumerator GetEnumerator()
        {
            return Columns.GetEnumerator();
        }
    }
}

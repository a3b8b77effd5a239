// Stand-in for ADODB.Recordset (ADO 2.x, client-side static cursor): every row of the result is read
// when the command runs, so RecordCount, MoveFirst and MoveLast work; NULL comes back as DBNull.Value.
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace ADODB
{
    public class Recordset : _Recordset
    {
        internal readonly List<object[]> Rows = new List<object[]>();
        internal int Position;
        private bool m_bOpen;

        public Recordset()
        {
            Fields = new Fields(this);
        }

        public Fields Fields { get; private set; }

        public int State
        {
            get { return m_bOpen ? (int)ObjectStateEnum.adStateOpen : (int)ObjectStateEnum.adStateClosed; }
        }

        public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseClient;

        internal static Recordset Read(DbDataReader p_oReader)
        {
            Recordset l_oRs = new Recordset();
            // The first result that has columns is the recordset, as ADO gives it.
            while (p_oReader.FieldCount == 0 && p_oReader.NextResult()) { }
            if (p_oReader.FieldCount == 0)
                return l_oRs;
            // A computed BIGINT column (COUNT, integer arithmetic) is an int on SQL Server: it comes back as
            // adInteger, as SQLOLEDB gives it, wherever its value fits.
            System.Data.DataTable l_oSchema = p_oReader.GetSchemaTable();
            for (int l_i = 0; l_i < p_oReader.FieldCount; l_i++)
            {
                bool l_bComputed = p_oReader.GetFieldType(l_i) == typeof(long) && string.IsNullOrEmpty(l_oSchema.Rows[l_i]["BaseTableName"] as string);
                l_oRs.Fields.Columns.Add(new Field(l_oRs, l_i, p_oReader.GetName(l_i), l_bComputed ? DataTypeEnum.adInteger : TypeOf(p_oReader.GetFieldType(l_i), p_oReader.GetDataTypeName(l_i))));
            }
            while (p_oReader.Read())
            {
                object[] l_arrRow = new object[p_oReader.FieldCount];
                p_oReader.GetValues(l_arrRow);
                for (int l_i = 0; l_i < l_arrRow.Length; l_i++)
                {
                    if (l_arrRow[l_i] is ulong && l_oRs.Fields.Columns[l_i].Type == DataTypeEnum.adBoolean)
                        l_arrRow[l_i] = (ulong)l_arrRow[l_i] != 0;
                    else if (l_arrRow[l_i] is long && l_oRs.Fields.Columns[l_i].Type == DataTypeEnum.adInteger && (long)l_arrRow[l_i] >= int.MinValue && (long)l_arrRow[l_i] <= int.MaxValue)
                        l_arrRow[l_i] = (int)(long)l_arrRow[l_i];
                }
                l_oRs.Rows.Add(l_arrRow);
            }
            // Remaining results are consumed so RecordsAffected covers the whole batch.
            while (p_oReader.NextResult()) { }
            l_oRs.m_bOpen = true;
            return l_oRs;
        }

        private static DataTypeEnum TypeOf(Type p_oType, string p_strDbType)
        {
            string l_strDb = (p_strDbType ?? "").ToUpperInvariant();
            if (l_strDb == "BIT") return DataTypeEnum.adBoolean;
            if (p_oType == typeof(string))
            {
                if (l_strDb.EndsWith("TEXT")) return DataTypeEnum.adLongVarWChar;
                if (l_strDb.StartsWith("CHAR")) return DataTypeEnum.adWChar;
                return DataTypeEnum.adVarWChar;
            }
            if (p_oType == typeof(DateTime)) return l_strDb == "DATE" ? DataTypeEnum.adDBDate : DataTypeEnum.adDBTimeStamp;
            if (p_oType == typeof(TimeSpan)) return DataTypeEnum.adDBTime;
            if (p_oType == typeof(decimal)) return DataTypeEnum.adNumeric;
            if (p_oType == typeof(double)) return DataTypeEnum.adDouble;
            if (p_oType == typeof(float)) return DataTypeEnum.adSingle;
            if (p_oType == typeof(bool)) return DataTypeEnum.adBoolean;
            if (p_oType == typeof(int)) return DataTypeEnum.adInteger;
            if (p_oType == typeof(uint)) return DataTypeEnum.adUnsignedInt;
            if (p_oType == typeof(long)) return DataTypeEnum.adBigInt;
            if (p_oType == typeof(ulong)) return DataTypeEnum.adUnsignedBigInt;
            if (p_oType == typeof(short)) return DataTypeEnum.adSmallInt;
            if (p_oType == typeof(ushort)) return DataTypeEnum.adUnsignedSmallInt;
            if (p_oType == typeof(byte)) return DataTypeEnum.adUnsignedTinyInt;
            if (p_oType == typeof(sbyte)) return DataTypeEnum.adTinyInt;
            if (p_oType == typeof(Guid)) return DataTypeEnum.adGUID;
            if (p_oType == typeof(byte[]))
            {
                if (l_strDb.EndsWith("BLOB")) return DataTypeEnum.adLongVarBinary;
                return l_strDb == "BINARY" ? DataTypeEnum.adBinary : DataTypeEnum.adVarBinary;
            }
            return DataTypeEnum.adVariant;
        }

        public bool EOF
        {
            get { CheckOpen(); return Position >= Rows.Count; }
        }

        public bool BOF
        {
            get { CheckOpen(); return Rows.Count == 0 || Position < 0; }
        }

        public int RecordCount
        {
            get { CheckOpen(); return Rows.Count; }
        }

        /// <summary>Default member: Fields[Index].Value of the current row.</summary>
        public dynamic this[object Index]
        {
            get { return Fields[Index].Value; }
            set { Fields[Index].Value = value; }
        }

        public void MoveNext()
        {
            if (EOF) throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted. Requested operation requires a current record.");
            Position++;
        }

        public void MovePrevious()
        {
            if (BOF) throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted. Requested operation requires a current record.");
            Position--;
        }

        public void MoveFirst()
        {
            CheckOpen();
            Position = 0;
        }

        public void MoveLast()
        {
            CheckOpen();
            Position = Rows.Count - 1;
        }

        /// <summary>Rows from the current one on, as [field, row]; the cursor ends at EOF.</summary>
        public object[,] GetRows(int Rows = -1, object Start = null, object Fields = null)
        {
            CheckOpen();
            int l_iCount = this.Rows.Count - Math.Max(Position, 0);
            if (Rows >= 0 && Rows < l_iCount) l_iCount = Rows;
            object[,] l_arrResult = new object[this.Fields.Count, l_iCount];
            for (int l_iRow = 0; l_iRow < l_iCount; l_iRow++)
            {
                for (int l_iCol = 0; l_iCol < this.Fields.Count; l_iCol++)
                    l_arrResult[l_iCol, l_iRow] = this.Rows[Position + l_iRow][l_iCol];
            }
            Position += l_iCount;
            return l_arrResult;
        }

        public void Close()
        {
            m_bOpen = false;
        }

        internal object[] CurrentRow
        {
            get
            {
                if (EOF || BOF)
                    throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted. Requested operation requires a current record.");
                return Rows[Position];
            }
        }

        private void CheckOpen()
        {
            if (!m_bOpen)
                throw new InvalidOperationException("Operation is not allowed when the object is closed.");
        }
    }
}

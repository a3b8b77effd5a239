// Stand-in for ADODB.Command (ADO 2.x over an OLE DB provider): runs CommandText on the command's
// connection; `?` markers take the input parameters in the order they were appended (ADO binds by
// position, names are not used); without adExecuteNoRecords the rows are read into a client-side
// Recordset. Commands of several threads on one connection run one after the other.
using System;
using MySqlConnector;

namespace ADODB
{
    public class Command : _Command
    {
        private Connection m_oConnection;

        /// <summary>The connection the command runs on; callers of the interop may hand it as object.</summary>
        public dynamic ActiveConnection
        {
            get { return m_oConnection; }
            set { m_oConnection = (Connection)value; }
        }
        public string CommandText { get; set; } = "";
        public int CommandTimeout { get; set; } = 30;
        public Parameters Parameters { get; } = new Parameters();

        public Parameter CreateParameter(string Name = "", DataTypeEnum Type = DataTypeEnum.adEmpty, ParameterDirectionEnum Direction = ParameterDirectionEnum.adParamInput, int Size = 0, object Value = null)
        {
            Parameter l_oParam = new Parameter();
            l_oParam.Name = Name;
            l_oParam.Type = Type;
            l_oParam.Direction = Direction;
            l_oParam.Size = Size;
            l_oParam.Value = Value == System.Type.Missing ? null : Value;
            return l_oParam;
        }

        public Recordset Execute()
        {
            object l_oAffected;
            return Execute(out l_oAffected, null, -1);
        }

        public Recordset Execute(out object RecordsAffected, ref object Parameters, int Options = -1)
        {
            return Execute(out RecordsAffected, Parameters, Options);
        }

        /// <summary>
        /// Parameters, when it is an array, gives the values of this call in place of the appended
        /// parameters. Options holds adExecuteNoRecords (128) when no rows are wanted: the result
        /// is then null, as with ADO.
        /// </summary>
        public Recordset Execute(out object RecordsAffected, object Parameters = null, int Options = -1)
        {
            if (m_oConnection == null)
                throw new InvalidOperationException("The connection cannot be used to perform this operation. It is either closed or invalid in this context.");
            m_oConnection.CheckOpen();
            // MySqlConnector runs one command at a time on a connection.
            lock (m_oConnection)
            using (MySqlCommand l_oCmd = m_oConnection.DbConnection.CreateCommand())
            {
                l_oCmd.CommandText = SqlText.Translate(TSqlDialect.ToMariaDb(CommandText));
                l_oCmd.CommandTimeout = CommandTimeout;
                l_oCmd.Transaction = m_oConnection.DbTransaction;
                object[] l_arrValues = Parameters as object[];
                if (l_arrValues != null)
                {
                    foreach (object l_oValue in l_arrValues)
                        l_oCmd.Parameters.Add(new MySqlParameter { Value = Parameter.ToDb(l_oValue) });
                }
                else
                {
                    foreach (Parameter l_oParam in this.Parameters)
                    {
                        if (l_oParam.Direction == ParameterDirectionEnum.adParamOutput || l_oParam.Direction == ParameterDirectionEnum.adParamReturnValue)
                            continue;
                        l_oCmd.Parameters.Add(new MySqlParameter { Value = Parameter.ToDb(l_oParam.Value) });
                    }
                }

                if (Options != -1 && (Options & (int)ExecuteOptionEnum.adExecuteNoRecords) != 0)
                {
                    RecordsAffected = l_oCmd.ExecuteNonQuery();
                    return null;
                }
                using (MySqlDataReader l_oReader = l_oCmd.ExecuteReader())
                {
                    Recordset l_oRs = Recordset.Read(l_oReader);
                    RecordsAffected = l_oReader.RecordsAffected;
                    return l_oRs;
                }
            }
        }
    }
}

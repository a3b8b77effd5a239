// Stand-in for the interfaces of the ADODB COM library (ADO 2.x) that callers name: the stand-in
// classes Connection, Command, Recordset, Field, Fields implement them.
namespace ADODB
{
    public interface Connection15
    {
        string ConnectionString { get; set; }
    }

    public interface _Connection : Connection15
    {
        void Close();
        int BeginTrans();
        void CommitTrans();
        void RollbackTrans();
        void Open(object ConnectionString = null, string UserID = "", string Password = "", int Options = -1);
        int State { get; }
    }

    public interface Command15
    {
        Parameters Parameters { get; }
    }

    public interface Command25 : Command15
    {
    }

    public interface _Command : Command25
    {
        dynamic ActiveConnection { get; set; }
        string CommandText { get; set; }
        Recordset Execute();
        Recordset Execute(out object RecordsAffected, ref object Parameters, int Options = -1);
        Recordset Execute(out object RecordsAffected, object Parameters = null, int Options = -1);
        Parameter CreateParameter(string Name = "", DataTypeEnum Type = DataTypeEnum.adEmpty, ParameterDirectionEnum Direction = ParameterDirectionEnum.adParamInput, int Size = 0, object Value = null);
    }

    public interface _Recordset
    {
        bool EOF { get; }
        bool BOF { get; }
        int State { get; }
        int RecordCount { get; }
        Fields Fields { get; }
        dynamic this[object Index] { get; set; }
        void MoveNext();
        void MoveFirst();
        void MoveLast();
        void Close();
    }

    public interface Field20
    {
        dynamic Value { get; set; }
    }

    public interface Fields15
    {
        int Count { get; }
        Field this[object Index] { get; }
    }

    public interface Fields20 : Fields15
    {
    }

    public interface Error
    {
        int Number { get; }
        string Description { get; }
    }
}

// Stand-in for the ADODB Recordset coclass (COM), which cannot be had here: it runs its query
// on the SQLite connection that MqCenUtils.GetDefConnection gives, in place of SQL Server.
using Microsoft.Data.Sqlite;

namespace ADODB
{
    public class Recordset : _Recordset, Fields
    {
        private SqliteDataReader _reader;

        public bool EOF { get; private set; }

        public Fields Fields
        {
            get { return this; }
        }

        public Field this[object Index]
        {
            get
            {
                var value = _reader.GetValue(_reader.GetOrdinal((string)Index));
                // ADO gives SQL Server int columns as Int32; SQLite's integers come as Int64.
                return new RecordsetField { Value = value is long number ? (int)number : value };
            }
        }

        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType = CursorTypeEnum.adOpenUnspecified, LockTypeEnum LockType = LockTypeEnum.adLockUnspecified, int Options = -1)
        {
            var command = ((SqliteConnection)ActiveConnection).CreateCommand();
            command.CommandText = ((string)Source).Replace(".[dbo].", ".");
            _reader = command.ExecuteReader();
            MoveNext();
        }

        public void MoveNext()
        {
            EOF = !_reader.Read();
        }

        public void Close()
        {
            _reader.Dispose();
        }
    }

    public class RecordsetField : Field
    {
        public dynamic Value { get; set; }
    }
}

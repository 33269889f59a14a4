// Stand-in for the Census library MqCenUtilsNET: the default connection is SQLite, with every
// <name>.db of the session's data folder attached as [name], in place of SQL Server.
using System.IO;
using MqCenCore;
using Microsoft.Data.Sqlite;

namespace MqCenUtilsNET
{
    public static class MqCenUtils
    {
        public static SqliteConnection GetDefConnection(DataStores dataStores)
        {
            var connection = new SqliteConnection("Data Source=:memory:;Pooling=False");
            connection.Open();
            foreach (var file in Directory.GetFiles(dataStores.Folder, "*.db"))
            {
                var attach = connection.CreateCommand();
                attach.CommandText = "ATTACH DATABASE $file AS " + BracketString(Path.GetFileNameWithoutExtension(file));
                attach.Parameters.AddWithValue("$file", file);
                attach.ExecuteNonQuery();
            }
            return connection;
        }

        public static string BracketString(string value)
        {
            return "[" + value + "]";
        }

        public static void CloseRecordsetADO(ADODB.Recordset recordset)
        {
            recordset.Close();
        }
    }
}

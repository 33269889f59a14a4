// Stand-in for the Census library MqCenCore: a session, its current project (whose database is
// <project>.db in the data folder) and the project's fields, read from its tblDtsFields.
using System;
using System.IO;
using MqDBTools404;
using Microsoft.Data.Sqlite;

namespace MqCenCore
{
    public class CensusSession
    {
        private readonly string _dataFolder;

        public CensusSession(string dataFolder)
        {
            _dataFolder = dataFolder;
        }

        public CensusProject CurrentProject { get; private set; }

        public void OpenProject(string projectName)
        {
            CurrentProject = new CensusProject(projectName, new DataStores { Folder = _dataFolder });
        }
    }

    public class DataStores
    {
        public string Folder { get; set; }
    }

    public class CensusProject
    {
        private readonly string _name;

        public CensusProject(string name, DataStores dataStores)
        {
            _name = name;
            DataStores = dataStores;
            Fields = new ProjectFields(this);
        }

        public DataStores DataStores { get; private set; }

        public ProjectFields Fields { get; private set; }

        public void Read(string sql, Action<SqliteDataReader> readRow, params object[] values)
        {
            using (var connection = OpenConnection())
            using (var reader = CreateCommand(connection, sql, values).ExecuteReader())
            {
                while (reader.Read())
                    readRow(reader);
            }
        }

        public int Insert(string sql, params object[] values)
        {
            using (var connection = OpenConnection())
            {
                return (int)(long)CreateCommand(connection, sql + "; SELECT last_insert_rowid();", values).ExecuteScalar();
            }
        }

        private SqliteConnection OpenConnection()
        {
            var connection = new SqliteConnection("Data Source=" + Path.Combine(DataStores.Folder, _name + ".db") + ";Mode=ReadWrite;Pooling=False");
            connection.Open();
            return connection;
        }

        private static SqliteCommand CreateCommand(SqliteConnection connection, string sql, object[] values)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            for (var i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("$" + (i + 1), values[i]);
            return command;
        }
    }

    public class ProjectFields
    {
        private readonly CensusProject _project;

        public ProjectFields(CensusProject project)
        {
            _project = project;
        }

        public CMqField GetFieldByCaption(string caption)
        {
            return GetField("tCaption", caption);
        }

        public CMqField GetFieldByNameNoType(string name)
        {
            return GetField("tName", name);
        }

        private CMqField GetField(string column, string value)
        {
            CMqField field = null;
            _project.Read("SELECT nId, tName, tCaption FROM tblDtsFields WHERE " + column + " = $1 LIMIT 1",
                reader => field = new CMqField { FieldID = reader.GetInt32(0), FieldName = reader.GetString(1), FieldCaption = reader.GetString(2) }, value);
            return field;
        }
    }
}

// Stand-in for the Census library MqCenCore: a session, its current project (whose database is
// <project>.db in the data folder) and the project's fields, read from its tblDtsFields.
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

        public SqliteConnection OpenConnection()
        {
            var connection = new SqliteConnection("Data Source=" + Path.Combine(DataStores.Folder, _name + ".db") + ";Mode=ReadWrite;Pooling=False");
            connection.Open();
            return connection;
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
            using (var connection = _project.OpenConnection())
            {
                var command = connection.CreateCommand();
                command.CommandText = "SELECT nId, tName, tCaption FROM tblDtsFields WHERE " + column + " = $value";
                command.Parameters.AddWithValue("$value", value);
                using (var reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    return new CMqField
                    {
                        FieldID = reader.GetInt32(0),
                        FieldName = reader.GetString(1),
                        FieldCaption = reader.GetString(2)
                    };
                }
            }
        }
    }
}

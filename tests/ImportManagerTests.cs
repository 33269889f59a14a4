using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using ProjectImportManager;
using Xunit;

namespace Tests
{
    // The Census session is static: these tests run one at a time.
    [Collection("CensusSession")]
    public class ImportManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and
        /// untouched databases.
        /// </summary>
        private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ImportManagerTests()
        {
            Directory.CreateDirectory(_dataFolder);
            // A script named Bravovio.sql becomes Bravovio.db; opening a missing file in the
            // default mode creates it.
            foreach (var script in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data"), "*.sql"))
            {
                Execute(Path.GetFileNameWithoutExtension(script), File.ReadAllText(script));
            }
            Environment.SetEnvironmentVariable("CENSUS_DATA", _dataFolder);
        }

        public void Dispose()
        {
            // Every connection uses Pooling=False, so no handle left open keeps a .db file from
            // being deleted.
            Directory.Delete(_dataFolder, true);
        }

        [Fact]
        public void GetTblRules_SavesTheRulesToMigrateWithTheCurrentProjectsIds()
        {
            new ImportManager("Bravovio", "VIT", "Bravovio", "VIT_Users").GetTblRules();

            // Each expected string is one row's columns joined by |, so the order of the columns
            // in the scripts matters.
            Assert.Equal(new[] { "1|0|Existing|Existing rule|1", "2|0|AssignOwner|Assign owner VIT|1", "3|2|AssignTeam|Assign team|2" },
                Rows("SELECT * FROM tblRule"));
            // Fields 10 and 11 are 110 and 111 by name; work team 1 (Support) is 8; field 14 has no match and keeps its id.
            Assert.Equal(new[] { "1|2|110|SN-1", "2|3|111|8", "3|3|14|red" }, Rows("SELECT * FROM tblRuleCondition"));
            // Users by name (user 3 has no match and keeps its id), work team 2 (Field) is 7,
            // fields by caption (action 2), tabs by name (action 4), an empty value stays empty,
            // fields 14 (not in the current project) and 99 (not in the origin) keep their ids.
            Assert.Equal(new[] { "1|2|112|0|201;3", "2|2|111|1|7", "3|2|0|2|110;113", "4|3|0|4|6;5", "5|3|112|1|", "6|3|14|3|", "7|3|99|0|x" },
                Rows("SELECT * FROM tblPossibleValue"));
        }

        [Fact]
        public void GetProjectList_LeavesOutNegativeIds()
        {
            var projects = new ImportManager("Bravovio", "VIT", "Bravovio", "VIT_Users").GetProjectList();

            // The projects must come back in id order, and no id below zero may appear.
            Assert.Equal(new[] { "1 VIT", "2 Bravovio" }, projects.Select(p => p.nId + " " + p.tName));
        }

        [Fact]
        public void Program_WithTooFewArgumentsExitsWithOne()
        {
            // Too few arguments must give exit code 1 rather than an exception.
            Assert.Equal(1, Program.Main(new[] { "Bravovio", "VIT" }));
        }

        private List<string> Execute(string database, string sql)
        {
            var rows = new List<string>();
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(_dataFolder, database + ".db") + ";Pooling=False"))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = sql;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)));
                }
            }
            return rows;
        }

        private List<string> Rows(string sql)
        {
            return Execute("Bravovio", sql);
        }
    }
}

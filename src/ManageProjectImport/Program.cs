/*
 * Command-line entry point. With fewer than four arguments it prints usage and returns 1.
 * Otherwise it builds the ImportManager, prints each project's id and name, migrates the rules and
 * returns 0.
 */
using System;

namespace ProjectImportManager
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("ManageProjectImport <currentProject> <dbOrigin> <dbDest> <dbUsersOrigin>");
                return 1;
            }

            var importManager = new ImportManager(args[0], args[1], args[2], args[3]);
            foreach (var project in importManager.GetProjectList())
            {
                Console.WriteLine(project.nId + " " + project.tName);
            }
            importManager.GetTblRules();
            return 0;
        }
    }
}

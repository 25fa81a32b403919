/*
 * Queues the text of SQL script files, found in a SQL folder located from the working directory,
 * onto a migration, and queues conditional drop statements for dbo procedures and views. SQLFolder
 * queues every file in each subfolder and then the files directly in the folder. Apply queues
 * named scripts from the same folder. Each script is passed whole to migrationBuilder.Sql, so it
 * runs when the migration runs, in the order it was queued.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Model.Migrations
{
    internal static class RunScriptFile
    {
        internal static void SQLFolder(MigrationBuilder migrationBuilder)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(GetPath());
            var directories = directoryInfo.GetDirectories();

            foreach (var directory in directories)
            {
                // Files inside a subfolder are sorted by name, so a prefix such as 01_ or 02_ sets
                // their order; subfolders and top-level files are taken in the order
                // GetDirectories and GetFiles return them.
                Execute(directory.GetFiles().OrderBy(s => s.Name).ToArray(), migrationBuilder);
            }

            //execute files in main folder of mssql

            Execute(directoryInfo.GetFiles(), migrationBuilder);
        }

        internal static void Apply(MigrationBuilder migrationBuilder, string[] files)
        {
            var path = GetPath();

            foreach (var file in files)
            {
                // Names are given without an extension and appended to the path, which already
                // ends in a separator; for example "Seed" reads the folder's Seed.sql.
                var script = File.ReadAllText($"{path}{file}.sql");
                migrationBuilder.Sql(script);
            }
        }

        private static void Execute(FileInfo[] files, MigrationBuilder migrationBuilder)
        {
            foreach (var file in files)
            {
                var script = File.ReadAllText(file.FullName);
                migrationBuilder.Sql(script);
            }
        }

        private static string GetPath()
        {
            var separator = Path.DirectorySeparatorChar;
            var path = Environment.CurrentDirectory.Split(separator);

            // Drops the last two path segments of the working directory and appends SQL; for
            // example C:\a\b\c\d gives C:\a\b\SQL\, and /x/a/b gives /x/SQL/.
            return $"{string.Join(separator, path.Take(path.Length - 2).ToArray())}{separator}SQL{separator}";
        }

        internal static void DropProcedures(MigrationBuilder migrationBuilder, string[] names)
        {
            foreach (var item in names)
            {
                // Single quotes are doubled for the string literal in the existence check, and
                // closing brackets are doubled for the bracketed identifier, so a name such as
                // a'b]c stays a single token in both places.
                var literal = item?.Replace("'", "''");
                var identifier = item?.Replace("]", "]]");

                var sql =
                    $"IF EXISTS (SELECT type_desc, type FROM sys.procedures WITH(NOLOCK) WHERE NAME = '{literal}' AND type = 'P' AND schema_id = SCHEMA_ID('dbo') )\r\n" +
                    $"\t\t\t\t\t\t\tDROP PROCEDURE [dbo].[{identifier}]";

                migrationBuilder.Sql(sql);
            }
        }

        /// <summary>
        /// Works like DropProcedures but checks sys.views for objects of type V.
        /// </summary>
        internal static void DropViews(MigrationBuilder migrationBuilder, string[] names)
        {
            foreach (var item in names)
            {
                var literal = item?.Replace("'", "''");
                var identifier = item?.Replace("]", "]]");

                var sql =
                    $"IF EXISTS (SELECT type_desc, type FROM sys.views WITH(NOLOCK) WHERE NAME = '{literal}' AND type = 'V' AND schema_id = SCHEMA_ID('dbo') )\r\n" +
                    $"\t\t\t\t\t\t\tDROP VIEW [dbo].[{identifier}]";

                migrationBuilder.Sql(sql);
            }
        }
    }
}

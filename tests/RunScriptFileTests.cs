/*
 * Checks the SQL that RunScriptFile adds to a MigrationBuilder. A temporary tree is built with the
 * SQL folder two levels above the working directory. SQLFolder is expected to add every script,
 * with the Procedures subfolder's files in name order before Views.sql. Apply is expected to add
 * only the named scripts, in the order given. The drop helpers must escape the object name both as
 * a string literal and as a bracketed identifier.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Model.Migrations;
using Xunit;

public class RunScriptFileTests
{
    /// <summary>
    /// Cast throws if any operation is not a SqlOperation, so each test also requires that only raw
    /// SQL was added.
    /// </summary>
    private static string[] Sql(MigrationBuilder migrationBuilder)
        => migrationBuilder.Operations.Cast<SqlOperation>().Select(o => o.Sql).ToArray();

    [Fact]
    public void SQLFolderAndApplyRunTheScriptsOfTheSqlFolderTwoLevelsUp()
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        var sql = Path.Combine(root, "SQL");
        Directory.CreateDirectory(Path.Combine(sql, "Procedures"));
        Directory.CreateDirectory(Path.Combine(root, "a", "b"));
        // 2.sql is written before 1.sql, so the expected order cannot come from the order the
        // files were written.
        File.WriteAllText(Path.Combine(sql, "Procedures", "2.sql"), "SELECT 2");
        File.WriteAllText(Path.Combine(sql, "Procedures", "1.sql"), "SELECT 1");
        File.WriteAllText(Path.Combine(sql, "Views.sql"), "SELECT 3");
        // The working directory is shared by the whole process, so it is restored in finally even
        // when an assertion fails.
        var workingDirectory = Environment.CurrentDirectory;
        try
        {
            Environment.CurrentDirectory = Path.Combine(root, "a", "b");
            var folder = new MigrationBuilder("Microsoft.EntityFrameworkCore.SqlServer");
            var applied = new MigrationBuilder("Microsoft.EntityFrameworkCore.SqlServer");

            RunScriptFile.SQLFolder(folder);
            // Names are paths relative to the SQL folder, given without the .sql extension.
            RunScriptFile.Apply(applied, new[] { "Views", Path.Combine("Procedures", "2") });

            Assert.Equal(new[] { "SELECT 1", "SELECT 2", "SELECT 3" }, Sql(folder));
            Assert.Equal(new[] { "SELECT 3", "SELECT 2" }, Sql(applied));
        }
        finally
        {
            Environment.CurrentDirectory = workingDirectory;
            Directory.Delete(root, recursive: true);
        }
    }

    [Fact]
    public void DropProceduresAndDropViewsEscapeTheNameInTheLiteralAndTheIdentifier()
    {
        var migrationBuilder = new MigrationBuilder("Microsoft.EntityFrameworkCore.SqlServer");

        // The name holds a single quote and a closing bracket, the two characters that need
        // escaping.
        RunScriptFile.DropProcedures(migrationBuilder, new[] { "Get'Item]s" });
        RunScriptFile.DropViews(migrationBuilder, new[] { "Get'Item]s" });

        var sql = Sql(migrationBuilder);
        // In the string literal the quote is doubled, giving Get''Item]s.
        Assert.Contains("FROM sys.procedures WITH(NOLOCK) WHERE NAME = 'Get''Item]s' AND type = 'P' AND schema_id = SCHEMA_ID('dbo')", sql[0]);
        // In the identifier the closing bracket is doubled instead, giving [Get'Item]]s].
        Assert.Contains("DROP PROCEDURE [dbo].[Get'Item]]s]", sql[0]);
        Assert.Contains("FROM sys.views WITH(NOLOCK) WHERE NAME = 'Get''Item]s' AND type = 'V' AND schema_id = SCHEMA_ID('dbo')", sql[1]);
        Assert.Contains("DROP VIEW [dbo].[Get'Item]]s]", sql[1]);
    }
}

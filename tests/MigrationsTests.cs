/*
 * Checks the SQL Server scripts that the migrations in Model.Migrations produce, using an
 * SqlContext that is given no connection string because only script text is generated. One test
 * checks that RemoveProductPriceFromProduct drops the ProductPrice column and that its down step
 * adds it back. The others check Tapestries both as a generated script and through its operation
 * lists.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Model;
using Model.Migrations;
using Xunit;

public class MigrationsTests
{
    [Fact]
    public void RemoveProductPriceFromProductDropsTheColumnAndItsDownAddsItBack()
    {
        using var context = new SqlContext();
        var migrator = context.GetService<IMigrator>();

        Assert.Contains(
            "ALTER TABLE [Products] DROP COLUMN [ProductPrice]",
            migrator.GenerateScript(fromMigration: "Tapestries", toMigration: "RemoveProductPriceFromProduct"));
        Assert.Contains(
            "ALTER TABLE [Products] ADD [ProductPrice] decimal(18,2)",
            migrator.GenerateScript(fromMigration: "RemoveProductPriceFromProduct", toMigration: "Tapestries"));
    }

    [Fact]
    public void TapestriesCreatesEveryTableItsDownDropsWithTheForeignKeys()
    {
        using var context = new SqlContext();
        var migrator = context.GetService<IMigrator>();
        // A starting migration of "0" stands for the empty database, so up holds everything
        // Tapestries creates and down removes it all.
        var up = migrator.GenerateScript(fromMigration: "0", toMigration: "Tapestries");
        var down = migrator.GenerateScript(fromMigration: "Tapestries", toMigration: "0");

        // The script also creates the migrations history table, which the down script does not
        // drop.
        var created = Regex.Matches(up, @"CREATE TABLE \[(\w+)\]").Select(m => m.Groups[1].Value)
            .Where(name => name != "__EFMigrationsHistory");
        var dropped = Regex.Matches(down, @"DROP TABLE \[(\w+)\]").Select(m => m.Groups[1].Value);

        Assert.Equal(65, dropped.Distinct().Count());
        // Sorting both lists makes the check ignore order while still catching any missing or
        // extra table.
        Assert.Equal(dropped.Order(), created.Order());
        Assert.Equal(50, Regex.Matches(up, "FOREIGN KEY").Count);
    }

    [Fact]
    public void TapestriesDropsEachTableAfterEveryTableThatPointsAtIt()
    {
        var migration = new Tapestries();
        var dropped = migration.DownOperations.OfType<DropTableOperation>().Select(o => o.Name).ToList();

        foreach (var key in migration.UpOperations.OfType<AddForeignKeyOperation>())
        {
            // Each dependent table must come earlier in the drop order than the table its key
            // references.
            Assert.True(
                dropped.IndexOf(key.Table) < dropped.IndexOf(key.PrincipalTable),
                $"{key.PrincipalTable} is dropped before {key.Table}, which points at it");
        }
    }
}

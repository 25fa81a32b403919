/*
 * Removes the ProductPrice column from the Products table when the migration is applied, and adds
 * it back as a non-nullable decimal(18,2) column when it is rolled back.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Model.Migrations
{
    [DbContext(typeof(SqlContext))]
    [Migration("20240802130152_RemoveProductPriceFromProduct")]
    public partial class RemoveProductPriceFromProduct : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so Down cannot bring them back.
            migrationBuilder.DropColumn(
                name: "ProductPrice",
                table: "Products");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The restored column is non-nullable, so existing rows get the default 0 instead of
            // their former prices.
            migrationBuilder.AddColumn<decimal>(
                name: "ProductPrice",
                table: "Products",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);
        }
    }
}

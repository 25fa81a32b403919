/*
 * Builds a database schema in two passes and tears it down again. Up first creates every table
 * with only an identity primary key, then adds a ProductPrice column to Products, then walks a
 * list of (table, column, principal) triples. For each triple, AddForeignKey adds an int column
 * and a foreign key to the principal's Id. Because the key pass runs only after all tables exist,
 * every principal is present when its constraint is created. Down drops the same tables in reverse
 * order, so each referencing table goes before the table it points at.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Model.Migrations
{
    /// <inheritdoc />
    public partial class Tapestries : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Tables are created parents first, the reverse of Down's order.
            var tables = new[]
            {
                "Mangers", "Countries", "States", "Towns", "Clients", "Townships", "ClientUsers",
                "SupplierCompanies", "ClientBranches", "ClientBanks", "ProductCategories",
                "Manufacturer", "Suppliers", "ClientStocks", "ClientCurrencies",
                "StockDocumentClassificationTypes", "ClientLockers", "Sellers",
                "ProductPriceTypes", "Customers", "Units", "Products", "PurchaseInvoices",
                "StockDocumentClassifications", "ClientMoneyTransactions", "SalesBills",
                "ProductUnits", "ReturnedPurchaseInvoices", "Modules", "StockTransfers",
                "StockOutcomings", "StockIncomings", "CustomerMoneyTransactions", "SalesBillItems",
                "ReturnedSalesBills", "PurchaseInvoiceItems", "OrderRequests", "ExpenseCategories",
                "SupplierMoneyTransactions", "PartTypePermissionTypes", "ClientModules",
                "SupplierBankChecks", "StockTransferItems", "StockOutcomingItems",
                "StockIncomingItems", "ShipmentCosts", "SalesBillPayments",
                "ReturnedSalesBillItems", "ReturnedPurchaseInvoiceItems",
                "RefundCustomerMoneyTransactions", "ProductPrices", "OrderRequestItems",
                "MangerRefreshTokens", "IPInfos", "HeardAboutUs", "Expenses",
                "CustomerProductPriceTypes", "CustomerBankChecks", "ClientUserRefreshTokens",
                "ClientUserPermissions", "ClientUserClientStocks", "ClientUserClientModules",
                "ClientUserClientLockers", "ClientUserClientBranches", "ClientConfigurations"
            };

            // Each name yields one table whose sole column is Id. Any further columns come later
            // from AddColumn calls, so a table missing from the key list, such as Units or
            // Sellers, keeps just its Id.
            foreach (var name in tables)
            {
                // CreateTable fails if a table of that name already exists. A name repeated in the
                // array would therefore stop the migration partway.
                migrationBuilder.CreateTable(
                    name: name,
                    columns: table => new
                    {
                        Id = table.Column<int>(type: "int", nullable: false)
                            .Annotation("SqlServer:Identity", "1, 1")
                    },
                    constraints: table =>
                    {
                        // The key name is built from the table name, so "Mangers" gets
                        // "PK_Mangers". The SqlServer:Identity annotation "1, 1" makes the
                        // database number rows from 1 upward by 1.
                        table.PrimaryKey($"PK_{name}", x => x.Id);
                    });
            }

            // RemoveProductPriceFromProduct drops this column, and its Down adds it back the same way.
            migrationBuilder.AddColumn<decimal>(
                name: "ProductPrice",
                table: "Products",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            // Each key is an int column of the first table that points at Id of the third.
            var keys = new (string Table, string Column, string PrincipalTable)[]
            {
                ("States", "CountryId", "Countries"),
                ("Towns", "StateId", "States"),
                ("Townships", "TownId", "Towns"),
                ("MangerRefreshTokens", "MangerId", "Mangers"),
                ("ClientUsers", "ClientId", "Clients"),
                ("ClientBranches", "ClientId", "Clients"),
                ("ClientStocks", "ClientId", "Clients"),
                ("ClientLockers", "ClientId", "Clients"),
                ("ClientBanks", "ClientId", "Clients"),
                ("ClientCurrencies", "ClientId", "Clients"),
                ("ClientConfigurations", "ClientId", "Clients"),
                ("ClientMoneyTransactions", "ClientId", "Clients"),
                ("ClientModules", "ClientId", "Clients"),
                ("ClientModules", "ModuleId", "Modules"),
                ("ClientUserClientBranches", "ClientUserId", "ClientUsers"),
                ("ClientUserClientBranches", "ClientBranchId", "ClientBranches"),
                ("ClientUserClientLockers", "ClientUserId", "ClientUsers"),
                ("ClientUserClientLockers", "ClientLockerId", "ClientLockers"),
                ("ClientUserClientModules", "ClientUserId", "ClientUsers"),
                ("ClientUserClientModules", "ClientModuleId", "ClientModules"),
                ("ClientUserClientStocks", "ClientUserId", "ClientUsers"),
                ("ClientUserClientStocks", "ClientStockId", "ClientStocks"),
                ("ClientUserPermissions", "ClientUserId", "ClientUsers"),
                ("ClientUserPermissions", "PartTypePermissionTypeId", "PartTypePermissionTypes"),
                ("ClientUserRefreshTokens", "ClientUserId", "ClientUsers"),
                ("Suppliers", "SupplierCompanyId", "SupplierCompanies"),
                ("SupplierBankChecks", "SupplierId", "Suppliers"),
                ("SupplierMoneyTransactions", "SupplierId", "Suppliers"),
                ("PurchaseInvoices", "SupplierId", "Suppliers"),
                ("PurchaseInvoiceItems", "PurchaseInvoiceId", "PurchaseInvoices"),
                ("PurchaseInvoiceItems", "ProductId", "Products"),
                ("ReturnedPurchaseInvoices", "PurchaseInvoiceId", "PurchaseInvoices"),
                ("ReturnedPurchaseInvoiceItems", "ReturnedPurchaseInvoiceId", "ReturnedPurchaseInvoices"),
                ("ReturnedPurchaseInvoiceItems", "ProductId", "Products"),
                ("SalesBillItems", "SalesBillId", "SalesBills"),
                ("SalesBillItems", "ProductId", "Products"),
                ("SalesBillPayments", "SalesBillId", "SalesBills"),
                ("ReturnedSalesBills", "SalesBillId", "SalesBills"),
                ("ReturnedSalesBillItems", "ReturnedSalesBillId", "ReturnedSalesBills"),
                ("ReturnedSalesBillItems", "ProductId", "Products"),
                ("OrderRequestItems", "OrderRequestId", "OrderRequests"),
                ("OrderRequestItems", "ProductId", "Products"),
                ("StockIncomingItems", "StockIncomingId", "StockIncomings"),
                ("StockIncomingItems", "ProductId", "Products"),
                ("StockOutcomingItems", "StockOutcomingId", "StockOutcomings"),
                ("StockOutcomingItems", "ProductId", "Products"),
                ("StockTransferItems", "StockTransferId", "StockTransfers"),
                ("StockTransferItems", "ProductId", "Products"),
                ("ProductUnits", "ProductId", "Products"),
                ("ProductPrices", "ProductId", "Products")
            };

            // Running this loop after the table loop means no principal table is missing when its
            // constraint is added. The order of the triples within the list therefore does not
            // matter.
            foreach (var key in keys)
            {
                // Each triple adds both a column and a constraint. A table named in several
                // triples, such as ClientModules with ClientId and ModuleId, gains one column per
                // triple.
                AddForeignKey(migrationBuilder, key.Table, key.Column, key.PrincipalTable);
            }
        }

        /// <summary>
        /// Pairs a column addition with its foreign key so the column and constraint names stay in
        /// step. A repeated (table, column) pair would make the second AddColumn fail, because the
        /// column already exists.
        /// </summary>
        private static void AddForeignKey(MigrationBuilder migrationBuilder, string table, string column, string principalTable)
        {
            // The column is non-nullable and given no default value. That works here because the
            // tables were created empty a moment earlier in the same Up, so no existing row needs
            // a value.
            migrationBuilder.AddColumn<int>(
                name: column,
                table: table,
                type: "int",
                nullable: false);

            // The constraint name joins table, principal and column. For example, ("States",
            // "CountryId", "Countries") gives "FK_States_Countries_CountryId", and ClientModules'
            // two keys stay distinct through their column part. No onDelete is passed, so EF
            // Core's default of NoAction applies and a referenced row cannot be deleted while rows
            // point at it.
            migrationBuilder.AddForeignKey(
                name: $"FK_{table}_{principalTable}_{column}",
                table: table,
                column: column,
                principalTable: principalTable,
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down removes only tables, never individual columns or constraints. Dropping a table
            // takes its Id key, its added int columns and the foreign keys defined on it along
            // with it.
            migrationBuilder.DropTable(
                name: "ClientConfigurations");

            migrationBuilder.DropTable(
                name: "ClientUserClientBranches");

            migrationBuilder.DropTable(
                name: "ClientUserClientLockers");

            migrationBuilder.DropTable(
                name: "ClientUserClientModules");

            migrationBuilder.DropTable(
                name: "ClientUserClientStocks");

            migrationBuilder.DropTable(
                name: "ClientUserPermissions");

            migrationBuilder.DropTable(
                name: "ClientUserRefreshTokens");

            migrationBuilder.DropTable(
                name: "CustomerBankChecks");

            migrationBuilder.DropTable(
                name: "CustomerProductPriceTypes");

            migrationBuilder.DropTable(
                name: "Expenses");

            migrationBuilder.DropTable(
                name: "HeardAboutUs");

            migrationBuilder.DropTable(
                name: "IPInfos");

            // MangerRefreshTokens is the only table keyed to Mangers. It is dropped here so that
            // Mangers, the last drop, no longer has anything referencing it.
            migrationBuilder.DropTable(
                name: "MangerRefreshTokens");

            migrationBuilder.DropTable(
                name: "OrderRequestItems");

            migrationBuilder.DropTable(
                name: "ProductPrices");

            migrationBuilder.DropTable(
                name: "RefundCustomerMoneyTransactions");

            migrationBuilder.DropTable(
                name: "ReturnedPurchaseInvoiceItems");

            migrationBuilder.DropTable(
                name: "ReturnedSalesBillItems");

            migrationBuilder.DropTable(
                name: "SalesBillPayments");

            migrationBuilder.DropTable(
                name: "ShipmentCosts");

            migrationBuilder.DropTable(
                name: "StockIncomingItems");

            migrationBuilder.DropTable(
                name: "StockOutcomingItems");

            migrationBuilder.DropTable(
                name: "StockTransferItems");

            migrationBuilder.DropTable(
                name: "SupplierBankChecks");

            // ClientModules points at both Clients and Modules and is itself referenced by
            // ClientUserClientModules. It can only go after that table, which was dropped earlier,
            // and before Modules and Clients, which are dropped later.
            migrationBuilder.DropTable(
                name: "ClientModules");

            migrationBuilder.DropTable(
                name: "PartTypePermissionTypes");

            migrationBuilder.DropTable(
                name: "SupplierMoneyTransactions");

            migrationBuilder.DropTable(
                name: "ExpenseCategories");

            migrationBuilder.DropTable(
                name: "OrderRequests");

            migrationBuilder.DropTable(
                name: "PurchaseInvoiceItems");

            migrationBuilder.DropTable(
                name: "ReturnedSalesBills");

            migrationBuilder.DropTable(
                name: "SalesBillItems");

            migrationBuilder.DropTable(
                name: "CustomerMoneyTransactions");

            migrationBuilder.DropTable(
                name: "StockIncomings");

            migrationBuilder.DropTable(
                name: "StockOutcomings");

            migrationBuilder.DropTable(
                name: "StockTransfers");

            // Modules can only be dropped once ClientModules, its one referencing table, is gone.
            migrationBuilder.DropTable(
                name: "Modules");

            migrationBuilder.DropTable(
                name: "ReturnedPurchaseInvoices");

            migrationBuilder.DropTable(
                name: "ProductUnits");

            migrationBuilder.DropTable(
                name: "SalesBills");

            migrationBuilder.DropTable(
                name: "ClientMoneyTransactions");

            migrationBuilder.DropTable(
                name: "StockDocumentClassifications");

            migrationBuilder.DropTable(
                name: "PurchaseInvoices");

            // Products goes only after every table keyed to it has been dropped: the item tables
            // of purchases, sales, returns, orders and stock moves, plus ProductUnits and
            // ProductPrices. Dropping it also removes the ProductPrice column that Up added.
            migrationBuilder.DropTable(
                name: "Products");

            migrationBuilder.DropTable(
                name: "Units");

            migrationBuilder.DropTable(
                name: "Customers");

            migrationBuilder.DropTable(
                name: "ProductPriceTypes");

            migrationBuilder.DropTable(
                name: "Sellers");

            migrationBuilder.DropTable(
                name: "ClientLockers");

            migrationBuilder.DropTable(
                name: "StockDocumentClassificationTypes");

            migrationBuilder.DropTable(
                name: "ClientCurrencies");

            migrationBuilder.DropTable(
                name: "ClientStocks");

            // Suppliers is dropped after the tables keyed to it (SupplierBankChecks,
            // SupplierMoneyTransactions and PurchaseInvoices). Its own key to SupplierCompanies
            // goes with it, which frees SupplierCompanies to be dropped next.
            migrationBuilder.DropTable(
                name: "Suppliers");

            migrationBuilder.DropTable(
                name: "Manufacturer");

            migrationBuilder.DropTable(
                name: "ProductCategories");

            migrationBuilder.DropTable(
                name: "ClientBanks");

            migrationBuilder.DropTable(
                name: "ClientBranches");

            migrationBuilder.DropTable(
                name: "SupplierCompanies");

            migrationBuilder.DropTable(
                name: "ClientUsers");

            migrationBuilder.DropTable(
                name: "Townships");

            // Clients is referenced by the most tables in the key list, and all of them are
            // dropped above. Its turn comes only after ClientUsers, the last of those tables.
            migrationBuilder.DropTable(
                name: "Clients");

            // Towns follows Townships, its only dependent. States and Countries follow in turn,
            // undoing the chain of location keys from the bottom up.
            migrationBuilder.DropTable(
                name: "Towns");

            migrationBuilder.DropTable(
                name: "States");

            migrationBuilder.DropTable(
                name: "Countries");

            // Mangers is the first table Up creates, so it is the last one Down drops.
            migrationBuilder.DropTable(
                name: "Mangers");
        }
    }
}

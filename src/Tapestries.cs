#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Model.Migrations
{
    /// <inheritdoc />
    public partial class Tapestries : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Tables are dropped children first, parents last, so no table is removed while
            // another table may still hold a foreign key to it; reordering the calls can make SQL
            // Server reject a drop.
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

            // ClientModules and PartTypePermissionTypes come only after the user link and
            // permission tables above are gone, which lets those tables reference them.
            migrationBuilder.DropTable(
                name: "ClientModules");

            migrationBuilder.DropTable(
                name: "PartTypePermissionTypes");

            migrationBuilder.DropTable(
                name: "SupplierMoneyTransactions");

            migrationBuilder.DropTable(
                name: "ExpenseCategories");

            // Header tables such as OrderRequests, SalesBills and PurchaseInvoices are dropped
            // after their item, payment and return tables, which may point back to them.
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

            // Modules follows ClientModules, the table that may link clients to it.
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

            // Products goes after ProductUnits, ProductPrices and every invoice and stock item
            // table that can refer to a product.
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

            // Suppliers is dropped after the supplier cheque, money transaction and purchase
            // tables, and before SupplierCompanies, which it may reference.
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

            // ClientUsers is dropped only after every ClientUser link, permission and refresh
            // token table is gone.
            migrationBuilder.DropTable(
                name: "ClientUsers");

            // The location tables are dropped from the most specific to the widest, Townships,
            // then Towns, States and Countries, so each goes after any table that can point to it.
            migrationBuilder.DropTable(
                name: "Townships");

            // Clients comes near the end because most client-owned tables above may depend on it.
            migrationBuilder.DropTable(
                name: "Clients");

            migrationBuilder.DropTable(
                name: "Towns");

            migrationBuilder.DropTable(
                name: "States");

            migrationBuilder.DropTable(
                name: "Countries");

            // Mangers comes last, after MangerRefreshTokens, so nothing still refers to it when it
            // is dropped.
            migrationBuilder.DropTable(
                name: "Mangers");
        }
    }
}

using Microsoft.EntityFrameworkCore;

namespace Model
{
    /// <summary>
    /// The context the EF Core tools create to find and run the migrations of Model.Migrations. The
    /// connection string is the one the tools hand it, as in dotnet ef database update --connection.
    /// </summary>
    public class SqlContext : DbContext
    {
        /// <inheritdoc />
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlServer();
        }
    }
}

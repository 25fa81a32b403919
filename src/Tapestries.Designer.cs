using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Model.Migrations;

/// <inheritdoc />
[DbContext(typeof(SqlContext))]
[Migration("20240729183704_Tapestries")]
public partial class Tapestries : Migration
{
}

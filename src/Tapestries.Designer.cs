using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Model.Migrations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

/// <inheritdoc />
[DbContext(typeof(SqlContext))]
[Migration("20240729183704_Tapestries")]
public partial class Tapestries : Migration
{
}

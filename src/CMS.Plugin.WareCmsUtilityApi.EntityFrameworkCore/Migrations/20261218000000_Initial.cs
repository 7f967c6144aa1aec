/*
 * Creates the Samples table for the plug-in context when applied and drops it when reverted. Its
 * columns mirror Sample: the Guid Id as primary key PK_Samples, plus non-null Name and Sort. The
 * Migration attribute gives the id that EF Core records in its history table once the migration
 * has run.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace CMS.Plugin.WareCmsUtilityApi.EntityFrameworkCore.Migrations;

[DbContext(typeof(CMSPluginDbContext))]
[Migration("20261218000000_Initial")]
public class Initial : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.CreateTable(
            name: "Samples",
            columns: table => new
            {
                Id = table.Column<Guid>(nullable: false),
                Name = table.Column<string>(nullable: false),
                Sort = table.Column<int>(nullable: false)
            },
            constraints: table => table.PrimaryKey("PK_Samples", x => x.Id));
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropTable(name: "Samples");
    }
}

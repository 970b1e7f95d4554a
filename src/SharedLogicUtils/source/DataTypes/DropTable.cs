/*
 * Holds a single query string for a drop table.
 */
namespace SharedLogicUtils.source.DataTypes
{
    public class DropTable
    {
        public string query;
    }
}

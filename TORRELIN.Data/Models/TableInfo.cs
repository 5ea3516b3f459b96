/*
 * Pairs a table name with its row count, kept as a long.
 */
namespace TORRELIN.Data.Models
{
    public class TableInfo
    {
        public string TableName { get; set; }
        public long TableCount { get; set; }
    }
}

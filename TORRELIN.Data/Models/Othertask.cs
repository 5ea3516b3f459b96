/*
 * A class with no members; the tests still store one as a row, then clear its table.
 */
namespace TORRELIN.Data.Models
{
    public class Othertask
    {
    }
}

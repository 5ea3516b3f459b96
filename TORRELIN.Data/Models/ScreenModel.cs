/*
 * Carries one flag, IsClockIn, which the example sets true for its upload.
 */
namespace TORRELIN.Data.Models
{
    public class ScreenModel
    {
        public bool IsClockIn { get; set; }
    }
}

/*
 * Holds a token and the selected provider and office ids; the example stores one such row.
 */
namespace TORRELIN.Data.Models
{
    public class SecureSettingsModel
    {
        public string Token { get; set; }
        public string SelectedGlobalProviderId { get; set; }
        public string SelectedGlobalOfficeId { get; set; }
    }
}

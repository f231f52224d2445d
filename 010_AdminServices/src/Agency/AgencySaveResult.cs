/*
 * Result objects for agency saves and logo uploads, each carrying a Success flag, a user-facing
 * message, and the saved id or the stored image URL.
 */
namespace Admin.Services.Agency
{
    public class AgencySaveResult
    {
        public bool Success { get; set; }
        public int AgencyId { get; set; }
        public string? Message { get; set; }
    }

    public class AgencyLogoSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public string? ImageUrl { get; set; }
    }
}

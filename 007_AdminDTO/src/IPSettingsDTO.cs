/*
 * Holds the country that the IP settings procedure returns for a client IP address.
 */
namespace Admin.DTO
{
    public class IPSettingsDTO
    {
        public string? Country { get; set; }
    }
}

/*
 * Looks up country settings for a client IP string.
 */
using Admin.DTO;
namespace Admin.Repository.IPSettings;
public interface IIPSettingsRepository
{
    Task<IPSettingsDTO?> SelectCountryCodebyIp(string clientIp);
}

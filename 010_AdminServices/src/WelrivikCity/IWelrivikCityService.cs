/*
 * Lists cities, optionally only active ones, and reads, saves, toggles and deletes them. It also
 * lists the airports for a city name. Every call carries the acting user's id.
 */
using Admin.DTO;

namespace Admin.Services.WelrivikCity;

public interface IWelrivikCityService
{
    Task<List<WelrivikCityDTO>> GetList(bool onlyActive, long currentUserId);
    Task<WelrivikCityDTO?> GetById(long id, long currentUserId);
    Task<WelrivikCitySaveResult> Save(SaveWelrivikCityRequest req, long currentUserId);
    Task<bool> Toggle(long id, long currentUserId);
    Task<bool> Delete(long id, long currentUserId);
    Task<List<AirportByCityDTO>> AirportsByCity(string city, long currentUserId);
}

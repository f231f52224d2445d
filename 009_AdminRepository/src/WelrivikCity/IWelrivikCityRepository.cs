/*
 * Manages adviser cities with active filtering and delete-or-disable, and looks up airports for a
 * city name.
 */
using Admin.DTO;

namespace Admin.Repository.WelrivikCity;

public interface IWelrivikCityRepository
{
    Task<List<WelrivikCityDTO>> GetList(bool onlyActive);
    Task<WelrivikCityDTO?> GetById(long id);
    Task<int> Save(SaveWelrivikCityRequest req);
    Task<int> Delete(long id, bool onlyDisable);
    /// <summary>
    /// Takes a city as a string, not a city id.
    /// </summary>
    Task<List<AirportByCityDTO>> AirportsByCity(string city);
}

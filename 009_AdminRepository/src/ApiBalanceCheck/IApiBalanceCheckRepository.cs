/*
 * Supplies the flight API choices used by the balance-check screen, with one entry per API.
 */
using Admin.DTO;

namespace Admin.Repository.ApiBalanceCheck;

public interface IApiBalanceCheckRepository
{
    /// <summary>
    /// Suppliers for the dropdown — flight concept only (PropertyTypeId=0, PropertyId=0, ApiType=200),
    /// grouped by API so each API appears once even if it has multiple credential rows.
    /// </summary>
    Task<List<ApiOptionDTO>> GetFlightApis();
}

/*
 * Handles airline records keyed by airline code. It offers a paged list with an optional code
 * prefix, a fetch, a save that returns a success flag with an error message, and a delete.
 */
using Admin.DTO;
using Admin.Models.Common;

namespace Admin.Services.AirlineManagement;

/// <summary>
/// Airline Management — v12 Blazor.
/// </summary>
public interface IAirlineManagementService
{
    /// <summary>
    /// Paginated list. Optional prefix filter on airline_code (non-B2B only).
    /// </summary>
    Task<PagedResponse<AirlineItemDTO>> ListPaged(string? codePrefix, int page, int pageSize);

    /// <summary>
    /// Nullable result, so callers must handle a code with no airline.
    /// </summary>
    Task<AirlineItemDTO?> GetByCode(string code);

    /// <summary>
    /// Save airline — create or edit. Returns (success, errorMessage).
    /// </summary>
    Task<(bool IsSuccess, string? Message)> Save(AirlineSaveRequest req, long currentUserId);

    Task<bool> Delete(string code, long currentUserId);
}

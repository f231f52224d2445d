/*
 * Handles airport records keyed by a long id. It offers a paged list, a fetch, a save that returns
 * success plus error text, a delete, and a synchronous re-index call that takes only the acting
 * user's id.
 */
using Admin.DTO;
using Admin.Models.Common;

namespace Admin.Services.AirportManagement;

/// <summary>Airport Management — v12 Blazor.</summary>
public interface IAirportManagementService
{
    Task<PagedResponse<AirportItemDTO>> ListPaged(string? codePrefix, int page, int pageSize);
    Task<AirportItemDTO?> GetById(long id);
    Task<(bool IsSuccess, string? Message)> Save(AirportSaveRequest req, long currentUserId, string username);
    Task<bool> Delete(long id, long currentUserId);
    /// <summary>Re-index airports in Elasticsearch after Save.</summary>
    bool UpdateElastic(long currentUserId);
}

/*
 * Normalises and validates airport input before handing it to the repository, and wraps paged
 * reads in a PagedResponse. Save rejects a missing body, a blank code or a blank name with a
 * message, writes the normalised code back onto the request and then saves it. A positive
 * repository status means success.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Repository.AirportManagement;
using Microsoft.Extensions.Logging;

namespace Admin.Services.AirportManagement;

/// <summary>
/// Business-logic layer over <see cref="IAirportManagementRepository"/>. Handles
/// input normalisation (trim, upper-case code), validation, and the Elastic
/// push request.
/// </summary>
public class AirportManagementService : IAirportManagementService
{
    private IAirportManagementRepository _repository;
    private ILogger<AirportManagementService> _logger;

    public AirportManagementService(IAirportManagementRepository repository, ILogger<AirportManagementService> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    public async Task<PagedResponse<AirportItemDTO>> ListPaged(string? codePrefix, int page, int pageSize)
    {
        (List<AirportItemDTO>? rows, int total) = await _repository.ListPaged(codePrefix, page, pageSize);
        // The repository has already received the raw page and pageSize, and only the values
        // echoed in the response are clamped: page 0 becomes 1, and pageSize 0 or 500 becomes 25.
        int safePage = page < 1 ? 1 : page;
        int safeSize = (pageSize < 1 || pageSize > 200) ? 25 : pageSize;
        return new PagedResponse<AirportItemDTO> { Items = rows, Page = safePage, PageSize = safeSize, Total = total };
    }

    public async Task<AirportItemDTO?> GetById(long id)
        => await _repository.GetById(id);

    public async Task<(bool IsSuccess, string? Message)> Save(AirportSaveRequest req, long currentUserId, string username)
    {
        if (req == null)
            return (false, "Request body is missing");

        // The code is checked after trimming, so " jfk " becomes "JFK" and whitespace-only input
        // counts as missing.
        string code = (req.Code ?? string.Empty).Trim().ToUpperInvariant();
        if (string.IsNullOrEmpty(code))
            return (false, "Airport code is required");
        if (string.IsNullOrWhiteSpace(req.Name))
            return (false, "Airport name is required");

        req.Code = code;
        // A null username is passed on as an empty string.
        int status = await _repository.Save(req, username ?? string.Empty);
        return status > 0 ? (true, null) : (false, "Airport save failed");
    }

    public async Task<bool> Delete(long id, long currentUserId)
        => id > 0 && await _repository.Delete(id) > 0;

    /// <summary>
    /// Stub: logs the request and reports success without pushing anything.
    /// </summary>
    public bool UpdateElastic(long currentUserId)
    {
        _logger.LogInformation("Airport → Elastic push requested (no-op stub)");
        return true;
    }
}

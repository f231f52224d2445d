/*
 * Validates airline input, blocks duplicate codes on insert, and forwards reads, saves and deletes
 * to the repository. Save runs its checks in order and returns the first failing message: missing
 * body, blank code after trimming and upper-casing, blank name, then an existing code when ID is
 * 0. The normalised code is written back onto the request, so the duplicate check and the save use
 * the same value.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Repository.AirlineManagement;
using Microsoft.Extensions.Logging;

namespace Admin.Services.AirlineManagement;

/// <summary>
/// Business-logic layer over <see cref="IAirlineManagementRepository"/>. Holds
/// the save validation: empty code, empty name, and pre-existing code on insert.
/// </summary>
public class AirlineManagementService : IAirlineManagementService
{
    private IAirlineManagementRepository _repository;

    public AirlineManagementService(IAirlineManagementRepository repository, ILogger<AirlineManagementService> logger)
    {
        _repository = repository;
    }

    public async Task<PagedResponse<AirlineItemDTO>> ListPaged(string? codePrefix, int page, int pageSize)
    {
        (List<AirlineItemDTO>? rows, int total) = await _repository.ListPaged(codePrefix, page, pageSize);
        // Clamping applies only to the Page and PageSize reported back, because the repository has
        // already received the raw arguments.
        int safePage = page < 1 ? 1 : page;
        int safeSize = (pageSize < 1 || pageSize > 200) ? 25 : pageSize;
        return new PagedResponse<AirlineItemDTO> { Items = rows, Page = safePage, PageSize = safeSize, Total = total };
    }

    public async Task<AirlineItemDTO?> GetByCode(string code)
        => await _repository.GetByCode(code);

    public async Task<(bool IsSuccess, string? Message)> Save(AirlineSaveRequest req, long currentUserId)
    {
        if (req == null)
            return (false, "Request body is missing");

        string code = (req.Code ?? string.Empty).Trim().ToUpperInvariant();
        if (string.IsNullOrEmpty(code))
            return (false, "Airline code is required");
        if (string.IsNullOrWhiteSpace(req.Name))
            return (false, "Airline name is required");

        req.Code = code;

        // Insert path — guard against duplicates. Edit path naturally updates.
        if (req.ID == 0 && await _repository.ExistsByCode(code))
            return (false, "Airline already exists");

        int status = await _repository.Save(req);
        return status > 0 ? (true, null) : (false, "Airline save failed");
    }

    public async Task<bool> Delete(string code, long currentUserId)
        => !string.IsNullOrWhiteSpace(code) && await _repository.Delete(code) > 0;
}

using Admin.DTO;

namespace Admin.Repository.AirlineManagement;

/// <summary>
/// Pages through airlines by code prefix and reads, checks, saves or deletes an airline keyed by
/// code.
/// </summary>
public interface IAirlineManagementRepository
{
    /// <summary>
    /// Returns the page of items together with the total count of matches for paging controls.
    /// </summary>
    Task<(List<AirlineItemDTO> Rows, int Total)> ListPaged(string codePrefix, int page, int pageSize);
    Task<AirlineItemDTO?> GetByCode(string code);
    Task<bool> ExistsByCode(string code);
    Task<int> Save(AirlineSaveRequest req);
    Task<int> Delete(string code);
}

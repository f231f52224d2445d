/*
 * Lists, fetches, saves and deletes insurance plan configurations through the repository. It
 * passes the user name along for saves and deletes, and converts affected-row counts to
 * true/false.
 */
using Admin.DTO;
using Admin.Repository.InsurancePlanConfig;
using Microsoft.Extensions.Logging;

namespace Admin.Services.InsurancePlanConfig;

public class InsurancePlanConfigService : IInsurancePlanConfigService
{
    private readonly IInsurancePlanConfigRepository _repository;

    public InsurancePlanConfigService(IInsurancePlanConfigRepository repository, ILogger<InsurancePlanConfigService> logger)
    {
        _repository = repository;
    }

    public async Task<List<InsurancePlanConfigItemDTO>> List()
        => await _repository.List();

    /// <summary>
    /// Returns a list, not a single item. A non-positive id gives an empty list rather than null,
    /// so callers can always enumerate the result.
    /// </summary>
    public async Task<List<InsurancePlanConfigItemDTO>> GetById(long id)
        => id > 0 ? await _repository.GetById(id) : new List<InsurancePlanConfigItemDTO>();

    public async Task<bool> Save(InsurancePlanConfigSaveRequest req, long currentUserId, string? userName)
    {
        if (req is null) return false;
        // Country is the only field checked, and blank or whitespace counts as missing.
        if (string.IsNullOrWhiteSpace(req.Country)) return false;

        var affected = await _repository.Save(req, userName);
        return affected > 0;
    }

    public async Task<bool> Delete(long id, long currentUserId, string? userName)
    {
        if (id <= 0) return false;
        var affected = await _repository.Delete(id, userName);
        return affected > 0;
    }
}

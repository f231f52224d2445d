/*
 * Wraps the tax-definition repository with light validation and error handling. Save requires Code
 * and Title and fills in a default Tax_Type before the write. The repository's return value then
 * serves as both the success test and the id. Read failures become an empty list or null, and
 * write failures become false or a failed result, all logged.
 */
using Admin.DTO;
using Admin.Repository.TaxDefinition;
using Microsoft.Extensions.Logging;

namespace Admin.Services.TaxDefinition;

/// <summary>
/// List/get/save(create or update)/delete for the Tax Definition master. Repository
/// failures are logged and turned into empty or failed results.
/// </summary>
public class TaxDefinitionService : ITaxDefinitionService
{
    private readonly ITaxDefinitionRepository _repository;
    private readonly ILogger<TaxDefinitionService> _logger;

    public TaxDefinitionService(ITaxDefinitionRepository repository, ILogger<TaxDefinitionService> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    public async Task<List<TaxDefinitionRow>> GetAll(long currentUserId)
    {
        try
        {
            return await _repository.GetAll();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Tax definition list failed for user {Uid}", currentUserId);
            return new List<TaxDefinitionRow>();
        }
    }

    public async Task<TaxDefinitionRow> GetById(long id)
    {
        try
        {
            return await _repository.GetById(id);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Tax definition GetById {Id} failed", id);
            return null;
        }
    }

    public async Task<TaxDefinitionSaveResult> Save(SaveTaxDefinitionRequest req, long currentUserId, string userName)
    {
        // Code is checked before Title, so a request missing both gets only the Code message.
        if (string.IsNullOrWhiteSpace(req.Code))
        {
            return new TaxDefinitionSaveResult { Success = false, Message = "Code is required" };
        }
        if (string.IsNullOrWhiteSpace(req.Title))
        {
            return new TaxDefinitionSaveResult { Success = false, Message = "Title is required" };
        }
        // A null, empty or whitespace Tax_Type is replaced in the caller's own request object, so
        // the default is still there after Save returns.
        if (string.IsNullOrWhiteSpace(req.Tax_Type))
        {
            // Default to "Output Tax" instead of failing when the caller omits it.
            req.Tax_Type = "Output Tax";
        }

        try
        {
            // A positive return is taken as success and reported as the Id, for example 17 gives
            // Id 17.
            long savedId = await _repository.Save(req, userName);
            return savedId > 0
                ? new TaxDefinitionSaveResult { Success = true, Id = savedId, Message = req.Id > 0 ? "Updated successfully" : "Saved successfully" }
                : new TaxDefinitionSaveResult { Success = false, Message = "Save failed" };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Save tax definition failed for user {Uid}", currentUserId);
            return new TaxDefinitionSaveResult { Success = false, Message = "Error occurred while saving" };
        }
    }

    public async Task<bool> Delete(long id, long currentUserId, string userName)
    {
        try
        {
            // Success means at least one row was affected; the user name is passed down and the
            // user id is only logged.
            int rows = await _repository.Delete(id, userName);
            return rows > 0;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Delete tax definition {Id} failed for user {Uid}", id, currentUserId);
            return false;
        }
    }
}

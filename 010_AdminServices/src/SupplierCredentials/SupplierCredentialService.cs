/*
 * Reads and writes supplier credential sets, each identified by a HapId and stored as key/value
 * rows plus branch links. Key picker options are loaded once from ISupplierKeysSource and served
 * from memory, while everything else goes through the credential and lookup repositories.
 * GetByHapId folds the stored rows into one detail object. Save does the reverse: it allocates a
 * HapId when needed, writes the Credential Name and Company rows ahead of the caller's key/values,
 * and then saves the branch links.
 */
using Admin.DTO;
using Admin.Repository.Lookup;
using Admin.Repository.SupplierCredentials;
using Microsoft.Extensions.Logging;

namespace Admin.Services.SupplierCredentials;

/// <summary>
/// Input to Save. Branches and KeyValues start as empty lists, and an empty Branches list fails
/// validation.
/// </summary>
public class SupplierCredentialSaveInputs
{
    public int HapId { get; set; }
    public int CompanyId { get; set; }
    public int ApiId { get; set; }
    public string CredentialName { get; set; }
    public List<int> Branches { get; set; } = new List<int>();
    public List<SupplierKeyValueInput> KeyValues { get; set; } = new List<SupplierKeyValueInput>();
}

/// <summary>
/// One key/value row sent to Save. Id and Flag are copied unchanged into the repository DTO, and
/// the two rows Save adds itself use Id 0 and Flag 0.
/// </summary>
public class SupplierKeyValueInput
{
    public int Id { get; set; }
    public string Key { get; set; }
    public string Value { get; set; }
    public int Flag { get; set; }
}

/// <summary>
/// Outcome of Save. On failure HapId stays 0 and Message holds the first error.
/// </summary>
public class SupplierCredentialSaveResult
{
    public bool Success { get; set; }
    public int HapId { get; set; }
    public string Message { get; set; }
}

/// <summary>
/// Supplier credential set management. Key picker options come from
/// <see cref="ISupplierKeysSource"/> (XML-backed); every other read/write
/// delegates to the credential and lookup repositories.
/// </summary>
public class SupplierCredentialService : ISupplierCredentialService
{
    private readonly ISupplierCredentialRepository _supplierCredentialRepository;
    private readonly ILookupRepository _lookupRepository;
    private readonly ILogger<SupplierCredentialService> _logger;
    private readonly Dictionary<int, List<SupplierApiKeyOption>> _keysByApi;

    public SupplierCredentialService(
        ISupplierCredentialRepository supplierCredentialRepository,
        ILookupRepository lookupRepository,
        ILogger<SupplierCredentialService> logger,
        ISupplierKeysSource keysSource)
    {
        _supplierCredentialRepository = supplierCredentialRepository;
        _lookupRepository = lookupRepository;
        _logger = logger;
        _keysByApi = keysSource.Load();
    }

    public List<SupplierApiKeyOption> GetKeys(int apiId)
    {
        if (apiId <= 0)
            return new List<SupplierApiKeyOption>();
        // The cached list itself is returned, so a caller's changes are seen by later calls;
        // unknown or non-positive ids get a fresh empty list.
        return _keysByApi.TryGetValue(apiId, out List<SupplierApiKeyOption>? keys)
            ? keys!
            : new List<SupplierApiKeyOption>();
    }

    public async Task<List<SupplierPccOption>> GetPccs(int transactionTypeId, int apiId)
        => await _supplierCredentialRepository.GetPccs(transactionTypeId, apiId);

    /// <summary>
    /// A positive transactionTypeId means one repository query. Otherwise every positive
    /// transaction type is queried, the first row per HapId is kept, and the result is sorted by
    /// HapId descending. For example, if type 1 returns 5 and 3 and type 2 returns 3 and 7, the
    /// result is 7, 5, 3.
    /// </summary>
    public async Task<List<SupplierCredentialListItemDTO>> List(int apiId, int transactionTypeId, int hapId)
    {
        if (transactionTypeId > 0)
            return await _supplierCredentialRepository.List(apiId, transactionTypeId, hapId);

        List<TransactionTypeOption> transactionTypes;
        try
        {
            transactionTypes = await _lookupRepository.GetTransactionTypes();
        }
        catch (Exception ex)
        {
            // A failed transaction-type lookup is logged and yields an empty list rather than an
            // exception.
            _logger.LogWarning(ex, "GetTransactionTypes failed while building the unfiltered credentials list");
            return new List<SupplierCredentialListItemDTO>();
        }

        HashSet<int> seen = new HashSet<int>();
        List<SupplierCredentialListItemDTO> union = new List<SupplierCredentialListItemDTO>();
        foreach (TransactionTypeOption type in transactionTypes)
        {
            if (type.TransactionTypeId <= 0) continue;
            List<SupplierCredentialListItemDTO> rows = await _supplierCredentialRepository
                .List(apiId, type.TransactionTypeId, hapId);
            foreach (SupplierCredentialListItemDTO row in rows)
            {
                if (seen.Add(row.HapId))
                    union.Add(row);
            }
        }
        return union.OrderByDescending(r => r.HapId).ToList();
    }

    public async Task<SupplierCredentialDetailDTO> GetByHapId(int hapId)
    {
        List<SupplierKeyValueRowDTO> rows = await _supplierCredentialRepository.GetCredentialsByHapId(hapId);
        if (rows.Count == 0)
            return null;

        SupplierCredentialDetailDTO detail = new SupplierCredentialDetailDTO
        {
            HapId = hapId,
            APIId = rows[0].APIId,
        };

        Dictionary<int, string> branches = new Dictionary<int, string>();
        foreach (SupplierKeyValueRowDTO row in rows)
        {
            if (row.BranchId > 0 && !branches.ContainsKey(row.BranchId))
                branches[row.BranchId] = row.BranchName;

            switch (row.Key)
            {
                case "Company":
                    // A Company value that does not parse leaves CompanyId at its default.
                    if (int.TryParse(row.Value, out int company))
                        detail.CompanyId = company;
                    break;
                case "Credential Name":
                    detail.CredentialName = row.Value;
                    break;
                default:
                    // Token keys are left out of the editable list: SecurityToken and
                    // TokenCreationTime are matched exactly and the rest case-insensitively. A
                    // CredentialID already added is skipped, and each kept row gets Flag 1.
                    if (row.Key != "SecurityToken"
                        && row.Key != "TokenCreationTime"
                        && !string.Equals(row.Key, "token", StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(row.Key, "expires", StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(row.Key, "token expires", StringComparison.OrdinalIgnoreCase)
                        && !detail.KeyValues.Any(kv => kv.Id == row.CredentialID))
                    {
                        detail.KeyValues.Add(new SupplierKeyValueDTO
                        {
                            Id = row.CredentialID,
                            Key = row.Key,
                            Value = row.Value,
                            Flag = 1,
                        });
                    }
                    break;
            }
        }

        detail.Branches = branches.Select(kv => new SupplierBranchRef
        {
            BranchId = kv.Key,
            BranchName = kv.Value,
        }).ToList();

        return detail;
    }

    public async Task<SupplierCredentialSaveResult> Save(SupplierCredentialSaveInputs input)
    {
        // The checks run in order and return the first failure: company, API, credential name,
        // then at least one branch.
        if (input.CompanyId <= 0)
            return Fail("Company is required");
        if (input.ApiId <= 0)
            return Fail("API is required");
        if (string.IsNullOrWhiteSpace(input.CredentialName))
            return Fail("Credential Name is required");
        if (input.Branches.Count == 0)
            return Fail("At least one branch is required");

        int hapId = input.HapId;
        if (hapId <= 0)
        {
            // A HapId of zero or below means a new set. The repository supplies the next id, and a
            // non-positive reply stops the save.
            hapId = await _supplierCredentialRepository.GetNextHapId();
            if (hapId <= 0)
                return Fail("Failed to allocate a new Hap id");
        }

        // Credential Name and Company are written as ordinary key rows ahead of the caller's rows,
        // which is how GetByHapId later finds them by key.
        List<SupplierKeyValueInput> rows = new List<SupplierKeyValueInput>
        {
            new SupplierKeyValueInput { Key = "Credential Name", Value = input.CredentialName, Flag = 0 },
            new SupplierKeyValueInput { Key = "Company", Value = input.CompanyId.ToString(), Flag = 0 },
        };
        rows.AddRange(input.KeyValues);

        foreach (SupplierKeyValueInput row in rows)
        {
            SupplierKeyValueSaveDTO dto = new SupplierKeyValueSaveDTO
            {
                Id = row.Id,
                Key = row.Key,
                Value = row.Value,
                APIId = input.ApiId,
                HapId = hapId,
                Flag = row.Flag,
            };
            int status = await _supplierCredentialRepository.SaveCredentialRow(dto, 1);
            // The first negative status stops the loop. Rows already written in this call are not
            // undone here, and the branch links are not saved.
            if (status < 0)
            {
                _logger.LogWarning("SaveAPICredentails returned -1 for HapId={HapId} Key={Key}", hapId, row.Key);
                return Fail($"Failed to save key '{row.Key}'");
            }
        }

        // Duplicate branch ids are dropped and a trailing comma is appended, so branches 3, 5, 3
        // become "3,5,".
        string branchesCsv = string.Join(",", input.Branches.Distinct()) + ",";
        int branchStatus = await _supplierCredentialRepository.SaveBranchHaps(hapId, branchesCsv);
        if (branchStatus < 0)
            return Fail("Failed to save branch assignments");

        return new SupplierCredentialSaveResult
        {
            Success = true,
            HapId = hapId,
            Message = "Saved",
        };
    }

    public async Task<int> ToggleStatus(int hapId)
        => await _supplierCredentialRepository.ToggleStatus(hapId);

    private static SupplierCredentialSaveResult Fail(string message)
    {
        return new SupplierCredentialSaveResult
        {
            Success = false,
            Message = message,
        };
    }
}

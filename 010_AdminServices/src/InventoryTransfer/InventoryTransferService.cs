/*
 * Wraps the transfer-contract repositories for the admin screens. List, load, validate-and-save,
 * toggle, delete and copy calls pass straight to the contract repository. Every exception is
 * logged and turned into an empty list, null, false, zero or a failed result instead of being
 * thrown. Save checks required fields before the repository is touched, so a rejected contract
 * never reaches storage. GetBootstrapLookups builds one DTO for a screen by querying the branch,
 * supplier, lookup and masters repositories in turn, each in its own try block, and then adds
 * option lists fixed in code. The class holds nothing between calls beyond its injected
 * dependencies, so its methods need no particular call order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.InventoryTransfer;
using Admin.Repository.IATABranch;
using Admin.Repository.InventorySupplier;
using Admin.Repository.Lookup;
using Admin.Repository.TransferMasters;
using Microsoft.Extensions.Logging;

namespace Admin.Services.InventoryTransfer;

/// <summary>
/// Each constructor parameter is copied into a readonly field, and nothing else is stored between
/// calls.
/// </summary>
public class InventoryTransferService(
    IInventoryTransferRepository inventoryTransferRepository,
    ITransferMastersRepository transferMastersRepository,
    ILookupRepository lookupRepository,
    IIATABranchRepository iataBranchRepository,
    IInventorySupplierRepository inventorySupplierRepository,
    ILogger<InventoryTransferService> logger) : IInventoryTransferService
{
    private readonly IInventoryTransferRepository _repo = inventoryTransferRepository;
    private readonly ITransferMastersRepository _mastersRepo = transferMastersRepository;
    private readonly ILookupRepository _lookupRepo = lookupRepository;
    private readonly IIATABranchRepository _branchRepo = iataBranchRepository;
    private readonly IInventorySupplierRepository _supplierRepo = inventorySupplierRepository;
    private readonly ILogger<InventoryTransferService> _logger = logger;

    public async Task<List<InventoryTransferDTO>> GetList(InventoryTransferFilter f)
    {
        // Any repository exception yields an empty list, so a caller cannot tell a failed query
        // from a filter with no matches.
        try { return await _repo.GetList(f); }
        catch (System.Exception ex) { _logger.LogError(ex, "Transfer list"); return []; }
    }

    public async Task<InventoryTransferDTO> GetById(long id)
    {
        // Null comes back both when the repository throws and when it returns null itself, so
        // callers must null-check the result.
        try { return await _repo.GetById(id); }
        catch (System.Exception ex) { _logger.LogError(ex, "Transfer getById {Id}", id); return null; }
    }

    public async Task<InventoryTransferSaveResult> Save(InventoryTransferDTO dto, int? userId, int? iataBranchId)
    {
        // Checks run in this order and the first failure wins: a contract with a blank name and
        // SupplierId 0 gets only "Contract name is required". Ids of zero or below count as
        // missing.
        if (string.IsNullOrWhiteSpace(dto.TransferContractName)) return Fail("Contract name is required");
        if (string.IsNullOrWhiteSpace(dto.TransferName)) return Fail("Transfer name is required");
        if (string.IsNullOrWhiteSpace(dto.TransferCurrency)) return Fail("Currency is required");
        if (dto.SupplierId <= 0) return Fail("Supplier is required");
        if (dto.ProductTypeId <= 0) return Fail("Product type is required");
        if (dto.VehicleTypeId <= 0) return Fail("Vehicle type is required");

        // A new contract (id 0) is always saved as active; for an existing one the IsActive value
        // sent by the caller is kept.
        if (dto.ITransferMasterId == 0) dto.IsActive = true;

        try
        {
            // The branch passed by the caller takes precedence; the DTO's own IATABranchId is used
            // only when iataBranchId is null.
            var newId = await _repo.Save(dto, userId, iataBranchId ?? dto.IATABranchId, null, null);
            // A non-positive id from the repository is treated as failure even when no exception
            // was thrown.
            if (newId <= 0) return Fail("Save failed");
            // The message follows the incoming id, not the returned one: ITransferMasterId 0 gives
            // "Saved", 42 gives "Updated".
            return new InventoryTransferSaveResult
            {
                Success = true,
                Id = newId,
                Message = dto.ITransferMasterId > 0 ? "Updated" : "Saved"
            };
        }
        catch (System.Exception ex)
        { _logger.LogError(ex, "Save transfer"); return Fail("Error occurred while saving"); }
    }

    public async Task<bool> Toggle(long id)
    {
        // Toggle goes through the repository's Delete with the flag set to true, while Delete
        // passes false; both return true only when the repository reports a positive result.
        try { return (await _repo.Delete(id, true)) > 0; }
        catch (System.Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
    }

    public async Task<bool> Delete(long id)
    {
        try { return (await _repo.Delete(id, false)) > 0; }
        catch (System.Exception ex) { _logger.LogError(ex, "Delete"); return false; }
    }

    public async Task<long> Duplicate(long id)
    {
        // Returns the repository's id for the copy, or 0 when it throws, so 0 signals failure.
        try { return await _repo.Duplicate(id); }
        catch (System.Exception ex) { _logger.LogError(ex, "Duplicate"); return 0; }
    }

    public async Task<InventoryTransferLookupsDTO> GetBootstrapLookups(int? userIataBranchId, bool isSuperAdmin)
    {
        // A null branch id is reported to the screen as 0.
        var dto = new InventoryTransferLookupsDTO { CurrentUserIATABranchId = userIataBranchId ?? 0 };

        // Branches: all for SuperAdmin; otherwise only the user's own branch.
        try
        {
            if (isSuperAdmin)
            {
                var branches = await _branchRepo.GetByCompanyId(-1);
                // The super-admin branch list is sorted by branch name after mapping.
                dto.Branches = [.. branches
                    .Select(b => new BranchDTO
                    {
                        IATABranchId = b.IATABranchId,
                        BranchName = b.BranchName,
                        CompanyId = b.CompanyId
                    })
                    .OrderBy(b => b.BranchName)];
            }
            else if (userIataBranchId.HasValue && userIataBranchId.Value > 0)
            {
                // When no branch is found, the list is left as the DTO created it.
                var one = await _branchRepo.GetIATAbranchesWithID(userIataBranchId.Value);
                if (one != null)
                    dto.Branches.Add(new BranchDTO
                    {
                        IATABranchId = one.IATABranchId,
                        BranchName = one.BranchName,
                        CompanyId = one.CompanyId
                    });
            }
        }
        catch (System.Exception ex) { _logger.LogError(ex, "Branches lookup failed"); }

        // Suppliers
        try
        {
            // Only active suppliers are offered; the second argument -1 is the same value
            // InventorySupplierService.GetList passes when no positive contract creator is given.
            dto.Suppliers = [.. (await _supplierRepo.GetList(new InventorySupplierFilter { OnlyActive = true }, -1))
                .Select(s => new SupplierOptionDTO
                {
                    SupplierManagementId = s.SupplierManagementId,
                    SupplierCompanyName = s.SupplierCompanyName
                })];
        }
        catch (System.Exception ex) { _logger.LogError(ex, "Suppliers lookup failed"); }

        // Currencies
        try { dto.Currencies = await _lookupRepo.GetCurrencies(); }
        catch (System.Exception ex) { _logger.LogError(ex, "Currencies lookup failed"); }

        // Transport cities
        try
        {
            // Each masters query below is mapped to a small id/name shape. Vehicles, vehicle
            // types, product types and service types are requested with active set to true. A
            // failure in one query leaves that list at its default while the rest still load.
            var cities = await _mastersRepo.GetCities(true, null, null, null);
            dto.Cities = [.. cities.Select(c => new TransferCityLookup
            {
                Id = c.Id,
                CityCode = c.CityCode,
                CityName = c.CityName,
                CountryCode = c.CountryCode
            })];
        }
        catch (System.Exception ex) { _logger.LogError(ex, "Cities lookup failed"); }

        // Vehicles
        try
        {
            var vehicles = await _mastersRepo.GetVehicles(onlyActive: true);
            dto.Vehicles = [.. vehicles.Select(v => new TransferVehicleLookup
            {
                Id = v.TransferVehicleMasterId,
                Name = v.TransferVehicleName,
                PaxNumber = v.PaxNumber
            })];
        }
        catch (System.Exception ex) { _logger.LogError(ex, "Vehicles lookup failed"); }

        // Vehicle types
        try
        {
            var types = await _mastersRepo.GetVehicleTypes(onlyActive: true);
            dto.VehicleTypes = [.. types.Select(v => new TransferLookupOption
            {
                Id = v.VehicleTypeMasterId,
                Name = v.VehicleTypeName
            })];
        }
        catch (System.Exception ex) { _logger.LogError(ex, "VehicleTypes lookup failed"); }

        // Product types
        try
        {
            var types = await _mastersRepo.GetProductTypes(onlyActive: true);
            dto.ProductTypes = [.. types.Select(p => new TransferLookupOption
            {
                Id = p.IProductTypeId,
                Name = p.IProductTypeName
            })];
        }
        catch (System.Exception ex) { _logger.LogError(ex, "ProductTypes lookup failed"); }

        // Service types
        try
        {
            var svcTypes = await _mastersRepo.GetServiceTypes(onlyActive: true);
            dto.ServiceTypes = [.. svcTypes.Select(s => new TransferLookupOption
            {
                Id = s.IServiceTypeId,
                Name = s.IServiceTypeName
            })];
        }
        catch (System.Exception ex) { _logger.LogError(ex, "ServiceTypes lookup failed"); }

        // These option lists are fixed in code and always filled, even when every database lookup
        // above failed; package values start at 2, not 1.
        dto.PackageTypes =
        [
            new TransferEnumOption { Value=2, Label="B2C" },
            new TransferEnumOption { Value=3, Label="B2B" },
            new TransferEnumOption { Value=4, Label="B2E" },
        ];
        // Days are numbered 1 for Sunday through 7 for Saturday.
        dto.WeekDays =
        [
            new TransferEnumOption { Value=1, Label="Sunday" },
            new TransferEnumOption { Value=2, Label="Monday" },
            new TransferEnumOption { Value=3, Label="Tuesday" },
            new TransferEnumOption { Value=4, Label="Wednesday" },
            new TransferEnumOption { Value=5, Label="Thursday" },
            new TransferEnumOption { Value=6, Label="Friday" },
            new TransferEnumOption { Value=7, Label="Saturday" },
        ];
        dto.RateTypes =
        [
            new TransferEnumOption { Value=1, Label="Percentage" },
            new TransferEnumOption { Value=2, Label="Amount" },
        ];
        dto.TransferTypes =
        [
            new TransferEnumOption { Value=1, Label="Airport-Hotel" },
            new TransferEnumOption { Value=2, Label="Hotel-Airport" },
            new TransferEnumOption { Value=3, Label="City Tour" },
        ];

        return dto;
    }

    /// <summary>
    /// Builds a failed result carrying only the message; Id stays at its default.
    /// </summary>
    private static InventoryTransferSaveResult Fail(string msg)
        => new() { Success = false, Message = msg };
}

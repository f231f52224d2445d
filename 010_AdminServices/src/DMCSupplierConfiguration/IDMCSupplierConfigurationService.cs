/*
 * Manages DMC supplier rules keyed by an int id with list, fetch, save and delete calls. Writes
 * take the acting user's id and return a bool.
 */
using Admin.DTO;

namespace Admin.Services.DMCSupplierConfiguration;

/// <summary>
/// DMC Supplier Configuration — rules mapping a DMC to supplier + time limit.
/// Backed by ssp_DMCSupplier_Configuration_Create / Edit.
/// </summary>
public interface IDMCSupplierConfigurationService
{
    Task<List<DMCSupplierConfigurationItemDTO>> List();
    Task<DMCSupplierConfigurationItemDTO?> GetById(int id);
    Task<bool> Save(DMCSupplierConfigurationSaveRequest req, long currentUserId);
    Task<bool> Delete(int id, long currentUserId);
}

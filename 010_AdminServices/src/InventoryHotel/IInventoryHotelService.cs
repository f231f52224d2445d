/*
 * Contract for inventory hotel information: filtered list, get, save with the current user name,
 * toggle and delete, bootstrap lookups scoped by branch and super-admin flag, and supplier options
 * for hotels.
 */
using Admin.DTO;

namespace Admin.Services.InventoryHotel;

public interface IInventoryHotelService
{
    Task<List<InventoryHotelInformationDTO>> GetList(InventoryHotelFilter filter);
    Task<InventoryHotelInformationDTO?> GetById(long id);
    Task<InventoryHotelSaveResult> Save(SaveInventoryHotelRequest req, string currentUserName);
    Task<bool> Toggle(long id);
    Task<bool> Delete(long id);
    Task<InventoryHotelLookupsDTO> GetBootstrapLookups(int? userIataBranchId, bool isSuperAdmin);
    Task<List<SupplierOptionDTO>> GetSuppliersForHotel();
}

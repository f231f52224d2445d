/*
 * Declares the Admin.DTO.Filters namespace that the transport tabs repository imports. It holds no
 * types: the list filters (InventoryHotelFilter, InventoryTransferFilter, InventorySupplierFilter
 * and the like) live in Admin.DTO itself, where their callers name them.
 */
namespace Admin.DTO.Filters
{
}

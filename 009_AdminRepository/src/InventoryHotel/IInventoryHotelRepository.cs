/*
 * Inventory hotel information contract: a filtered list, load, save with a creator name returning
 * a long, and delete with an onlyDisable flag.
 */
using Admin.DTO;
namespace Admin.Repository.InventoryHotel;
public interface IInventoryHotelRepository
{
    Task<List<InventoryHotelInformationDTO>> GetList(InventoryHotelFilter filter);
    Task<InventoryHotelInformationDTO?> GetById(long id);
    Task<long> Save(InventoryHotelInformationDTO dto, string createdByUser);
    Task<int> Delete(long id, bool onlyDisable);
}

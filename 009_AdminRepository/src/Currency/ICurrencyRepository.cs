/*
 * Lists currencies by display flag or for a branch, fetches by id, saves, and toggles display
 * status.
 */
using Admin.DTO;

namespace Admin.Repository.Currency;

public interface ICurrencyRepository
{
    /// <summary>
    /// isDisplay is an int filter, not a bool.
    /// </summary>
    Task<List<CurrencyDTO>> GetByDisplay(int isDisplay);
    Task<List<CurrencyDTO>> GetAllForBranch(int iataBranchId);
    Task<CurrencyDTO?> GetById(int currencyMainId);
    Task<int> Save(CurrencyDTO currency);                          // 0 insert, >0 update
    Task<int> ToggleDisplayStatus(int currencyMainId);
}

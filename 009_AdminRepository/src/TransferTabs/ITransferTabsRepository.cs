/*
 * Declares the tabs that hang off one transfer master: routes, prices, supplements, stop sales,
 * cancellations, images and waiting charges. Each tab is listed by its transfer master id and
 * saved through a DTO that also serves as the read shape, with saves returning a long. Deletes act
 * on the tab row's own id rather than the master id.
 */
using Admin.DTO;

namespace Admin.Repository.TransferTabs;

public interface ITransferTabsRepository
{
    // ---------------------------------------------------------------- Route
    Task<List<TransferRouteDTO>> GetRoutes(long transferMasterId, bool onlyActive);
    /// <summary>
    /// No master id is passed to the save, so any link to the transfer master must travel inside
    /// the DTO.
    /// </summary>
    Task<long> SaveRoute(TransferRouteDTO dto);
    Task<int> DeleteRoute(long id, bool onlyDisable);

    // ------------------------------------------------------- Transfer Price
    Task<List<TransferPriceDTO>> GetPrices(long transferMasterId, bool onlyActive);
    Task<long> SavePrice(TransferPriceDTO dto);
    /// <summary>
    /// onlyDisable picks between the implementation's two delete modes, and every tab except images
    /// repeats it.
    /// </summary>
    Task<int> DeletePrice(long id, bool onlyDisable);

    // ----------------------------------------------------------- Supplement
    Task<List<TransferSupplementDTO>> GetSupplements(long transferMasterId, bool onlyActive);
    Task<long> SaveSupplement(TransferSupplementDTO dto);
    Task<int> DeleteSupplement(long id, bool onlyDisable);

    // --------------------------------------------------------- Stop Sales
    Task<List<TransferStopSalesDTO>> GetStopSales(long transferMasterId, bool onlyActive);
    Task<long> SaveStopSales(TransferStopSalesDTO dto);
    Task<int> DeleteStopSales(long id, bool onlyDisable);

    // ------------------------------------------------------- Cancellation
    Task<List<TransferCancellationDTO>> GetCancellations(long transferMasterId, bool onlyActive);
    Task<long> SaveCancellation(TransferCancellationDTO dto);
    Task<int> DeleteCancellation(long id, bool onlyDisable);

    // ------------------------------------------------------- Images
    Task<List<TransferImageDTO>> GetImages(long transferMasterId);
    /// <summary>
    /// Images differ from the other tabs: they are listed without an active filter and deleted
    /// without an onlyDisable switch.
    /// </summary>
    Task<long> SaveImage(TransferImageDTO dto);
    Task<int> DeleteImage(long id);

    // ------------------------------------------------- Waiting Charges
    Task<List<TransferWaitingChargeDTO>> GetWaitingCharges(long transferMasterId, bool onlyActive);
    Task<long> SaveWaitingCharge(TransferWaitingChargeDTO dto);
    Task<int> DeleteWaitingCharge(long id, bool onlyDisable);
}

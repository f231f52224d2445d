/*
 * Declares seven tab sections of a transfer record: routes, prices, supplements, stop sales,
 * cancellation, images and waiting charges. Each list takes an id and, except for images, an
 * onlyActive flag. Saves take the DTO and return TransferTabSaveResult, while toggles and deletes
 * take a row id and return a bool.
 */
using Admin.DTO;

namespace Admin.Services.TransferTabs;

/// <summary>
/// The id passed to each Get method is named only id, so whether it selects a parent record or a
/// single row is set by implementations.
/// </summary>
public interface ITransferTabsService
{
    // ---- Routes ----
    Task<List<TransferRouteDTO>>   GetRoutes(long id, bool onlyActive);
    /// <summary>
    /// Save receives only the DTO, with no separate parent id or user id.
    /// </summary>
    Task<TransferTabSaveResult>    SaveRoute(TransferRouteDTO dto);
    Task<bool>                     ToggleRoute(long id);
    Task<bool>                     DeleteRoute(long id);

    // ---- Prices ----
    Task<List<TransferPriceDTO>>    GetPrices(long id, bool onlyActive);
    Task<TransferTabSaveResult>     SavePrice(TransferPriceDTO dto);
    Task<bool>                      TogglePrice(long id);
    Task<bool>                      DeletePrice(long id);

    // ---- Supplements ----
    Task<List<TransferSupplementDTO>>   GetSupplements(long id, bool onlyActive);
    Task<TransferTabSaveResult>         SaveSupplement(TransferSupplementDTO dto);
    Task<bool>                          ToggleSupplement(long id);
    Task<bool>                          DeleteSupplement(long id);

    // ---- Stop sales ----
    Task<List<TransferStopSalesDTO>>    GetStopSales(long id, bool onlyActive);
    Task<TransferTabSaveResult>         SaveStopSales(TransferStopSalesDTO dto);
    Task<bool>                          ToggleStopSales(long id);
    Task<bool>                          DeleteStopSales(long id);

    // ---- Cancellation ----
    Task<List<TransferCancellationDTO>>     GetCancellations(long id, bool onlyActive);
    Task<TransferTabSaveResult>             SaveCancellation(TransferCancellationDTO dto);
    Task<bool>                              ToggleCancellation(long id);
    Task<bool>                              DeleteCancellation(long id);

    // ---- Images ----
    Task<List<TransferImageDTO>>   GetImages(long id);
    /// <summary>
    /// Images have no toggle; only list, save and delete exist for them.
    /// </summary>
    Task<TransferTabSaveResult>    SaveImage(TransferImageDTO dto);
    Task<bool>                     DeleteImage(long id);

    // ---- Waiting charge ----
    Task<List<TransferWaitingChargeDTO>>    GetWaitingCharges(long id, bool onlyActive);
    Task<TransferTabSaveResult>             SaveWaitingCharge(TransferWaitingChargeDTO dto);
    Task<bool>                              ToggleWaitingCharge(long id);
    Task<bool>                              DeleteWaitingCharge(long id);
}

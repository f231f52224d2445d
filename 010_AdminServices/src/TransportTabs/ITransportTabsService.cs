/*
 * Declares five tab sections of a transport master: cancellation policy, modality, stop sales,
 * prices and itineraries. Each list is keyed by transportMasterId with an onlyActive filter. Saves
 * take the DTO and share TabSaveResult, while toggles and deletes take the row's own id.
 */
using Admin.DTO;

namespace Admin.Services.TransportTabs;

public interface ITransportTabsService
{
    // ---- Cancellation Policy ----
    Task<List<TransportCancellationDTO>>    GetCancellations(long transportMasterId, bool onlyActive);
    /// <summary>
    /// Save receives only the DTO; no transportMasterId argument is passed.
    /// </summary>
    Task<TabSaveResult>                     SaveCancellation(TransportCancellationDTO dto);
    Task<bool>                              ToggleCancellation(long id);
    /// <summary>
    /// Toggles and deletes across all tabs return only a bool.
    /// </summary>
    Task<bool>                              DeleteCancellation(long id);

    // ---- Modality ----
    Task<List<TransportModalityDTO>>    GetModalities(long transportMasterId, bool onlyActive);
    Task<TabSaveResult>                 SaveModality(TransportModalityDTO dto);
    Task<bool>                          ToggleModality(long id);
    Task<bool>                          DeleteModality(long id);

    // ---- Stop sales ----
    Task<List<TransportStopSalesDTO>>   GetStopSales(long transportMasterId, bool onlyActive);
    Task<TabSaveResult>                 SaveStopSales(TransportStopSalesDTO dto);
    Task<bool>                          ToggleStopSales(long id);
    Task<bool>                          DeleteStopSales(long id);

    // ---- Prices ----
    Task<List<TransportPriceDTO>>   GetPrices(long transportMasterId, bool onlyActive);
    Task<TabSaveResult>             SavePrice(TransportPriceDTO dto);
    Task<bool>                      TogglePrice(long id);
    Task<bool>                      DeletePrice(long id);

    // ---- Itineraries ----
    Task<List<TransportItineraryDTO>>   GetItineraries(long transportMasterId, bool onlyActive);
    Task<TabSaveResult>                 SaveItinerary(TransportItineraryDTO dto);
    Task<bool>                          ToggleItinerary(long id);
    Task<bool>                          DeleteItinerary(long id);
}

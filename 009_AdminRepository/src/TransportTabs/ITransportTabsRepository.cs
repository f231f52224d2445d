/*
 * Declares the tabs of one transport master: cancellations, modalities, stop sales, prices and
 * itineraries. Each is listed by master id with an active filter, saved from its DTO and deleted
 * by row id with a disable switch.
 */
using Admin.DTO;

namespace Admin.Repository.TransportTabs;

public interface ITransportTabsRepository
{
    Task<List<TransportCancellationDTO>> GetCancellations(long transportMasterId, bool onlyActive);
    Task<long> SaveCancellation(TransportCancellationDTO dto);
    Task<int> DeleteCancellation(long id, bool isActivateOnly);

    Task<List<TransportModalityDTO>> GetModalities(long transportMasterId, bool onlyActive);
    Task<long> SaveModality(TransportModalityDTO dto);
    Task<int> DeleteModality(long id, bool isActivateOnly);

    Task<List<TransportStopSalesDTO>> GetStopSales(long transportMasterId, bool onlyActive);
    Task<long> SaveStopSales(TransportStopSalesDTO dto);
    Task<int> DeleteStopSales(long id, bool isActivateOnly);

    Task<List<TransportPriceDTO>> GetPrices(long transportMasterId, bool onlyActive);
    Task<long> SavePrice(TransportPriceDTO dto);
    Task<int> DeletePrice(long id, bool isActivateOnly);

    Task<List<TransportItineraryDTO>> GetItineraries(long transportMasterId, bool onlyActive);
    /// <summary>
    /// Itinerary details are read by itinerary id rather than master id, and have no save or delete
    /// of their own here.
    /// </summary>
    Task<List<TransportItineraryDetailDTO>> GetItineraryDetails(long transportIternaryId);
    Task<long> SaveItinerary(TransportItineraryDTO dto);
    Task<int> DeleteItinerary(long id, bool isActivateOnly);
}

/*
 * Manages commission settings as a header plus booking ranges. The header is listed, fetched and
 * saved with a disable switch, and ranges are read by commission id and inserted one at a time.
 */
using Admin.DTO;

namespace Admin.Repository.XMLOutCommissionSettings;

public interface IXMLOutCommissionSettingsRepository
{
    Task<List<XMLOutCommissionSettingsDTO>> List();

    Task<XMLOutCommissionSettingsDTO> GetById(long commissionId);

    Task<List<BookingRangeCommissionDTO>> GetBookingRanges(long commissionId);

    Task<long> SaveHeader(XMLOutCommissionSettingsDTO dto, bool isDisable);

    /// <summary>
    /// Each range insert carries its own isFirst flag.
    /// </summary>
    Task<int> InsertBookingRange(BookingRangeCommissionDTO dto, bool isFirst);
}

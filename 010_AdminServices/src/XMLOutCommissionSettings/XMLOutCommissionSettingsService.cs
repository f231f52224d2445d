/*
 * Saves a commission configuration as a header row followed by its booking-range child rows, after
 * zeroing any fields whose enabling flag is off. The header must be saved first because its
 * returned id is stamped onto every child row. ToggleActive reloads the header, flips IsActive and
 * saves only the header back.
 */
using Admin.DTO;
using Admin.Repository.XMLOutCommissionSettings;

namespace Admin.Services.XMLOutCommissionSettings;

/// <summary>
/// Business-logic layer over <see cref="IXMLOutCommissionSettingsRepository"/>.
/// Enforces the tick-gated save invariants so the JS can stay presentational.
/// </summary>
public class XMLOutCommissionSettingsService : IXMLOutCommissionSettingsService
{
    private IXMLOutCommissionSettingsRepository _repository;

    public XMLOutCommissionSettingsService(IXMLOutCommissionSettingsRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<XMLOutCommissionSettingsDTO>> List()
        => await _repository.List();

    public async Task<XMLOutCommissionSettingsDTO?> GetById(long commissionId)
        => await _repository.GetById(commissionId);

    public async Task<bool> Save(XMLOutCommissionSettingsDTO dto, long currentUserId)
    {
        if (dto == null) return false;

        // ---- Apply tick-gated zeroing ------------------------------------
        if (!dto.EnableLookToBook)
        {
            // With EnableLookToBook off, the look-to-book fields are cleared to zero before
            // saving.
            dto.SearchBillingCycle = 0;
            dto.MinNoOfBookings = 0;
            dto.NoOfSearch = 0;
            dto.PenaltyAmount = 0;
        }
        if (!dto.EnableBookingCharge)
        {
            dto.BookingBillingCycle = 0;
        }

        // New configurations default to active
        if (dto.CommissionId == 0)
            dto.IsActive = true;

        // ---- Save header first so we have a CommissionId for children ---
        long savedId = await _repository.SaveHeader(dto, isDisable: false);
        // A non-positive id from the header save stops the method before any child row is written.
        if (savedId <= 0) return false;

        // ---- Booking range grid ----------------------------------------
        // When EnableBookingCharge is OFF or no ranges are given, a single
        // zeroed placeholder row is written instead.
        if (dto.EnableBookingCharge
            && dto.CommissionBookingRange is { Count: > 0 })
        {
            // Only the first range is inserted with isFirst true, so three ranges go in with the
            // flags true, false, false.
            bool first = true;
            foreach (BookingRangeCommissionDTO row in dto.CommissionBookingRange)
            {
                row.CommissionId = savedId;
                await _repository.InsertBookingRange(row, isFirst: first);
                first = false;
            }
        }
        else
        {
            // This placeholder means every saved header gets at least one booking-range row.
            await _repository.InsertBookingRange(new BookingRangeCommissionDTO
            {
                CommissionId = savedId,
                BookingStartRange = 0,
                BookingEndRange = 0,
                CommissionAmount = 0,
            }, isFirst: true);
        }

        // The results of the child inserts are not checked, so the return value reflects only the
        // header save.
        return true;
    }

    public async Task<bool> ToggleActive(long commissionId, long currentUserId)
    {
        XMLOutCommissionSettingsDTO? row = await _repository.GetById(commissionId);
        if (row == null) return false;
        row.IsActive = !row.IsActive;
        // Unlike Save, this path passes isDisable true and writes no booking-range rows.
        return await _repository.SaveHeader(row, isDisable: true) > 0;
    }
}

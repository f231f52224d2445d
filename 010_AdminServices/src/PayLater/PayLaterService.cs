/*
 * Administers pay-later rules, credentials and related global settings through the pay-later
 * repository. Settings and credentials share one row shape, so a credential save is turned into a
 * settings request with every route and journey field set to All. Writes and toggles return a bool
 * that is false for rejected input or when the repository reports no affected rows.
 */
using Admin.DTO;
using Admin.Repository.PayLater;

namespace Admin.Services.PayLater;

public class PayLaterService : IPayLaterService
{
    private readonly IPayLaterRepository _repository;

    public PayLaterService(IPayLaterRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<PayLaterItemDTO>> ListSettings()
        => await _repository.ListSettings();

    public async Task<List<PayLaterItemDTO>> ListCredentials()
        => await _repository.ListCredentials();

    public async Task<PayLaterItemDTO?> GetById(int id)
        => await _repository.GetById(id);

    public async Task<bool> SaveSettings(PayLaterSettingsSaveRequest req, long currentUserId)
    {
        // Reject a blank airline and a percentage charge over 100, then collapse the
        // All/specific sentinels before the row is saved.
        if (req is null) return false;
        if (string.IsNullOrWhiteSpace(req.AirlineCode)) return false;
        // Only a percentage charge is capped, so 100 passes, 100.5 is rejected and a flat charge
        // of 150 is accepted.
        if (req.PayLaterChargeIsPercentage && req.PayLaterCharge > 100) return false;

        // Either flag on a side replaces that side's value with All, discarding any specific
        // Source or Destination that was sent.
        if (req.IsAllCountrySource || req.IsSourceAllAirport) req.Source = "All";
        if (req.IsAllCountryDestination || req.IsDestAllAirport) req.Destination = "All";

        // A user id of 0 or below is sent as null rather than the string 0.
        var userId = currentUserId > 0 ? currentUserId.ToString() : null;
        var result = await _repository.SaveSettings(req, userId);
        return result > 0;
    }

    public async Task<bool> SaveCredentials(PayLaterCredentialSaveRequest req, long currentUserId)
    {
        // Credentials are saved as a settings row; the columns the credential form
        // doesn't carry get their "All" sentinels.
        if (req is null) return false;
        if (string.IsNullOrWhiteSpace(req.AirlineCode)) return false;

        // Only the id, airline, exclusion, charge and active state come from the form. A null
        // exclusion becomes an empty string, and IsPercentage counts as a percentage only when it
        // equals 1, so a value of 2 saves as a flat amount.
        var settings = new PayLaterSettingsSaveRequest
        {
            PayLaterID = req.PayLaterID,
            AirlineCode = req.AirlineCode,
            ExcludeAirlineCode = req.ExcludeAirlineCode ?? string.Empty,
            Source = "All",
            Destination = "All",
            IsAllCountrySource = true,
            IsAllCountryDestination = true,
            IsSourceAllAirport = true,
            IsDestAllAirport = true,
            SourceCountry = string.Empty,
            DestCountry = string.Empty,
            PayLaterCharge = req.Amount,
            PayLaterChargeIsPercentage = req.IsPercentage == 1,
            DownPayment = 0,
            DownPaymentIsPercentage = false,
            JourneyType = "All",
            IsActive = req.IsActive,
            TransactionTypeId = 0,
            ApiId = 0
        };
        var userId = currentUserId > 0 ? currentUserId.ToString() : null;
        var result = await _repository.SaveSettings(settings, userId);
        return result > 0;
    }

    public async Task<bool> ToggleSettings(int id, long currentUserId)
    {
        // An id of 0 or below returns false without calling the repository. ToggleCredential and
        // Delete follow the same pattern.
        var ok = id > 0;
        if (ok) ok = await _repository.ToggleSettings(id) > 0;
        return ok;
    }

    public async Task<bool> ToggleCredential(int id, long currentUserId)
    {
        var ok = id > 0;
        if (ok) ok = await _repository.ToggleCredential(id) > 0;
        return ok;
    }

    public async Task<bool> Delete(int id, long currentUserId)
    {
        var ok = id > 0;
        if (ok) ok = await _repository.Delete(id) > 0;
        return ok;
    }

    public async Task<PayLaterAdditionalSettingsDTO> GetAdditional()
        => await _repository.GetAdditional();

    public async Task<bool> SaveAdditional(PayLaterAdditionalSettingsDTO dto, long currentUserId)
    {
        if (dto is null) return false;
        // Unlike the other writes, the raw currentUserId goes to the repository, including 0.
        var result = await _repository.SaveAdditional(dto, currentUserId);
        return result > 0;
    }

    public async Task<int> GetAutoTicketDays()
        => await _repository.GetAutoTicketDays();

    public async Task<bool> SaveAutoTicketDays(int days, long currentUserId)
    {
        // Zero days is accepted; only negative values are rejected before the repository call.
        var ok = days >= 0;
        if (ok) ok = await _repository.SaveAutoTicketDays(days) > 0;
        return ok;
    }
}

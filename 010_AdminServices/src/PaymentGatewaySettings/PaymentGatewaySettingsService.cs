/*
 * Serves the payment-gateway charge settings screen. Bootstrap lookups combine fixed option lists
 * with companies and transaction types from the lookup repository, and API options are fetched per
 * transaction type. Settings rows are listed, fetched, saved and deleted through the settings
 * repository. Save checks the branch and transaction type, clears transaction type and API for
 * direct, top-up and registration booking types, and tells the repository whether the row is new.
 * Lookup failures are logged and leave lists empty or unfilled instead of failing the request.
 */
using Admin.DTO;
using Admin.Repository.Lookup;
using Admin.Repository.PaymentGatewaySettings;
using Microsoft.Extensions.Logging;

namespace Admin.Services.PaymentGatewaySettings;

/// <summary>
/// PaymentGatewaySettingsId holds the id the repository returned; a value of 0 or below means the
/// save failed.
/// </summary>
public class PaymentGatewaySettingSaveResult
{
    public bool Success { get; set; }
    public int PaymentGatewaySettingsId { get; set; }
    public string? Message { get; set; }
}

public class PaymentGatewaySettingsService : IPaymentGatewaySettingsService
{
    private readonly IPaymentGatewaySettingsRepository _repository;
    private readonly ILookupRepository _lookupRepository;
    private readonly ILogger<PaymentGatewaySettingsService> _logger;

    public PaymentGatewaySettingsService(
        IPaymentGatewaySettingsRepository paymentGatewaySettingsRepository,
        ILookupRepository lookupRepository,
        ILogger<PaymentGatewaySettingsService> logger)
    {
        _repository = paymentGatewaySettingsRepository;
        _lookupRepository = lookupRepository;
        _logger = logger;
    }

    public async Task<PaymentGatewaySettingsLookupsDTO> GetBootstrapLookups()
    {
        var dto = new PaymentGatewaySettingsLookupsDTO
        {
            BookingTypes = BookingTypeOptions,
            SearchTypes = SearchTypeOptions,
            TransactionSubTypes = TransactionSubTypeOptions
        };

        // Each lookup has its own try block, so a failing company query still lets transaction
        // types load. The property whose query failed keeps whatever value the DTO starts with.
        try { dto.Companies = await _lookupRepository.GetActiveCompanies(); }
        catch (Exception ex) { _logger.LogError(ex, "GetActiveCompanies failed for PG charge settings"); }

        try { dto.TransactionTypes = await _lookupRepository.GetTransactionTypes(); }
        catch (Exception ex) { _logger.LogError(ex, "GetTransactionTypes failed for PG charge settings"); }

        return dto;
    }

    public async Task<List<ApiOptionDTO>> ApisForTransactionType(int transactionTypeId)
    {
        // A non-positive id returns an empty list without a query, and a query exception is logged
        // and also yields an empty list.
        if (transactionTypeId <= 0) return new List<ApiOptionDTO>();
        try { return await _lookupRepository.GetApiTypes(transactionTypeId); }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetApiTypes failed for TransactionTypeId={Id}", transactionTypeId);
            return new List<ApiOptionDTO>();
        }
    }

    public async Task<List<PaymentGatewaySettingDTO>> List(string? bookingType, int transactionTypeId, int paymentGatewayId, int agencyId, int iataBranchId)
        => await _repository.List(bookingType, transactionTypeId, paymentGatewayId, agencyId, iataBranchId);

    public async Task<PaymentGatewaySettingDTO?> GetById(int paymentGatewaySettingsId)
        => await _repository.GetById(paymentGatewaySettingsId);

    public async Task<PaymentGatewaySettingSaveResult> Save(PaymentGatewaySettingDTO s)
    {
        // Both checks run on the raw input, so a direct or top-up row must still arrive with a
        // positive TransactionTypeId even though it is reset to 0 below.
        if (s.IATABranchId <= 0) return Fail("Main Branch is required");
        if (s.TransactionTypeId <= 0) return Fail("Property is required");

        // Direct, top-up and registration rows carry no TransactionType/API:
        // normalize both to 0 before the save.
        var bookingType = (s.BookingType ?? string.Empty).ToLowerInvariant();
        // Matching uses lowercase substrings, so CorporateTopup (corporatetopup contains topup)
        // and DirectPayment are normalized and Normal is not. A null BookingType is treated as an
        // empty string and left as it is.
        bool isDirectOrTopup = bookingType.Contains("direct") || bookingType.Contains("agencytopup")
            || bookingType.Contains("topup") || bookingType.Contains("userregistration");
        if (isDirectOrTopup)
        {
            s.TransactionTypeId = 0;
            s.ApiId = 0;
        }

        // 1 marks an update of an existing row and 0 marks an insert. Any non-zero id, negative
        // ones included, counts as existing.
        var iSave = s.PaymentGatewaySettingsId != 0 ? 1 : 0;
        var id = await _repository.Save(s, iSave);
        return new PaymentGatewaySettingSaveResult
        {
            Success = id > 0,
            PaymentGatewaySettingsId = id,
            Message = id > 0 ? "Details are saved" : "Save failed"
        };
    }

    public async Task<int> Delete(int paymentGatewaySettingsId) => await _repository.Delete(paymentGatewaySettingsId);

    private static PaymentGatewaySettingSaveResult Fail(string message)
        => new() { Success = false, Message = message };

    // Fixed option lists for booking types, search types and transaction sub-types.
    private static readonly List<NamedValueOption> BookingTypeOptions = new()
    {
        new() { Value = "Normal", Name = "Normal Booking" },
        new() { Value = "DirectPayment", Name = "Direct Payment" },
        new() { Value = "AgencyTopup", Name = "Agency Topup" },
        new() { Value = "UserRegistration", Name = "User Registration" },
        new() { Value = "CorporateTopup", Name = "Corporate Topup" },
    };

    private static readonly List<NamedValueOption> SearchTypeOptions = new()
    {
        new() { Value = "Direct", Name = "Direct" },
        new() { Value = "WegoFlight", Name = "Wego Flight" },
        new() { Value = "SkyScannerFlight", Name = "SkyScanner Flight" },
        new() { Value = "DoHopFlight", Name = "DoHop Flight" },
        new() { Value = "WegoHotel", Name = "Wego Hotel" },
        new() { Value = "GoogleFlight", Name = "Google Flight" },
    };

    /// <summary>
    /// Values are numeric ids held as strings, each paired with its display name.
    /// </summary>
    private static readonly List<NamedValueOption> TransactionSubTypeOptions = new()
    {
        new() { Value = "1", Name = "Flight" },
        new() { Value = "3", Name = "Hotel" },
        new() { Value = "31", Name = "AdviserPackage" },
    };
}

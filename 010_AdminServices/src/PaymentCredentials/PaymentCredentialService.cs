/*
 * Manages stored payment-gateway credentials, listing, fetching, saving and deleting rows through
 * the credential repository and offering a fixed table of gateway type ids and names. Save accepts
 * only ids found in that table. It then replaces the row's credential name with the table's name
 * for that id and stamps the acting user as creator or modifier before writing.
 */
using Admin.DTO;
using Admin.Repository.PaymentCredentials;
using Microsoft.Extensions.Logging;

namespace Admin.Services.PaymentCredentials;

/// <summary>
/// RowsAffected is the count the repository reports; it stays 0 when validation fails, because the
/// repository is never called.
/// </summary>
public class PaymentCredentialSaveResult
{
    public bool Success { get; set; }
    public int RowsAffected { get; set; }
    public string? Message { get; set; }
}

public class PaymentCredentialService : IPaymentCredentialService
{
    private readonly IPaymentCredentialRepository _repository;

    public PaymentCredentialService(
        IPaymentCredentialRepository repository,
        ILogger<PaymentCredentialService> logger)
    {
        _repository = repository;
    }

    public async Task<List<PaymentCredentialDTO>> List() => await _repository.ListAll();

    public async Task<PaymentCredentialDTO?> GetById(int idpgCred) => await _repository.GetById(idpgCred);

    /// <summary>
    /// Projects the id-to-name table into options sorted by name with the default string comparer,
    /// not by id. BankTransfer (77) therefore comes before BenefitNewPG (73).
    /// </summary>
    public List<PaymentGatewayTypeOption> GetGatewayTypes()
        => GatewayTypes
            .Select(kv => new PaymentGatewayTypeOption { Id = kv.Key, Name = kv.Value })
            .OrderBy(x => x.Name)
            .ToList();

    public async Task<PaymentCredentialSaveResult> Save(PaymentCredentialDTO c, long currentUserId)
    {
        // Zero or negative ids fail first with a generic message. Positive ids that are not keys
        // in the table, such as 22 or 45, fail with a message that names the id.
        if (c.IDPaymetGateway <= 0) return Fail("Credential type is required");
        // TryGetValue both validates the id and supplies the name used below, so id 24 always
        // saves as NBKPaymentGateway whatever name the client sent.
        if (!GatewayTypes.TryGetValue(c.IDPaymetGateway, out var name))
            return Fail($"Unknown gateway type id {c.IDPaymetGateway}");

        // Derive from the lookup so the two values can't disagree.
        c.CredentialName = name;

        // New rows are stamped with CreatedBy, existing rows with ModifiedBy.
        if (c.IDPGcred == 0)
        {
            // On inserts only CreatedBy is set, and ModifiedBy keeps whatever value the incoming
            // DTO had.
            c.CreatedBy = currentUserId;
        }
        else
        {
            // On updates only ModifiedBy is set, and CreatedBy stays as the DTO carried it.
            c.ModifiedBy = currentUserId;
        }

        // Success depends only on the repository reporting at least one row. The message tells a
        // zero-row save apart from a validation failure.
        var rows = await _repository.Save(c);
        return new PaymentCredentialSaveResult
        {
            Success = rows > 0,
            RowsAffected = rows,
            Message = rows > 0 ? "Saved" : "Save returned 0 rows",
        };
    }

    /// <summary>
    /// Returns the repository's row count unchanged, with no id check at this level.
    /// </summary>
    public async Task<int> Delete(int idpgCred) => await _repository.Delete(idpgCred);

    private static PaymentCredentialSaveResult Fail(string message)
        => new() { Success = false, Message = message };

    // Gateway type id → credential name.
    private static readonly Dictionary<int, string> GatewayTypes = new()
    {
        { 1, "DohaMigsPaymentGateway" },
        { 2, "KnetPaymentGateway" },
        { 3, "KfhMigsPaymentGateway" },
        { 4, "BurganPaymentGateway" },
        { 5, "CashUPaymentGateway" },
        { 6, "PaytmPaymentGateway" },
        { 7, "PayFortPaymentGateway" },
        { 8, "MigsAuPaymentGateway" },
        { 9, "PayFortCreditCardPaymentGateway" },
        { 10, "PayAtHomePaymentGateway" },
        { 11, "PayAtStorePaymentGateway" },
        { 12, "PoliPaymentGateway" },
        { 13, "PayFortCorporatePaymentGateway" },
        { 14, "PayTabsPaymentGateway" },
        { 15, "TapPaymentGateway" },
        { 16, "PayItKnetPaymentGateway" },
        { 17, "PayItMigsPaymentGateway" },
        { 18, "PayItAmexPaymentGateway" },
        { 19, "MyFatoorahPaymentGateway" },
        { 20, "MigsAmexPaymentGateway" },
        { 21, "MigsDebitCardPaymentGateway" },
        { 23, "KfhPaymentGateway" },
        { 24, "NBKPaymentGateway" },
        { 25, "CashCustomerPaymentGateway" },
        { 26, "ENetsPaymentGateway" },
        { 27, "PayPalPaymentGateway" },
        { 28, "TelrPaymentGateway" },
        { 29, "CheckOutPaymentGateway" },
        { 30, "TapKnet" },
        { 31, "TapMada" },
        { 32, "TapVisaDebit" },
        { 33, "TapCredit" },
        { 34, "TapMasterDebit" },
        { 35, "TapMastercard" },
        { 36, "NBKVisaDebit" },
        { 37, "NBKVisaCredit" },
        { 38, "NBKMasterDebit" },
        { 39, "NBKMasterCredit" },
        { 40, "OmanNetPaymentGateway" },
        { 41, "CcAvenuePaymentGateway" },
        { 42, "CyberSourcePaymentGateway" },
        { 43, "CyberSourceVisa" },
        { 44, "CyberSourceMaster" },
        { 48, "CredimaxMasterCard" },
        { 49, "CcAvenueCreditCard" },
        { 50, "CcAvenueDebitCard" },
        { 51, "CcAvenueCashCard" },
        { 52, "CcAvenueMobilePayments" },
        { 53, "CcAvenueEMI" },
        { 54, "CcAvenueWallet" },
        { 55, "CcAvenueUPI" },
        { 56, "SADADPaymentGateway" },
        { 57, "Ottu" },
        { 58, "OttuKnet" },
        { 59, "MyFatoorahKnet" },
        { 60, "MyFatoorahVisaMaster" },
        { 61, "MyFatoorahAmex" },
        { 62, "MyFatoorahSadad" },
        { 63, "MyFatoorahBenefit" },
        { 64, "MyFatoorahMada" },
        { 65, "MyFatoorahQatarDebitCards" },
        { 66, "MyFatoorahUAEDebitCards" },
        { 67, "MyFatoorahApplePay" },
        { 68, "MyFatoorahSTCPay" },
        { 69, "Credit" },
        { 70, "MyFatoorahOmanNet" },
        { 71, "BenefitPaymentGateway" },
        { 72, "Debit" },
        { 73, "BenefitNewPG" },
        { 74, "MilesRedeem" },
        { 75, "SmartPay" },
        { 76, "Wallet" },
        { 77, "BankTransfer" },
        { 78, "PayFort" },
        { 79, "PayFort Visa" },
        { 80, "PayFort Mastercard" },
        { 81, "PayFort Amex" },
        { 82, "PayFort Tabby" },
        { 83, "Tabby" },
        { 84, "MPGSVisaDebit" },
        { 85, "MPGSVisaCredit" },
        { 86, "MPGSMasterDebit" },
        { 87, "MPGSMasterCredit" },
        { 88, "MPGS" },
        { 89, "TapApplePay" },
        { 90, "OttuCreditCard" },
        { 91, "OttuApplePay" },
        { 92, "OttuApplePaySDK" },
        { 93, "OttuTabby" },
        { 94, "OttuTabbySDK" },
        { 95, "TapDeemaEMI" },
        { 96, "OttuNgenius" },
        { 97, "NPG" },
        { 98, "Deema" },
        { 99, "MyFatoorahDeema" },
        { 100, "Taly" },
        { 888, "SkipPayment" },
    };
}

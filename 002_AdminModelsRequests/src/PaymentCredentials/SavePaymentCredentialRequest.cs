/*
 * Validated save request for a payment gateway credential. IDPaymetGateway must be at least 1.
 * Every string field is optional and only length-capped, from 50 characters for currency and
 * version up to 1000 for the key and token fields. IsActive defaults to false.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.Models.Requests.PaymentCredentials;

public sealed class SavePaymentCredentialRequest
{
    /// <summary>
    /// No range check applies here, so zero passes validation.
    /// </summary>
    public int IDPGcred { get; set; }

    [Range(1, int.MaxValue, ErrorMessage = "Credential type is required")]
    public int IDPaymetGateway { get; set; }

    [MaxLength(200)]
    public string? AliasName { get; set; }

    [MaxLength(1000)]
    public string? EncryptionKey { get; set; }

    [MaxLength(500)]
    public string? ResourcePath { get; set; }

    [MaxLength(500)]
    public string? ResourceKeyStorePath { get; set; }

    [MaxLength(1000)]
    public string? APIKey { get; set; }

    [MaxLength(1000)]
    public string? APIToken { get; set; }

    [MaxLength(50)]
    public string? PGCurrency { get; set; }

    [MaxLength(200)]
    public string? PGLocation { get; set; }

    [MaxLength(200)]
    public string? MerchantID { get; set; }

    [MaxLength(500)]
    public string? PGEndPoint { get; set; }

    [MaxLength(500)]
    public string? ReturnURL { get; set; }

    [MaxLength(500)]
    public string? SuccessURL { get; set; }

    [MaxLength(500)]
    public string? ErrorURL { get; set; }

    [MaxLength(500)]
    public string? HookUrl { get; set; }

    [MaxLength(50)]
    public string? PGVersion { get; set; }

    [MaxLength(500)]
    public string? AgencyTopupURL { get; set; }

    /// <summary>
    /// No range is set, so a null, zero or negative limit all pass validation.
    /// </summary>
    public decimal? LimitAmount { get; set; }
    public bool IsActive { get; set; }
}

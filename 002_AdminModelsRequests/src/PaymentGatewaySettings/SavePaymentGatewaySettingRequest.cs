/*
 * Validated save request for one payment gateway setting. Branch and property ids must be at least
 * 1, and both type strings are capped at 50 characters; the other ids are unchecked. New instances
 * start with IsPercentage and IsActive true and IsDefault false.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.Models.Requests.PaymentGatewaySettings;

public sealed class SavePaymentGatewaySettingRequest
{
    public int PaymentGatewaySettingsId { get; set; }

    [Range(1, int.MaxValue, ErrorMessage = "Main Branch is required")]
    public int IATABranchId { get; set; }

    public int AgencyId { get; set; }

    [Range(1, int.MaxValue, ErrorMessage = "Property is required")]
    public int TransactionTypeId { get; set; }

    public int TransactionSubTypeId { get; set; }
    public int ApiId { get; set; }
    public int PaymentGetewayId { get; set; }

    /// <summary>
    /// Valid values run from 0 through 99999999 inclusive. Since decimal cannot be null, an
    /// untouched charge stays 0 and passes, while -0.5 fails.
    /// </summary>
    [Range(typeof(decimal), "0", "99999999", ErrorMessage = "Service Charge is required")]
    public decimal ServiceCharge { get; set; }

    public bool IsPercentage { get; set; } = true;
    public bool IsDefault { get; set; }
    public bool IsActive { get; set; } = true;

    [MaxLength(50)]
    public string? BookingType { get; set; }

    [MaxLength(50)]
    public string? SearchType { get; set; }
}

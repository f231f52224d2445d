/*
 * Optional API and agency id filters, each null when not supplied.
 */
namespace Admin.Models.Requests.AfterSalesPaymentSettings;

public sealed class ListAfterSalesPaymentSettingsRequest
{
    public int? ApiId { get; set; }
    public int? AgencyId { get; set; }
}

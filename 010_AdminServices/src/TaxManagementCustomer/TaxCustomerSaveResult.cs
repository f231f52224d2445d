/*
 * Defines the result a tax-customer save returns: a success flag, a long id and a message.
 */
using Admin.DTO;

namespace Admin.Services.TaxManagementCustomer;

/// <summary>Result envelope returned by Save for tax-customer insert/update flows.</summary>
public class TaxCustomerSaveResult
{
    public bool Success { get; set; }
    public long Id { get; set; }
    public string Message { get; set; }
}

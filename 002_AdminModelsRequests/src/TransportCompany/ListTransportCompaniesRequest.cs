/*
 * Filter for listing transport companies, with an OnlyActive flag that is false by default.
 */
namespace Admin.Models.Requests.TransportCompany;

public sealed class ListTransportCompaniesRequest
{
    public bool OnlyActive { get; set; }
}

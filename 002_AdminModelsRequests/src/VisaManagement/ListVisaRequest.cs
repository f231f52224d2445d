/*
 * Filter for listing visas, with an OnlyActive flag that is false by default.
 */
namespace Admin.Models.Requests.VisaManagement;

public sealed class ListVisaRequest
{
    public bool OnlyActive { get; set; }
}

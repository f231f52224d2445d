/*
 * Shapes hotel cancellation-policy markups in three forms. The list row shows branch, agency and
 * API names beside their ids. The detail and the save request hold only the ids with the editable
 * fields.
 */
namespace Admin.DTO;

public class HotelCancellationPolicyMarkupListRow
{
    public long MarkupId { get; set; }
    public int BranchId { get; set; }
    public string IataBranchName { get; set; }
    public long AgencyId { get; set; }
    public string AgencyName { get; set; }
    public int ApiId { get; set; }
    public string ApiName { get; set; }
    public double Markup { get; set; }
    public bool IsPercentage { get; set; }
    /// <summary>
    /// A text form of the markup, kept beside the numeric Markup and IsPercentage pair; nothing
    /// here keeps the text and the numbers in step.
    /// </summary>
    public string MarkupString { get; set; }
    public string SalesChannel { get; set; }
    public bool IsActive { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? CreatedOn { get; set; }
}

public class HotelCancellationPolicyMarkupDetail
{
    public long MarkupId { get; set; }
    public int BranchId { get; set; }
    public long AgencyId { get; set; }
    public int ApiId { get; set; }
    public double Markup { get; set; }
    public bool IsPercentage { get; set; }
    public string SalesChannel { get; set; }
    public bool IsActive { get; set; }
}

public class SaveHotelCancellationPolicyMarkupRequest
{
    public long MarkupId { get; set; }
    public int BranchId { get; set; }
    public long AgencyId { get; set; }
    public int ApiId { get; set; }
    public double Markup { get; set; }
    /// <summary>
    /// A new request treats the markup as a percentage and the rule as active unless the caller
    /// sets otherwise.
    /// </summary>
    public bool IsPercentage { get; set; } = true;
    public string SalesChannel { get; set; }
    public bool IsActive { get; set; } = true;
}

/*
 * Carries dashboard notifications aimed at a branch, agency type and agency, as a listed item, a
 * save request and a result. The listed item adds branch, agency type and agency names and an
 * active flag, none of which the request has. Name and Description are required on the request and
 * start empty, while their Ar counterparts and the date range may stay null.
 */
namespace Admin.DTO;

public class B2BDashboardNotificationDTO
{
    public long DashBoardNotificationId { get; set; }
    public int BranchId { get; set; }
    public int AgencyType { get; set; }
    public int AgencyId { get; set; }
    public int DashBoardNtfnTypeId { get; set; }
    public string? Name { get; set; }
    public string? NameAr { get; set; }
    public string? Description { get; set; }
    public string? DescriptionAr { get; set; }
    /// <summary>
    /// Priority is an int with no default, so a request that leaves it unset sends 0.
    /// </summary>
    public int Priority { get; set; }
    public DateTime? NotificationFromDate { get; set; }
    public DateTime? NotificationToDate { get; set; }
    public string? BranchName { get; set; }
    public string? AgencyTypeName { get; set; }
    public string? AgencyName { get; set; }
    public bool IsActive { get; set; }
}

public class B2BDashboardNotificationSaveRequest
{
    public long DashBoardNotificationId { get; set; }
    public int BranchId { get; set; }
    public int AgencyType { get; set; }
    public int AgencyId { get; set; }
    public int DashBoardNtfnTypeId { get; set; }
    public string Name { get; set; } = string.Empty;
    public string? NameAr { get; set; }
    public string Description { get; set; } = string.Empty;
    public string? DescriptionAr { get; set; }
    public int Priority { get; set; }
    public DateTime? NotificationFromDate { get; set; }
    public DateTime? NotificationToDate { get; set; }
}

public class B2BDashboardNotificationSaveResult
{
    public bool Success { get; set; }
    public long DashBoardNotificationId { get; set; }
    public string Message { get; set; }
}

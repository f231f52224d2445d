/*
 * Per-branch tracking scripts: a tracking type option, a stored tracking setting, and the save
 * request.
 */
namespace Admin.DTO;

/// <summary>
/// TrackTypeId is the key that TrackingSettingsItemDTO and TrackingSettingsSaveRequest refer to
/// through their own TrackTypeId.
/// </summary>
public class TrackingTypeOptionDTO
{
    public long TrackTypeId { get; set; }
    public string? TrackTypeName { get; set; }
    public bool IsActive { get; set; }
}

/// <summary>
/// A stored row pairs each id with its name text and carries IsDelete alongside IsActive.
/// </summary>
public class TrackingSettingsItemDTO
{
    public long TrackId { get; set; }
    public long TrackTypeId { get; set; }
    public string? TrackTypeName { get; set; }
    public long BranchId { get; set; }
    public string? BranchName { get; set; }
    public string? ScriptText { get; set; }
    public bool IsActive { get; set; }
    public bool IsDelete { get; set; }
}

/// <summary>
/// The save request sends ids only, with no type or branch names and no IsDelete flag.
/// </summary>
public class TrackingSettingsSaveRequest
{
    public long TrackId { get; set; }
    public long TrackTypeId { get; set; }
    public long BranchId { get; set; }
    public string? ScriptText { get; set; }
    public bool IsActive { get; set; }
}

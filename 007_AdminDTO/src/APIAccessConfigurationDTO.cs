/*
 * One API access grant: the user, branch and agency it belongs to, its API key, the allowed IP
 * list, the login type and the active flag. The same shape is listed, read and posted back to save.
 */
namespace Admin.DTO;

public class APIAccessConfigurationDTO
{
    public long APIAccessId { get; set; }
    public int BranchId { get; set; }
    public int AgencyId { get; set; }
    public int UserId { get; set; }
    public string? UserName { get; set; }
    public string? BranchName { get; set; }
    public string? AgencyName { get; set; }
    public string? APIKey { get; set; }
    public string? IPList { get; set; }
    public int LoginType { get; set; }
    public bool IsActive { get; set; }
}

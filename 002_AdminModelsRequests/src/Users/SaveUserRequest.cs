/*
 * Carries the fields for creating or editing a user. DataAnnotations rules reject a missing agency
 * or role, a blank name, email or phone, and over-long text.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.Models.Requests.Users;

public sealed class SaveUserRequest
{
    public int UserId { get; set; }
    public int CompanyId { get; set; }
    public int IATABranchId { get; set; }

    /// <summary>
    /// Because the range starts at 1, the int default 0 fails with "Agency is required".
    /// </summary>
    [Range(1, int.MaxValue, ErrorMessage = "Agency is required")]
    public int AgencyId { get; set; }

    /// <summary>
    /// AllowEmptyStrings = false makes an empty or whitespace-only name fail as well as null.
    /// </summary>
    [Required(AllowEmptyStrings = false, ErrorMessage = "Name is required"), MaxLength(200)]
    public string? Name { get; set; }

    [Required(AllowEmptyStrings = false, ErrorMessage = "Email is required"),
     EmailAddress(ErrorMessage = "Email is invalid"), MaxLength(150)]
    public string? Email { get; set; }

    /// <summary>
    /// Phone must be between 5 and 15 characters once present.
    /// </summary>
    [Required(AllowEmptyStrings = false, ErrorMessage = "Phone is required"),
     MinLength(5), MaxLength(15)]
    public string? Phone { get; set; }

    [MaxLength(100)] public string? Password { get; set; }
    [MaxLength(100)] public string? RePassword { get; set; }

    [Range(1, int.MaxValue, ErrorMessage = "Role is required")]
    public int RoleId { get; set; }

    public bool CoperateUser { get; set; }
    /// <summary>
    /// IsActive defaults to true, so a new user is active unless the caller sends false.
    /// </summary>
    public bool IsActive { get; set; } = true;
}

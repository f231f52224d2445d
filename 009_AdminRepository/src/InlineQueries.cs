/*
 * Holds parameterised SQL text as constants for payment split-up lookups, permission catalog
 * maintenance, user and role lookups, and markup-criteria deletion. Callers supply the @-named
 * parameters when they run each statement.
 */
namespace Admin.Repository
{
    /// <summary>
    /// Central catalog of the inline SQL statements used by the repositories.
    /// </summary>
    public static class InlineQueries
    {
        public const string SelectPaymentSplitUpIdsByTtd =
            "SELECT PaymentSplitUpId FROM PaymentSplitUpDetails WHERE TransactionTypeDetailId = @Ttd";

        public const string SelectActivePermissionCatalog =
            "SELECT Id, Name FROM dbo.GalvazoPermissionnew WHERE IsActive = 1";

        /// <summary>
        /// Puts root permissions with a null ParentId first, then child rows grouped by ParentId
        /// and sorted by Name within each group.
        /// </summary>
        public const string SelectAllPermissionRows =
            "SELECT Id, Name, Alias, Description, ParentId, IsActive FROM dbo.GalvazoPermissionnew ORDER BY CASE WHEN ParentId IS NULL THEN 0 ELSE 1 END, ParentId, Name";

        /// <summary>
        /// Inserts the row and returns the new identity as an int in the same batch, so the caller
        /// reads a single scalar.
        /// </summary>
        public const string InsertPermissionRow =
            "INSERT INTO dbo.GalvazoPermissionnew (Name, Alias, Description, ParentId, IsActive) VALUES (@Name, @Alias, @Description, @ParentId, @IsActive); SELECT CAST(SCOPE_IDENTITY() AS int);";

        public const string UpdatePermissionRow =
            "UPDATE dbo.GalvazoPermissionnew SET Name=@Name, Alias=@Alias, Description=@Description, ParentId=@ParentId, IsActive=@IsActive WHERE Id=@Id";

        public const string DeletePermissionRow = "DELETE FROM dbo.GalvazoPermissionnew WHERE Id=@Id";

        public const string TogglePermissionActiveRow =
            "UPDATE dbo.GalvazoPermissionnew SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END WHERE Id=@Id; SELECT TOP 1 CAST(IsActive AS bit) FROM dbo.GalvazoPermissionnew WHERE Id=@Id;";

        public const string CountPermissionChildren = "SELECT COUNT(*) FROM dbo.GalvazoPermissionnew WHERE ParentId=@Id";

        public const string SelectUserIsActive =
            "SELECT TOP 1 CAST(IsActive AS bit) FROM dbo.UserDetails WHERE UserId = @UserId";

        public const string SelectUserRolesCsv = "SELECT Roles FROM dbo.GalvazoUserRole WHERE UserId = @UserId";

        public const string SelectRolePermissionsCsvByIds =
            "SELECT Permissions FROM dbo.GalvazoRole WHERE Id IN @RoleIds";

        public const string DeleteDestinationMarkupCriteriaRelnByDiscount =
            "DELETE FROM [dbo].[DestinationWiseMarkupCriteriaReln] WHERE DiscountID = @id";
    }
}

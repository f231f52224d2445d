-- SQL Server stand-in: the procedures of 009 APIAccessConfiguration. One procedure saves (Flag = update)
-- and the select reads all (Flag 0) or one (Flag 1) row with the user's, branch's and agency's names joined.
CREATE TABLE IF NOT EXISTS APIAccessUserDetails (APIAccessId INTEGER PRIMARY KEY, BranchId, AgencyId, UserId, APIKey, IPList,
  LoginType, IsActive DEFAULT 1);

-- procedure: UpdateAPIAccessDetails
INSERT INTO APIAccessUserDetails (BranchId, AgencyId, UserId, APIKey, IPList, LoginType, IsActive)
SELECT @BranchId, @AgencyId, @UserId, @APIKey, @IPList, @LoginType, @IsActive WHERE NOT @Flag;
UPDATE APIAccessUserDetails SET BranchId = @BranchId, AgencyId = @AgencyId, UserId = @UserId, APIKey = @APIKey,
  IPList = @IPList, LoginType = @LoginType, IsActive = @IsActive
WHERE @Flag AND APIAccessId = @APIAccessId;

-- procedure: SelectAPIAccessUserDetails
SELECT a.APIAccessId, a.BranchId, a.AgencyId, a.UserId, u.UserName, b.BranchName, ag.AgencyName, a.APIKey, a.IPList,
       a.LoginType, a.IsActive
FROM APIAccessUserDetails a LEFT JOIN UserDetails u ON u.UserId = a.UserId
LEFT JOIN IATABranches b ON b.IATABranchId = a.BranchId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = a.AgencyId
WHERE @Flag = 0 OR a.APIAccessId = @ApiAccessId
ORDER BY a.APIAccessId;

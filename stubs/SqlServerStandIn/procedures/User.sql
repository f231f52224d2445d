-- SQL Server stand-in: the procedures of 009 User and UserCredential (sign-in) whose generic answer
-- would be wrong. Tables are in seed.sql.

-- procedure: SelectUserCredentialssByUserName
SELECT UserId, UserName, UserType, IsB2bUser, Password AS HashPassword, Email, PhoneNumber, IsActive
FROM UserDetails WHERE UserName = @Username;

-- procedure: UpdateUserPasswordByUserName
UPDATE UserDetails SET Password = @Password WHERE UserName = @Username;

-- procedure: SelectUserNameByIdAndPasswordNew
-- The user row, the role and agency row, a set the caller skips, then the B2B permissions (none).
SELECT UserId, UserName, Password, IsEncrypt, Name, IsActive, IATABranchId, AgencyName, CompanyId, BranchUnitId,
       SalesGroupId, CountryCode, BaseCurrency, PhoneNumber AS MobileNo,
       (SELECT CAST(Roles AS INTEGER) FROM GalvazoUserRole r WHERE r.UserId = u.UserId) AS RoleID
FROM UserDetails u WHERE UserName = @UserName AND Password = @Password;
SELECT u.AgencyId, u.CustomerType, u.DepartmentId, u.CompanyId, u.BranchUnitId, u.SalesGroupId, g.Id AS RoleID, g.RoleName
FROM UserDetails u LEFT JOIN GalvazoUserRole ur ON ur.UserId = u.UserId
LEFT JOIN GalvazoRole g ON ',' || ur.Roles || ',' LIKE '%,' || g.Id || ',%'
WHERE u.UserName = @UserName AND u.Password = @Password LIMIT 1;
SELECT NULL AS Skipped WHERE 0;
SELECT Id, Name FROM GalvazoPermissionnew WHERE 0;

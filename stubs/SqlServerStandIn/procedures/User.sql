-- SQL Server stand-in: the procedures of 009 User and UserCredential (sign-in, users) whose generic answer
-- would be wrong. The sign-in tables are in seed.sql.

-- The users of 009 User (Users job): a user is a UserDetails row (seed.sql) whose user name is its email,
-- with its role in GalvazoUserRole; the flags that sign-in doesn't read are kept in UserDetailsExtra.
-- B2C guests (GuestDetails) are written by the sites: seed rows.
CREATE TABLE IF NOT EXISTS UserDetailsExtra (UserId INTEGER PRIMARY KEY, CoperateUser DEFAULT 0, CorporateId, IsCreditUser,
  IsPaidGuest, ShowAllowedApi, CreatedBy, CreatedOn, IPAddress);
CREATE TABLE IF NOT EXISTS GuestDetails (PassengerId INTEGER PRIMARY KEY, AgencyId, FirstName, LastName, EmailID, ReferralCode,
  CountryCode, TelNumber, RegistrationDate, UserId, IsActive DEFAULT 1, MobileCountryCode);

-- procedure: SelectUserCredentialssByUserName
SELECT UserId, UserName, UserType, IsB2bUser, Password AS HashPassword, Email, PhoneNumber, IsActive
FROM UserDetails WHERE UserName = @Username;

-- procedure: UpdateUserPasswordByUserName
UPDATE UserDetails SET Password = @Password WHERE UserName = @Username;

-- procedure: SelectUserNameByIdAndPasswordNew
-- The user row (its agencies' names joined), the role and agency row, a set the caller skips, then the
-- B2B permissions (none).
SELECT UserId, UserName, Password, IsEncrypt, Name, IsActive, IATABranchId,
       (SELECT group_concat(a.AgencyName, ', ') FROM AgencyDetails a
         WHERE ',' || REPLACE(IFNULL(u.AgencyId, ''), ' ', '') || ',' LIKE '%,' || a.AgencyId || ',%') AS AgencyName,
       CompanyId, BranchUnitId, SalesGroupId, CountryCode, BaseCurrency, PhoneNumber AS MobileNo,
       (SELECT CAST(Roles AS INTEGER) FROM GalvazoUserRole r WHERE r.UserId = u.UserId) AS RoleID
FROM UserDetails u WHERE UserName = @UserName AND Password = @Password;
SELECT u.AgencyId, u.CustomerType, u.DepartmentId, u.CompanyId, u.BranchUnitId, u.SalesGroupId, g.Id AS RoleID, g.RoleName
FROM UserDetails u LEFT JOIN GalvazoUserRole ur ON ur.UserId = u.UserId
LEFT JOIN GalvazoRole g ON ',' || ur.Roles || ',' LIKE '%,' || g.Id || ',%'
WHERE u.UserName = @UserName AND u.Password = @Password LIMIT 1;
SELECT NULL AS Skipped WHERE 0;
SELECT Id, Name FROM GalvazoPermissionnew WHERE 0;

-- procedure: CheckUserExists
SELECT COUNT(*) AS UserCount FROM UserDetails WHERE UserName = @Username;

-- procedure: UpdateUserDetailsNew
-- Flag 0 adds the user (branch, company and currency from its agency), 1 edits the user of that user name;
-- a null password keeps the stored one.
INSERT INTO UserDetails (UserName, Password, Name, Email, PhoneNumber, IsActive, IsEncrypt, UserType, IsB2bUser, IATABranchId,
  AgencyId, CustomerType, CompanyId, BaseCurrency, AgencyName)
SELECT @Username, @Pwd, @Name, @Email, @PhoneNumber, @IsActive, @IsEncrypt, @Usertype_Id, @IsB2bUser, IFNULL(a.IATABranchId, 0),
  @AgencyID, @Usertype_Id, IFNULL(b.CompanyId, 0), b.CurrencyCode, a.AgencyName
FROM (SELECT 1) LEFT JOIN AgencyDetails a ON a.AgencyId = @AgencyID LEFT JOIN IATABranches b ON b.IATABranchId = a.IATABranchId
WHERE NOT @Flag AND NOT EXISTS (SELECT 1 FROM UserDetails WHERE UserName = @Username);
UPDATE UserDetails SET Name = @Name, Email = @Email, PhoneNumber = @PhoneNumber, IsActive = @IsActive, UserType = @Usertype_Id,
  CustomerType = @Usertype_Id, AgencyId = @AgencyID,
  IATABranchId = IFNULL((SELECT IATABranchId FROM AgencyDetails WHERE AgencyId = @AgencyID), IATABranchId),
  AgencyName = (SELECT AgencyName FROM AgencyDetails WHERE AgencyId = @AgencyID),
  Password = IFNULL(@Pwd, Password), IsEncrypt = CASE WHEN @Pwd IS NULL THEN IsEncrypt ELSE @IsEncrypt END
WHERE @Flag AND UserName = @Username;
UPDATE GalvazoUserRole SET Roles = @Roles WHERE UserId = (SELECT UserId FROM UserDetails WHERE UserName = @Username);
INSERT INTO GalvazoUserRole (UserId, Roles)
SELECT u.UserId, @Roles FROM UserDetails u WHERE u.UserName = @Username
  AND NOT EXISTS (SELECT 1 FROM GalvazoUserRole r WHERE r.UserId = u.UserId);
INSERT INTO UserDetailsExtra (UserId, CoperateUser, IsCreditUser, IsPaidGuest, ShowAllowedApi, CreatedBy, CreatedOn, IPAddress)
SELECT u.UserId, @CoperateUser, @IsCreditUser, @IsPaidGuest, @ShowAllowedApi, @CreatedBy, @CreatedOn, @IPAddress
FROM UserDetails u WHERE u.UserName = @Username
ON CONFLICT(UserId) DO UPDATE SET CoperateUser = excluded.CoperateUser, IsCreditUser = excluded.IsCreditUser,
  IsPaidGuest = excluded.IsPaidGuest, ShowAllowedApi = excluded.ShowAllowedApi;

-- procedure: SelectAllUsersDetails
-- A filter of -1 is no filter.
SELECT u.UserId, u.UserName, u.Name, IFNULL(u.UserType, 0) AS UserType, IFNULL(u.IsActive, 1) AS IsActive,
       IFNULL(CAST(ur.Roles AS INTEGER), 0) AS RoleId, g.RoleName, NULLIF(u.AgencyId, '') AS AgencyId, a.AgencyName,
       NULLIF(u.IATABranchId, 0) AS IATABranchId, b.BranchName, b.CompanyId, CAST(acc.AvailableCreditBalance AS TEXT) AS CreditBalance
FROM UserDetails u
LEFT JOIN GalvazoUserRole ur ON ur.UserId = u.UserId
LEFT JOIN GalvazoRole g ON g.Id = CAST(ur.Roles AS INTEGER)
LEFT JOIN AgencyDetails a ON a.AgencyId = NULLIF(u.AgencyId, '')
LEFT JOIN IATABranches b ON b.IATABranchId = u.IATABranchId
LEFT JOIN AgencyAccounts acc ON acc.AgencyAccountsID = (SELECT MIN(AgencyAccountsID) FROM AgencyAccounts WHERE AgencyId = a.AgencyId)
WHERE (IFNULL(@BranchId, -1) = -1 OR u.IATABranchId = @BranchId)
  AND (IFNULL(@AgencyId, -1) = -1 OR u.AgencyId = @AgencyId)
  AND (IFNULL(@UserId, -1) = -1 OR u.UserId = @UserId)
ORDER BY u.UserId;

-- procedure: UpdateUserForDisable
UPDATE UserDetails SET IsActive = @IsActive WHERE UserId = @UserId;

-- procedure: SelectAllGuestDetailsWithUnregistredBasedOnAgencyId
-- Registered guests (1) have a user id, unregistered ones (0) have none; an agency of 0 is every agency.
SELECT PassengerId, FirstName, LastName, EmailID, ReferralCode, CountryCode, TelNumber, RegistrationDate, UserId,
       IFNULL(IsActive, 1) AS IsActive, MobileCountryCode
FROM GuestDetails
WHERE (IFNULL(@AgencyId, 0) = 0 OR AgencyId = @AgencyId)
  AND (@NameEmail IS NULL OR FirstName || ' ' || IFNULL(LastName, '') LIKE '%' || @NameEmail || '%' OR EmailID LIKE '%' || @NameEmail || '%')
  AND (CASE WHEN IFNULL(UserId, 0) > 0 THEN 1 ELSE 0 END) = IFNULL(@IsRegisteredUser, 1)
ORDER BY PassengerId DESC;

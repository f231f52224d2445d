-- SQL Server stand-in: the corporates of 009 CorporateUsers and their users: the users saved as corporate
-- users (UserDetailsExtra.CoperateUser, User.sql), with the corporate they belong to.
CREATE TABLE IF NOT EXISTS Corporates (Id INTEGER PRIMARY KEY, CorporateId, CreatedDate);

-- procedure: SelectAllCorporateUsersDetails
-- A user id of -1 and a corporate of '-1' are no filter.
SELECT u.UserId, u.UserName AS Uname, u.UserType, u.Name, x.CorporateId, IFNULL(u.IsActive, 1) AS IsActive
FROM UserDetails u JOIN UserDetailsExtra x ON x.UserId = u.UserId
WHERE x.CoperateUser IN (1, '1')
  AND (IFNULL(@UserId, -1) = -1 OR u.UserId = @UserId)
  AND (IFNULL(@CoporateId, '-1') = '-1' OR x.CorporateId = @CoporateId)
ORDER BY u.UserId;

-- procedure: SelectAllCorporates
SELECT CorporateId AS Corporate FROM Corporates ORDER BY CorporateId;

-- procedure: UpdateCorporateDetails
-- Adds the corporate unless it exists (then 0 rows).
INSERT INTO Corporates (CorporateId, CreatedDate)
SELECT @CorporateId, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')
WHERE NOT EXISTS (SELECT 1 FROM Corporates WHERE CorporateId = @CorporateId);

-- procedure: UpdateCorporateUserForDisable
UPDATE UserDetails SET IsActive = @IsActive
WHERE UserId = @UserId AND EXISTS (SELECT 1 FROM UserDetailsExtra x WHERE x.UserId = @UserId AND x.CoperateUser IN (1, '1'));

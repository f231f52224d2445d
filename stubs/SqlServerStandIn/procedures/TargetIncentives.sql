-- SQL Server stand-in: the monthly targets and incentives of 009 TargetIncentives, one row a user, agency and
-- month; a row's key (KeyId) is its Id.
CREATE TABLE IF NOT EXISTS TargetIncentives (Id INTEGER PRIMARY KEY, AgencyId, UserId, Month, Year, Target, Incentives,
  SalesCount DEFAULT 0, Date, UserName, Active DEFAULT 0);

-- procedure: InsertTarget
-- KeyId 0 adds the row, else the row of that key is updated.
UPDATE TargetIncentives SET Target = @Target, Incentives = @Incentives, AgencyId = @Agency, UserId = @UserId, Month = @Month,
  Year = @Year, Date = @Date, UserName = @UserName, Active = @Active
WHERE IFNULL(@KeyId, 0) > 0 AND Id = @KeyId;
INSERT INTO TargetIncentives (AgencyId, UserId, Month, Year, Target, Incentives, Date, UserName, Active)
SELECT @Agency, @UserId, @Month, @Year, @Target, @Incentives, @Date, @UserName, @Active WHERE IFNULL(@KeyId, 0) = 0;

-- procedure: GetTargetIncentives
-- An agency of 0 is every agency.
SELECT t.Id, t.AgencyId, a.AgencyName AS Agency, t.UserId, t.Month, t.Year, t.Target, t.Incentives, t.SalesCount, t.Date
FROM TargetIncentives t LEFT JOIN AgencyDetails a ON a.AgencyId = t.AgencyId
WHERE IFNULL(@AgencyId, 0) = 0 OR t.AgencyId = @AgencyId
ORDER BY t.Year, t.Month, t.Id;

-- procedure: GetTargetIncentivesByUserId
-- An empty month is every month.
SELECT t.Id, t.AgencyId, a.AgencyName AS Agency, t.UserId, t.Month, t.Year, t.Target, t.Incentives, t.SalesCount, t.Date
FROM TargetIncentives t LEFT JOIN AgencyDetails a ON a.AgencyId = t.AgencyId
WHERE t.UserId = @UserId AND (IFNULL(@Month, '') = '' OR t.Month = @Month)
ORDER BY t.Year, t.Month, t.Id;

-- procedure: EditTargetIncentivesByUserId
-- @UserId carries the row's key here.
SELECT t.Id, t.AgencyId, a.AgencyName AS Agency, t.UserId, t.Month, t.Year, t.Target, t.Incentives, t.SalesCount, t.Date
FROM TargetIncentives t LEFT JOIN AgencyDetails a ON a.AgencyId = t.AgencyId
WHERE t.Id = CAST(@UserId AS INTEGER);

-- SQL Server stand-in: the procedures of 009 TrackingSettings. Tracking types are seed rows; the tracking scripts
-- per branch are saved (id 0 inserts, else updates), listed with their type's and branch's names, disabled (a flip
-- of the active flag, shown as a toggle) or deleted.
CREATE TABLE IF NOT EXISTS TrackingTypes (TrackingTypeId INTEGER PRIMARY KEY, TrackingTypeName, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS TrackingDetails (TrackingId INTEGER PRIMARY KEY, TrackingTypeId, BranchId, ScriptText, IsActive,
  IsDelete DEFAULT 0);

-- procedure: GetTrackingTypes
SELECT TrackingTypeId, TrackingTypeName, IsActive FROM TrackingTypes
WHERE (IFNULL(@TrackingTypeId, 0) = 0 OR TrackingTypeId = @TrackingTypeId) AND (NOT IFNULL(@isOnlyActive, 0) OR IsActive = 1)
ORDER BY TrackingTypeId;

-- procedure: InsertTrackingDetails
INSERT INTO TrackingDetails (TrackingTypeId, BranchId, ScriptText, IsActive)
SELECT @TrackingTypeId, @BranchId, @ScriptText, @IsActive WHERE IFNULL(@TrackingId, 0) <= 0;
UPDATE TrackingDetails SET TrackingTypeId = @TrackingTypeId, BranchId = @BranchId, ScriptText = @ScriptText, IsActive = @IsActive
WHERE TrackingId = @TrackingId;

-- procedure: GetTrackingDetails
-- 0 in an id filter is no filter; isOnlyActive keeps the active rows.
SELECT d.TrackingId, d.TrackingTypeId, t.TrackingTypeName, d.BranchId, b.BranchName, d.ScriptText, d.IsActive, d.IsDelete
FROM TrackingDetails d LEFT JOIN TrackingTypes t ON t.TrackingTypeId = d.TrackingTypeId
LEFT JOIN IATABranches b ON b.IATABranchId = d.BranchId
WHERE (IFNULL(@TrackingId, 0) = 0 OR d.TrackingId = @TrackingId)
  AND (IFNULL(@TrackingTypeId, 0) = 0 OR d.TrackingTypeId = @TrackingTypeId)
  AND (IFNULL(@BranchId, 0) = 0 OR d.BranchId = @BranchId)
  AND (NOT IFNULL(@isOnlyActive, 0) OR d.IsActive = 1)
ORDER BY d.TrackingId;

-- procedure: DeleteTrackingDetails
UPDATE TrackingDetails SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END WHERE @isOnlyDisable AND TrackingId = @TrackingId;
DELETE FROM TrackingDetails WHERE NOT @isOnlyDisable AND TrackingId = @TrackingId;

-- SQL Server stand-in: 009 PackageGroupMaster procedures (reads filter on the active flag; deletes flip the active flag
-- when @isOnlyDisable, else remove the row).
CREATE TABLE IF NOT EXISTS InventoryPackageGroupMaster (IPackageGroupMasterId INTEGER PRIMARY KEY, PackageGroupName, PackageGroupNameAr, IsActive DEFAULT 1);

-- procedure: GetInventoryPackageGroupTypeMaster
SELECT * FROM InventoryPackageGroupMaster
WHERE (IFNULL(@IPackageGroupMasterId, 0) = 0 OR IPackageGroupMasterId = @IPackageGroupMasterId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY IPackageGroupMasterId;

-- procedure: SaveInventoryPackageGroupMaster
INSERT INTO InventoryPackageGroupMaster (IPackageGroupMasterId, PackageGroupName, PackageGroupNameAr, IsActive)
VALUES (NULLIF(@IPackageGroupMasterId, 0), @PackageGroupName, @PackageGroupNameAr, @IsActive)
ON CONFLICT (IPackageGroupMasterId) DO UPDATE SET PackageGroupName = excluded.PackageGroupName, PackageGroupNameAr = excluded.PackageGroupNameAr, IsActive = excluded.IsActive;

-- procedure: DeleteInventoryPackageGroupMaster
UPDATE InventoryPackageGroupMaster SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE IPackageGroupMasterId = @IPackageGroupMasterId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM InventoryPackageGroupMaster WHERE IPackageGroupMasterId = @IPackageGroupMasterId AND IFNULL(@isOnlyDisable, 0) = 0;

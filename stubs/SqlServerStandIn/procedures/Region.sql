-- SQL Server stand-in: 009 Region procedures (package regions). The read returns the active regions (its rows carry
-- no active flag, so a disabled region drops out of the list); the delete flips the active flag when @isOnlyDisable,
-- else removes the row.
CREATE TABLE IF NOT EXISTS StaticPackageRegions (RegionID INTEGER PRIMARY KEY, RegionName, ArabicName, ImageUrl, IsActive DEFAULT 1);

-- procedure: GetStaticPackageRegions
SELECT RegionID, RegionName, ArabicName, ImageUrl FROM StaticPackageRegions
WHERE (IFNULL(@RegionNameID, 0) = 0 OR RegionID = @RegionNameID) AND IsActive = 1
ORDER BY RegionName;

-- procedure: SaveStaticPackageRegions
INSERT INTO StaticPackageRegions (RegionID, RegionName, ArabicName, ImageUrl)
VALUES (NULLIF(@RegionID, 0), @RegionName, @ArabicName, @ImageUrl)
ON CONFLICT (RegionID) DO UPDATE SET RegionName = excluded.RegionName, ArabicName = excluded.ArabicName,
  ImageUrl = excluded.ImageUrl;

-- procedure: DeleteStaticPackageRegions
UPDATE StaticPackageRegions SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE RegionID = @RegionId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM StaticPackageRegions WHERE RegionID = @RegionId AND IFNULL(@isOnlyDisable, 0) = 0;

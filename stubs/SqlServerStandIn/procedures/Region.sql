-- SQL Server stand-in: 009 Region procedures (package regions). The read returns every region with its active flag,
-- so a disabled region stays listed and can be switched back; the delete flips the active flag when @isOnlyDisable,
-- else removes the row.
CREATE TABLE IF NOT EXISTS StaticPackageRegions (RegionID INTEGER PRIMARY KEY, RegionName, ArabicName, ImageUrl, IsActive DEFAULT 1);

-- procedure: GetStaticPackageRegions
SELECT RegionID, RegionName, ArabicName, ImageUrl, IsActive FROM StaticPackageRegions
WHERE IFNULL(@RegionNameID, 0) = 0 OR RegionID = @RegionNameID
ORDER BY RegionName;

-- procedure: SaveStaticPackageRegions
-- A name that another region holds changes nothing, which the caller reads as -1 rows: a duplicate.
IF EXISTS (SELECT 1 FROM StaticPackageRegions WHERE RegionName = @RegionName COLLATE NOCASE AND RegionID <> IFNULL(@RegionID, 0))
BEGIN SELECT 1 WHERE 0 END
ELSE BEGIN
INSERT INTO StaticPackageRegions (RegionID, RegionName, ArabicName, ImageUrl)
VALUES (NULLIF(@RegionID, 0), @RegionName, @ArabicName, @ImageUrl)
ON CONFLICT (RegionID) DO UPDATE SET RegionName = excluded.RegionName, ArabicName = excluded.ArabicName,
  ImageUrl = excluded.ImageUrl;
END

-- procedure: DeleteStaticPackageRegions
UPDATE StaticPackageRegions SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE RegionID = @RegionId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM StaticPackageRegions WHERE RegionID = @RegionId AND IFNULL(@isOnlyDisable, 0) = 0;

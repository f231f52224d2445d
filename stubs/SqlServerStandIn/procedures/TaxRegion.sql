-- SQL Server stand-in: the procedures of 009 TaxRegion. Regions live in TaxRegion, keyed by RegionId.
-- GetTaxRegion gives every region without @ID, else that one; the save (also the active toggle) updates
-- the given id or adds a region, recording the change, user and date.
CREATE TABLE IF NOT EXISTS TaxRegion (RegionId INTEGER PRIMARY KEY, RegionCode, RegionName, Countries, IsActive, Change,
  ChangedBy, Date);

-- procedure: GetTaxRegion
SELECT RegionId, RegionCode, RegionName, Countries, IsActive FROM TaxRegion WHERE IFNULL(@ID, 0) = 0 OR RegionId = @ID
ORDER BY RegionId;

-- procedure: SaveUpdateTaxRegion
UPDATE TaxRegion SET RegionCode = @RegionCode, RegionName = @RegionName, Countries = @Countries, IsActive = @IsActive,
  Change = @Change, ChangedBy = @ChangedBy, Date = @Date
WHERE RegionId = @RegionId AND @RegionId > 0;
INSERT INTO TaxRegion (RegionCode, RegionName, Countries, IsActive, Change, ChangedBy, Date)
SELECT @RegionCode, @RegionName, @Countries, @IsActive, @Change, @ChangedBy, @Date WHERE @RegionId <= 0;

-- procedure: DeleteTaxRegion
DELETE FROM TaxRegion WHERE RegionId = @ID;

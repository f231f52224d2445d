-- SQL Server stand-in: the procedures of 009 FeaturedSportsDealsNew. SelectSportsDealsNew does what
-- @Flag says: 1 another deal (not @DealId) for the same branch, entity, location and window, 2 all
-- deals, 3 one deal, 4 delete it, 5 switch it on or off. The reads are one SELECT, since the caller
-- reads only the first result set; they name the branch.
CREATE TABLE IF NOT EXISTS SportsDealsNew (
    DealID INTEGER PRIMARY KEY, IATABranchId, Entity, Location, Onward, Backward, ImageUrl, CountryRedirection,
    EntityArabic, LocationArabic, Priority, SearchType, SportsId, LocSearchType, LocId, SecImageUrl,
    IsActive DEFAULT 1, CreatedDate DEFAULT CURRENT_TIMESTAMP);

-- procedure: SelectSportsDealsNew
SELECT d.*, b.BranchName
FROM SportsDealsNew d LEFT JOIN IATABranches b ON b.IATABranchId = d.IATABranchId
WHERE (@Flag = 1 AND d.IATABranchId = @IATABranchId AND d.Entity = @Entity AND d.Location = @Location
       AND d.Onward = @Onward AND d.Backward = @Backward AND d.DealID <> IFNULL(@DealId, 0))
   OR @Flag = 2
   OR (@Flag = 3 AND d.DealID = @DealId)
ORDER BY d.Priority, d.DealID;
DELETE FROM SportsDealsNew WHERE @Flag = 4 AND DealID = @DealId;
UPDATE SportsDealsNew SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END WHERE @Flag = 5 AND DealID = @DealId;

-- procedure: InsertSportsDealsNew
-- @DealID 0 inserts, else updates that deal.
UPDATE SportsDealsNew SET IATABranchId = @IATABranchId, Entity = @Entity, Location = @Location, Onward = @Onward,
    Backward = @Backward, ImageUrl = @ImageUrl, CountryRedirection = @CountryRedirection, EntityArabic = @EntityArabic,
    LocationArabic = @LocationArabic, Priority = @Priority, SearchType = @SearchType, SportsId = @SportsId,
    LocSearchType = @LocSearchType, LocId = @LocId, SecImageUrl = @SecImageUrl
WHERE IFNULL(@DealID, 0) > 0 AND DealID = @DealID;
INSERT INTO SportsDealsNew (IATABranchId, Entity, Location, Onward, Backward, ImageUrl, CountryRedirection,
    EntityArabic, LocationArabic, Priority, SearchType, SportsId, LocSearchType, LocId, SecImageUrl)
SELECT @IATABranchId, @Entity, @Location, @Onward, @Backward, @ImageUrl, @CountryRedirection, @EntityArabic,
    @LocationArabic, @Priority, @SearchType, @SportsId, @LocSearchType, @LocId, @SecImageUrl
WHERE IFNULL(@DealID, 0) = 0;

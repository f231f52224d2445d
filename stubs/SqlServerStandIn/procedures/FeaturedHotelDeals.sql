-- SQL Server stand-in: the procedures of 009 FeaturedHotelDeals. Its region list,
-- GetAllFeaturedDealsRegionList, is written in FeaturedFlightDeals.sql.
CREATE TABLE IF NOT EXISTS HotelDeals (
    DealID INTEGER PRIMARY KEY, City, CheckIn, CheckOut, ImageUrl, IsActive DEFAULT 1, CountryRedirection, Region,
    SearchStarRating, CityArabic, HotelName, IATABranchId, Priority, UpdatedDate, CreatedDate DEFAULT CURRENT_TIMESTAMP);

-- procedure: GetHotelDeals
-- @RegionFilter and @IataBranchList of "0" select all; the branch list is comma-separated. Names the branch.
SELECT d.*, b.BranchName
FROM HotelDeals d LEFT JOIN IATABranches b ON b.IATABranchId = d.IATABranchId
WHERE (IFNULL(@DealID, 0) = 0 OR d.DealID = @DealID)
  AND (IFNULL(@RegionFilter, '0') = '0' OR d.Region = @RegionFilter)
  AND (IFNULL(@IataBranchList, '0') = '0' OR ',' || REPLACE(@IataBranchList, ' ', '') || ',' LIKE '%,' || d.IATABranchId || ',%')
ORDER BY d.Priority, d.DealID;

-- procedure: ChkHotelCity
-- Another deal (not @DealId) for the same city, region and branch.
SELECT DealID FROM HotelDeals
WHERE City = @City AND Region = @Region AND IATABranchId = @IATABranchId AND DealID <> IFNULL(@DealId, 0);

-- procedure: InsertHotelDeals
-- @DealID 0 inserts, else updates that deal.
UPDATE HotelDeals SET City = @City, CheckIn = @CheckIn, CheckOut = @CheckOut, ImageUrl = @ImageUrl, IsActive = @IsActive,
    CountryRedirection = @CountryRedirection, Region = @Region, SearchStarRating = @SearchStarRating,
    CityArabic = @CityArabic, HotelName = @HotelName, IATABranchId = @IATABranchId, Priority = @Priority,
    UpdatedDate = CURRENT_TIMESTAMP
WHERE IFNULL(@DealID, 0) > 0 AND DealID = @DealID;
INSERT INTO HotelDeals (City, CheckIn, CheckOut, ImageUrl, IsActive, CountryRedirection, Region, SearchStarRating,
    CityArabic, HotelName, IATABranchId, Priority)
SELECT @City, @CheckIn, @CheckOut, @ImageUrl, @IsActive, @CountryRedirection, @Region, @SearchStarRating, @CityArabic,
    @HotelName, @IATABranchId, @Priority
WHERE IFNULL(@DealID, 0) = 0;

-- procedure: DeleteFeaturedHotelDeals
-- @flag 1 deletes the deal, 0 switches it on or off.
DELETE FROM HotelDeals WHERE DealID = @DealID AND @flag = 1;
UPDATE HotelDeals SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END WHERE DealID = @DealID AND @flag = 0;

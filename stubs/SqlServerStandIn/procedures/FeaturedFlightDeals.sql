-- SQL Server stand-in: the procedures of 009 FeaturedFlightDeals (whose saves, toggles and deletes
-- the FeaturedFlightDealsContent service uses too), and the featured-deals region list that
-- the flight and hotel deal repositories both read (rows per TransactionType: 1 flight, 3 hotel;
-- nothing in the API writes them, seed them).
CREATE TABLE IF NOT EXISTS FlightDeals (
    DealID INTEGER PRIMARY KEY, Source, Destination, SearchType, Onward, Backward, ImageUrl, IsActive DEFAULT 1,
    Region, CountryRedirectionID, Airline, Iscms, IsPreferredAirline, UpdatedDate, SourceArabic, DestinationArabic,
    IATABranchId, Priority, SalesGroup, SalesChanel, CreatedDate DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE IF NOT EXISTS FeaturedDealsRegion (Id INTEGER PRIMARY KEY, Name, Description, TransactionType);

-- procedure: GetFlightDeals
-- @RegionFilter and @IataBranchList of "0" select all; the branch list is comma-separated. Names the branch.
SELECT d.*, d.CountryRedirectionID AS SubDomineID, b.BranchName
FROM FlightDeals d LEFT JOIN IATABranches b ON b.IATABranchId = d.IATABranchId
WHERE (IFNULL(@DealID, 0) = 0 OR d.DealID = @DealID)
  AND (IFNULL(@RegionFilter, '0') = '0' OR d.Region = @RegionFilter)
  AND (IFNULL(@IataBranchList, '0') = '0' OR ',' || REPLACE(@IataBranchList, ' ', '') || ',' LIKE '%,' || d.IATABranchId || ',%')
ORDER BY d.Priority, d.DealID;

-- procedure: GetAllFeaturedDealsRegionList
SELECT Name, Description FROM FeaturedDealsRegion WHERE TransactionType = @TransactionType ORDER BY Id;

-- procedure: ChkFlightCity
-- Another deal (not @DealId) with the same route, trip, dates, region, branch and kind.
SELECT DealID FROM FlightDeals
WHERE Source = @Source AND Destination = @Destination AND SearchType = @SearchType AND Region = @Region
  AND Onward = @Onward AND Backward = @Backward AND IATABranchId = @IATABranchId AND Iscms = @Iscms
  AND DealID <> IFNULL(@DealId, 0);

-- procedure: InsertFlightDeals
-- @DealID 0 inserts, else updates that deal.
UPDATE FlightDeals SET Source = @Source, Destination = @Destination, SearchType = @SearchType, Onward = @Onward,
    Backward = @Backward, ImageUrl = @ImageUrl, IsActive = @IsActive, Region = @Region,
    CountryRedirectionID = @CountryRedirectionID, Airline = @Airline, Iscms = @Iscms,
    IsPreferredAirline = @IsPreferredAirline, UpdatedDate = IFNULL(@UpdatedDate, CURRENT_TIMESTAMP),
    SourceArabic = @SourceArabic, DestinationArabic = @DestinationArabic, IATABranchId = @IATABranchId,
    Priority = @Priority, SalesGroup = @SalesGroup, SalesChanel = @SalesChanel
WHERE IFNULL(@DealID, 0) > 0 AND DealID = @DealID;
INSERT INTO FlightDeals (Source, Destination, SearchType, Onward, Backward, ImageUrl, IsActive, Region,
    CountryRedirectionID, Airline, Iscms, IsPreferredAirline, SourceArabic, DestinationArabic, IATABranchId,
    Priority, SalesGroup, SalesChanel)
SELECT @Source, @Destination, @SearchType, @Onward, @Backward, @ImageUrl, @IsActive, @Region, @CountryRedirectionID,
    @Airline, @Iscms, @IsPreferredAirline, @SourceArabic, @DestinationArabic, @IATABranchId, @Priority, @SalesGroup,
    @SalesChanel
WHERE IFNULL(@DealID, 0) = 0;

-- procedure: DeleteFeaturedFlightDeals
-- @flag 1 deletes the deal, 0 switches it on or off.
DELETE FROM FlightDeals WHERE DealID = @DealID AND @flag = 1;
UPDATE FlightDeals SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END WHERE DealID = @DealID AND @flag = 0;

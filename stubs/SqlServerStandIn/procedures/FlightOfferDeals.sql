-- SQL Server stand-in: the procedures of 009 FlightOfferDeals. A deal is a header (OffersAndDeals)
-- with route fares (OffersAndDealsDetails); the reads return one row per fare with its header's
-- columns, the sub-domain read back as ID.
CREATE TABLE IF NOT EXISTS OffersAndDeals (
    DealId INTEGER PRIMARY KEY, DealTitle, OfferStartDate, OfferEndDate, TravelStartDate, TravelEndDate, FareAmount,
    PropertyType, PrefferedAirline, Class, HomeImage, DetailedImage, Terms, Status, DealArText,
    CountryRedirectionID, SaleChanel, SalesGroup, CreatedDate DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE IF NOT EXISTS OffersAndDealsDetails (
    DealFareId INTEGER PRIMARY KEY, DealId, FlyingFrom, FlyingTo, DestWiseImage, ActualFare, OfferFare, OnwardDate,
    ReturnDate, Status);

-- procedure: SelectOffersAndDealsDetails
-- @DealId 0 selects all deals.
SELECT h.DealId, h.DealTitle, h.DealArText, h.OfferStartDate, h.OfferEndDate, h.TravelStartDate, h.TravelEndDate,
    h.FareAmount, h.PropertyType, h.PrefferedAirline, h.Class, h.Status, h.Terms, h.HomeImage, h.DetailedImage,
    h.CountryRedirectionID AS ID, h.SaleChanel, h.SalesGroup, d.DealFareId, d.FlyingFrom, d.FlyingTo,
    d.DestWiseImage, d.ActualFare, d.OfferFare, d.OnwardDate, d.ReturnDate
FROM OffersAndDeals h JOIN OffersAndDealsDetails d ON d.DealId = h.DealId
WHERE IFNULL(@DealId, 0) = 0 OR h.DealId = @DealId
ORDER BY h.DealId DESC, d.DealFareId;

-- procedure: SelectOffersAndDealsDetails_SubDomain
SELECT h.DealId, h.DealTitle, h.DealArText, h.OfferStartDate, h.OfferEndDate, h.TravelStartDate, h.TravelEndDate,
    h.FareAmount, h.PropertyType, h.PrefferedAirline, h.Class, h.Status, h.Terms, h.HomeImage, h.DetailedImage,
    h.CountryRedirectionID AS ID, h.SaleChanel, h.SalesGroup, d.DealFareId, d.FlyingFrom, d.FlyingTo,
    d.DestWiseImage, d.ActualFare, d.OfferFare, d.OnwardDate, d.ReturnDate
FROM OffersAndDeals h JOIN OffersAndDealsDetails d ON d.DealId = h.DealId
WHERE h.CountryRedirectionID = @SubDomainId
ORDER BY h.DealId DESC, d.DealFareId;

-- procedure: InsertOffersAndDeals
-- @EditFlag 1 updates deal @DealId, 0 inserts one; returns the deal id.
UPDATE OffersAndDeals SET DealTitle = @DealTitle, OfferStartDate = @OfferStartDate, OfferEndDate = @OfferEndDate,
    TravelStartDate = @TravelStartDate, TravelEndDate = @TravelEndDate, FareAmount = @FareAmount,
    PropertyType = @PropertyType, PrefferedAirline = @PrefferedAirline, Class = @Class, HomeImage = @HomeImage,
    DetailedImage = @DetailedImage, Terms = @Terms, Status = @Status, DealArText = @DealArText,
    CountryRedirectionID = @CountryRedirectionID, SaleChanel = @SaleChanel, SalesGroup = @SalesGroup
WHERE @EditFlag = 1 AND DealId = CAST(@DealId AS INTEGER);
INSERT INTO OffersAndDeals (DealTitle, OfferStartDate, OfferEndDate, TravelStartDate, TravelEndDate, FareAmount,
    PropertyType, PrefferedAirline, Class, HomeImage, DetailedImage, Terms, Status, DealArText, CountryRedirectionID,
    SaleChanel, SalesGroup)
SELECT @DealTitle, @OfferStartDate, @OfferEndDate, @TravelStartDate, @TravelEndDate, @FareAmount, @PropertyType,
    @PrefferedAirline, @Class, @HomeImage, @DetailedImage, @Terms, @Status, @DealArText, @CountryRedirectionID,
    @SaleChanel, @SalesGroup
WHERE @EditFlag <> 1;
SELECT CASE WHEN @EditFlag = 1 THEN (SELECT DealId FROM OffersAndDeals WHERE DealId = CAST(@DealId AS INTEGER))
            ELSE last_insert_rowid() END AS DealId;

-- procedure: InsertOffersAndDealsDetails
-- @EditFlag 2 updates fare @DealFareId of the deal, else inserts a fare; returns the fare id.
UPDATE OffersAndDealsDetails SET FlyingFrom = @FlyingFrom, FlyingTo = @FlyingTo, DestWiseImage = @DestWiseImage,
    ActualFare = @ActualFare, OfferFare = @OfferFare, OnwardDate = @OnwardDate, ReturnDate = @ReturnDate, Status = @Status
WHERE @EditFlag = 2 AND DealFareId = @DealFareId AND DealId = @DealId;
INSERT INTO OffersAndDealsDetails (DealId, FlyingFrom, FlyingTo, DestWiseImage, ActualFare, OfferFare, OnwardDate,
    ReturnDate, Status)
SELECT @DealId, @FlyingFrom, @FlyingTo, @DestWiseImage, @ActualFare, @OfferFare, @OnwardDate, @ReturnDate, @Status
WHERE @EditFlag <> 2;
SELECT CASE WHEN @EditFlag = 2 THEN (SELECT DealFareId FROM OffersAndDealsDetails WHERE DealFareId = @DealFareId AND DealId = @DealId)
            ELSE last_insert_rowid() END AS DealFareId;

-- procedure: DeleteOffersAndDealsDetails
DELETE FROM OffersAndDealsDetails WHERE DealId = @DealId;
DELETE FROM OffersAndDeals WHERE DealId = @DealId;

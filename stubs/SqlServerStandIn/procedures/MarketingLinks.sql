-- SQL Server stand-in: the procedures of 009 MarketingLinks. GetAllHotelMarketingLinks lists the
-- links of a transaction type with @Flag 0 and deletes one by @ID with @Flag 1; the link is saved
-- as @Link and read as ShareLink.
CREATE TABLE IF NOT EXISTS HotelMarketingDetails (
  ID INTEGER PRIMARY KEY AUTOINCREMENT, TransactionTypeId, CountryName, CountryCode, CityName, CityID, HotelName, GalvazoHotelID,
  Checkin, Checkout, ShareLink, SearchType, FromLocation, ToLocation, Airline, EntityName, Location, Bookingclass);

-- procedure: GetAllHotelMarketingLinks
SELECT * FROM HotelMarketingDetails WHERE IFNULL(@Flag, 0) = 0 AND TransactionTypeId = @TransactionTypeId ORDER BY ID;
DELETE FROM HotelMarketingDetails WHERE @Flag = 1 AND ID = @ID;

-- procedure: InsertHotelMarketingDetails
INSERT INTO HotelMarketingDetails (TransactionTypeId, CountryName, CountryCode, CityName, CityID, HotelName, GalvazoHotelID,
  Checkin, Checkout, ShareLink, SearchType, FromLocation, ToLocation, Airline, EntityName, Location, Bookingclass)
VALUES (@TransactionTypeId, @CountryName, @CountryCode, @CityName, @CityID, @HotelName, @GalvazoHotelID,
  @Checkin, @Checkout, @Link, @SearchType, @FromLocation, @ToLocation, @Airline, @EntityName, @Location, @Bookingclass);
SELECT last_insert_rowid() AS ID;

-- procedure: UpdateHotelMarketingDetails
UPDATE HotelMarketingDetails SET Checkin = @Checkin, Checkout = @Checkout, ShareLink = @Link WHERE ID = @ID;

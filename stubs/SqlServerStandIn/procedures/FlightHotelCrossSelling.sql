-- SQL Server stand-in: the procedures of 009 FlightHotelCrossSelling. PaxHotelList holds one entry
-- per country and city with the comma-separated ids of its hotels; CrossSellingHotels is the hotel
-- content that the hotel search and the names of an entry's hotels read (nothing in the API writes
-- it, seed it). The list names an entry's country (Country) and city (CrossSellingCities: the hotel
-- content's cities, whose ids entries and CrossSellingHotels.CityCode hold; nothing in the API writes
-- it, seed it).
CREATE TABLE IF NOT EXISTS PaxHotelList (
    id INTEGER PRIMARY KEY, CountryCode, CityID, Hotelid, HotelName, HotelImage, HotelPrice, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS CrossSellingHotels (CaxHotelId INTEGER PRIMARY KEY, Name, images, CityCode);
CREATE TABLE IF NOT EXISTS CrossSellingCities (CityID INTEGER PRIMARY KEY, CityName, CountryCode);

-- procedure: GetAllHotelListForPax
SELECT p.id, c.CountryName, ci.CityName, p.IsActive, p.Hotelid
FROM PaxHotelList p
LEFT JOIN Country c ON c.CountryCode = p.CountryCode
LEFT JOIN CrossSellingCities ci ON ci.CityID = p.CityID
ORDER BY p.id;

-- procedure: GetAllHotelListNameForPax
-- The names of the hotels whose ids the comma-separated @Hotelid lists.
SELECT Name AS HotelName FROM CrossSellingHotels
WHERE ',' || REPLACE(@Hotelid, ' ', '') || ',' LIKE '%,' || CaxHotelId || ',%' ORDER BY CaxHotelId;

-- procedure: GetAllHotelListByID
SELECT CountryCode, CAST(CityID AS TEXT) AS CityCode, HotelPrice FROM PaxHotelList WHERE id = @id;

-- procedure: usp_SelectHotelnamesByCountrycode
SELECT CaxHotelId, Name, images FROM CrossSellingHotels WHERE CAST(CityCode AS TEXT) = @citycode ORDER BY Name;

-- procedure: usp_InsertPaxHotels
-- One entry per country and city: a save for a pair that has one replaces its hotels.
UPDATE PaxHotelList SET Hotelid = @HotelID, HotelName = @HotelName, HotelImage = @HotelImage, HotelPrice = @HotelPrice
WHERE CountryCode = @CountryCode AND CityID = @CityID;
INSERT INTO PaxHotelList (CountryCode, CityID, Hotelid, HotelName, HotelImage, HotelPrice)
SELECT @CountryCode, @CityID, @HotelID, @HotelName, @HotelImage, @HotelPrice
WHERE NOT EXISTS (SELECT 1 FROM PaxHotelList WHERE CountryCode = @CountryCode AND CityID = @CityID);

-- procedure: DisableEnablePaxHotelListByID
UPDATE PaxHotelList SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END WHERE id = @id;

-- procedure: DeleteHotelPax
DELETE FROM PaxHotelList WHERE id = @id;

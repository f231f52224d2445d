-- SQL Server stand-in: the procedures of 009 AirportManagement. The airport master: a save with flag 'edit'
-- rewrites the row @ID, else inserts; the read gives every airport.
CREATE TABLE IF NOT EXISTS AirportMaster (ID INTEGER PRIMARY KEY, Code, AirportEnglish, AirportArabic, City, ArabicCity, CountryCode,
  CountryName, Offset, Ranking, IsAllAirport, LastUpdatedDate, LastUpdatedBy);

-- procedure: UpdateAirport
INSERT INTO AirportMaster (Code, AirportEnglish, AirportArabic, City, ArabicCity, CountryCode, CountryName, Offset, Ranking,
  IsAllAirport, LastUpdatedDate, LastUpdatedBy)
SELECT @AirportCode, @Name, @ArabicName, @City, @ArabicCity, @CountryCode, @CountryName, @Offset, @Ranking, @IsAllAirport,
  @LastUpdatedDate, @LastUpdatedBy
WHERE IFNULL(@Flag, '') <> 'edit';
UPDATE AirportMaster SET Code = @AirportCode, AirportEnglish = @Name, AirportArabic = @ArabicName, City = @City,
  ArabicCity = @ArabicCity, CountryCode = @CountryCode, CountryName = @CountryName, Offset = @Offset, Ranking = @Ranking,
  IsAllAirport = @IsAllAirport, LastUpdatedDate = @LastUpdatedDate, LastUpdatedBy = @LastUpdatedBy
WHERE @Flag = 'edit' AND ID = @ID;

-- procedure: deleteAirport
DELETE FROM AirportMaster WHERE ID = @ID;

-- procedure: SelectAllAirportArabicDetails
SELECT * FROM AirportMaster ORDER BY Code;

-- SQL Server stand-in: 009 HotelCityRanking procedures (one Update serves save by city and reset by id).
CREATE TABLE IF NOT EXISTS HotelCityRanking (Id INTEGER PRIMARY KEY, City, Ranking);

-- procedure: GetHotelCityRanking
SELECT Id, City, Ranking FROM HotelCityRanking WHERE IFNULL(@ID, 0) = 0 OR Id = @ID ORDER BY Ranking, Id;

-- procedure: UpdateHotelCityRanking
-- With @ID: reset that city's ranking to 0. Else: set the ranking of @City (added when new); returns its id.
UPDATE HotelCityRanking SET Ranking = 0 WHERE @ID IS NOT NULL AND Id = @ID;
UPDATE HotelCityRanking SET Ranking = @Ranking WHERE @ID IS NULL AND City = @City;
INSERT INTO HotelCityRanking (City, Ranking) SELECT @City, @Ranking
WHERE @ID IS NULL AND NOT EXISTS (SELECT 1 FROM HotelCityRanking WHERE City = @City);
SELECT Id FROM HotelCityRanking WHERE @ID IS NULL AND City = @City;

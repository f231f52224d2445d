-- SQL Server stand-in: 009 WelrivikCity procedures (featured cities: reads filter on the active flag; deletes flip the
-- active flag when @isOnlyDisable, else remove the row) and the airports of a city, a lookup nothing in the API writes.
CREATE TABLE IF NOT EXISTS WelrivikCity (Id INTEGER PRIMARY KEY, Airport, CityName, CountryName, DisplayName, DisplayOrder, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS AirportByCity (Id INTEGER PRIMARY KEY, Airport, City);

-- procedure: GetWelrivikCity
SELECT * FROM WelrivikCity
WHERE (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY DisplayOrder, Id;

-- procedure: SaveWelrivikCity
INSERT INTO WelrivikCity (Id, Airport, CityName, CountryName, DisplayName, DisplayOrder, IsActive)
VALUES (NULLIF(@Id, 0), @Airport, @CityName, @CountryName, @DisplayName, @DisplayOrder, @IsActive)
ON CONFLICT (Id) DO UPDATE SET Airport = excluded.Airport, CityName = excluded.CityName, CountryName = excluded.CountryName, DisplayName = excluded.DisplayName,
  DisplayOrder = excluded.DisplayOrder, IsActive = excluded.IsActive;

-- procedure: DeleteWelrivikCity
UPDATE WelrivikCity SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE Id = @Id AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM WelrivikCity WHERE Id = @Id AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetAirportbyCity
SELECT Id, Airport FROM AirportByCity
WHERE City LIKE '%' || @City || '%'
ORDER BY Id;

-- SQL Server stand-in: the procedures of 009 DynamicDestinationConfiguration (city filter, active-only
-- filter and disable, which the generic answer can't do).
CREATE TABLE IF NOT EXISTS DynamicDestinationConfiguration (DestinationId INTEGER PRIMARY KEY, CityName, CountryCode,
  CountryName, DisplayName, AirportCodes, HotelCityIds, ActivityCityIds, TransferCityIds, TransferAirportIds, Ranking,
  AirportCodesText, HotelCityIdsText, ActivityCityIdsText, TransferCityIdsText, TransferAirportIdsText, IsActive DEFAULT 1);

-- procedure: SaveDynamicDestinationConfiguration
-- Id 0 inserts, else updates; returns the row's id.
INSERT INTO DynamicDestinationConfiguration (CityName, CountryCode, CountryName, DisplayName, AirportCodes, HotelCityIds,
  ActivityCityIds, TransferCityIds, TransferAirportIds, Ranking, AirportCodesText, HotelCityIdsText, ActivityCityIdsText,
  TransferCityIdsText, TransferAirportIdsText)
SELECT @CityName, @CountryCode, @CountryName, @DisplayName, @AirportCodes, @HotelCityIds, @ActivityCityIds, @TransferCityIds,
  @TransferAirportIds, @Ranking, @AirportCodesText, @HotelCityIdsText, @ActivityCityIdsText, @TransferCityIdsText,
  @TransferAirportIdsText
WHERE IFNULL(@DynamicDestinationConfigurationId, 0) <= 0;
UPDATE DynamicDestinationConfiguration SET CityName = @CityName, CountryCode = @CountryCode, CountryName = @CountryName,
  DisplayName = @DisplayName, AirportCodes = @AirportCodes, HotelCityIds = @HotelCityIds, ActivityCityIds = @ActivityCityIds,
  TransferCityIds = @TransferCityIds, TransferAirportIds = @TransferAirportIds, Ranking = @Ranking,
  AirportCodesText = @AirportCodesText, HotelCityIdsText = @HotelCityIdsText, ActivityCityIdsText = @ActivityCityIdsText,
  TransferCityIdsText = @TransferCityIdsText, TransferAirportIdsText = @TransferAirportIdsText
WHERE DestinationId = @DynamicDestinationConfigurationId;
SELECT DestinationId FROM DynamicDestinationConfiguration
WHERE DestinationId = CASE WHEN IFNULL(@DynamicDestinationConfigurationId, 0) <= 0 THEN last_insert_rowid()
                           ELSE @DynamicDestinationConfigurationId END;

-- procedure: GetDynamicDestinationConfiguration
-- Id 0 = all rows; a city filter matches part of the name; isOnlyActive keeps the active rows.
SELECT * FROM DynamicDestinationConfiguration
WHERE (IFNULL(@DynamicDestinationConfigurationId, 0) = 0 OR DestinationId = @DynamicDestinationConfigurationId)
  AND (IFNULL(@FilterCityName, '') = '' OR CityName LIKE '%' || @FilterCityName || '%')
  AND (NOT IFNULL(@isOnlyActive, 0) OR IsActive = 1)
ORDER BY Ranking, DestinationId;

-- procedure: DeleteDynamicDestinationConfiguration
-- isOnlyDisable flips the active flag; otherwise the row is deleted.
UPDATE DynamicDestinationConfiguration SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE @isOnlyDisable AND DestinationId = @DynamicDestinationConfigurationId;
DELETE FROM DynamicDestinationConfiguration WHERE NOT @isOnlyDisable AND DestinationId = @DynamicDestinationConfigurationId;

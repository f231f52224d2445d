-- SQL Server stand-in: the procedures of 009 ConvenienceFeeSettings. Settings live in ConvenienceSettings,
-- keyed by Id. The list filters on the booking type (All = any), property and gateway when set (0 = any)
-- and gives the gateway id as PaymentGatewayId, as the list mapping reads it, with the agency, API, gateway
-- (DisplayName) and property (PropertyType) names; the save inserts (@flag 0)
-- or updates (@flag 1); DeleteConvenienceSettingsById removes the setting (@flag true) or flips IsActive.
CREATE TABLE IF NOT EXISTS ConvenienceSettings (Id INTEGER PRIMARY KEY, IATABranchId, AgencyId, TransactionType,
  TransactionSubType, PaymentGetewayId, ApiId, ServiceCharge, IsPercentage, IsActive, BookingType, SearchType, UserName,
  OriginCode, DestinationCode, AirlineCode, IsSourceAllAirport, IsDestAllAirport, IsTotal, IsSDCheck, Destination, HotelName,
  IsAllHotel, IsAllHotelName, CreatedDate);

-- procedure: SelectConvenienceSettings
SELECT s.*, s.PaymentGetewayId AS PaymentGatewayId, g.AgencyName, a.APIName, p.DisplayName, t.TransactionType AS PropertyType
FROM ConvenienceSettings s
LEFT JOIN AgencyDetails g ON g.AgencyId = s.AgencyId LEFT JOIN APIMaster a ON a.APIId = s.ApiId
LEFT JOIN PaymentGateway p ON p.PaymentGatewayId = s.PaymentGetewayId
LEFT JOIN TransactionType t ON t.TransactionTypeId = s.TransactionType
WHERE (@SearchBookingType = 'All' OR s.BookingType = @SearchBookingType)
  AND (@TransactionTypeId = 0 OR s.TransactionType = @TransactionTypeId)
  AND (@PaymentGetewayId = 0 OR s.PaymentGetewayId = @PaymentGetewayId)
ORDER BY s.Id;

-- procedure: SelectConvenienceFeeSettingsById
SELECT * FROM ConvenienceSettings WHERE Id = @Id;

-- procedure: SaveConvenienceSettings
UPDATE ConvenienceSettings SET IATABranchId = @IATABranchId, AgencyId = @AgencyId, TransactionType = @TransactionType,
  TransactionSubType = @TransactionSubType, PaymentGetewayId = @PaymentGetewayId, ApiId = @ApiId,
  ServiceCharge = @ServiceCharge, IsPercentage = @IsPercentage, IsActive = @IsActive, BookingType = @BookingType,
  SearchType = @SearchType, UserName = @UserName, OriginCode = @OriginCode, DestinationCode = @DestinationCode,
  AirlineCode = @AirlineCode, IsSourceAllAirport = @IsSourceAllAirport, IsDestAllAirport = @IsDestAllAirport,
  IsTotal = @IsTotal, IsSDCheck = @IsSDCheck, Destination = @Destination, HotelName = @HotelName, IsAllHotel = @IsAllHotel,
  IsAllHotelName = @IsAllHotelName
WHERE Id = @Id AND @flag = 1;
INSERT INTO ConvenienceSettings (IATABranchId, AgencyId, TransactionType, TransactionSubType, PaymentGetewayId, ApiId,
  ServiceCharge, IsPercentage, IsActive, BookingType, SearchType, UserName, OriginCode, DestinationCode, AirlineCode,
  IsSourceAllAirport, IsDestAllAirport, IsTotal, IsSDCheck, Destination, HotelName, IsAllHotel, IsAllHotelName, CreatedDate)
SELECT @IATABranchId, @AgencyId, @TransactionType, @TransactionSubType, @PaymentGetewayId, @ApiId, @ServiceCharge,
  @IsPercentage, @IsActive, @BookingType, @SearchType, @UserName, @OriginCode, @DestinationCode, @AirlineCode,
  @IsSourceAllAirport, @IsDestAllAirport, @IsTotal, @IsSDCheck, @Destination, @HotelName, @IsAllHotel, @IsAllHotelName,
  datetime('now')
WHERE @flag = 0;

-- procedure: DeleteConvenienceSettingsById
DELETE FROM ConvenienceSettings WHERE Id = @Id AND @flag;
UPDATE ConvenienceSettings SET IsActive = CASE WHEN IsActive THEN 0 ELSE 1 END WHERE Id = @Id AND NOT @flag;

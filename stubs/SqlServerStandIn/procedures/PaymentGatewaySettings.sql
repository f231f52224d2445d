-- SQL Server stand-in: the payment gateway charge settings of 009 PaymentGatewaySettings. Names come from
-- TransactionType (type and subtype) and APIMaster (ApiBalanceCheck.sql), AgencyDetails (Agency.sql) and PaymentGateway.
CREATE TABLE IF NOT EXISTS PaymentGatewaySettings (PaymentGatewaySettingsId INTEGER PRIMARY KEY, IATABranchId, AgencyId,
  TransactionType, TransactionSubType, PaymentGetewayId, ApiId, ServiceCharge, IsPercentage, IsActive, IsDefault, BookingType,
  SearchType, ExcludedAirlines, Country, MarketType, CreatedDate);

-- procedure: SelectPaymentGatewaySettingsNew
-- A booking type of 'All' and ids of 0 are no filter.
SELECT s.PaymentGatewaySettingsId, s.TransactionType, t.TransactionType AS PropertyType, s.TransactionSubType,
       st.TransactionType AS PropertySubType,
       s.ApiId, a.APIName, s.AgencyId, ag.AgencyName, s.PaymentGetewayId AS PaymentGatewayId, IFNULL(g.DisplayName, g.Name) AS DisplayName, s.ServiceCharge,
       s.IsActive, s.IsDefault, s.IsPercentage, s.BookingType, NULLIF(s.SearchType, '') AS SearchType
FROM PaymentGatewaySettings s
LEFT JOIN TransactionType t ON t.TransactionTypeId = s.TransactionType
LEFT JOIN TransactionType st ON st.TransactionTypeId = s.TransactionSubType
LEFT JOIN APIMaster a ON a.APIId = s.ApiId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = s.AgencyId
LEFT JOIN PaymentGateway g ON g.PaymentGatewayId = s.PaymentGetewayId
WHERE (IFNULL(@SearchBookingType, 'All') = 'All' OR s.BookingType = @SearchBookingType)
  AND (IFNULL(@TransactionTypeId, 0) = 0 OR s.TransactionType = @TransactionTypeId)
  AND (IFNULL(@PaymentGetewayId, 0) = 0 OR s.PaymentGetewayId = @PaymentGetewayId)
  AND (IFNULL(@AgencyId, 0) = 0 OR s.AgencyId = @AgencyId)
  AND (IFNULL(@IATABranchId, 0) = 0 OR s.IATABranchId = @IATABranchId);

-- procedure: SelectPaymentGatewaySettingsById
SELECT PaymentGatewaySettingsId, IATABranchId, AgencyId, ApiId, PaymentGetewayId, TransactionType, TransactionSubType, ServiceCharge,
       IsActive, IsDefault, IsPercentage, BookingType, NULLIF(SearchType, '') AS SearchType
FROM PaymentGatewaySettings WHERE PaymentGatewaySettingsId = @PaymentGatewaySettingsId;

-- procedure: SavePaymentGatewaySettings
-- Flag 0 adds the row, 1 updates it; the scalar is the row's id (0 when there is no such row).
INSERT INTO PaymentGatewaySettings (IATABranchId, AgencyId, TransactionType, TransactionSubType, PaymentGetewayId, ApiId, ServiceCharge,
  IsPercentage, IsActive, IsDefault, BookingType, SearchType, ExcludedAirlines, Country, MarketType, CreatedDate)
SELECT @IATABranchId, @AgencyId, @TransactionType, @TransactionSubType, @PaymentGetewayId, @ApiId, @ServiceCharge, @IsPercentage,
  @IsActive, @IsDefault, @BookingType, @SearchType, @ExcludedAirlines, @Country, @MarketType, @paramGetDate
WHERE @Flag = 0;
SELECT CASE WHEN @Flag = 0 THEN last_insert_rowid()
       ELSE IFNULL((SELECT PaymentGatewaySettingsId FROM PaymentGatewaySettings WHERE PaymentGatewaySettingsId = @PaymentGatewaySettingsId), 0)
       END AS PaymentGatewaySettingsId;
UPDATE PaymentGatewaySettings SET IATABranchId = @IATABranchId, AgencyId = @AgencyId, TransactionType = @TransactionType,
  TransactionSubType = @TransactionSubType, PaymentGetewayId = @PaymentGetewayId, ApiId = @ApiId, ServiceCharge = @ServiceCharge,
  IsPercentage = @IsPercentage, IsActive = @IsActive, IsDefault = @IsDefault, BookingType = @BookingType, SearchType = @SearchType
WHERE @Flag = 1 AND PaymentGatewaySettingsId = @PaymentGatewaySettingsId;

-- procedure: DeletePaymentGatewaySettingsById
DELETE FROM PaymentGatewaySettings WHERE PaymentGatewaySettingsId = @PaymentGatewaySettingsId;

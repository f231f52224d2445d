-- SQL Server stand-in: the pay-later rules of 009 PayLater. Credentials are rules whose route and journey
-- are all 'All'; PayLaterCredentails switches on @Flag (4 list credentials, 7 toggle one, 9 save the
-- auto-ticket days, 10 read them). The additional settings and the auto-ticket days are single rows.
CREATE TABLE IF NOT EXISTS PayLaterSettings (PayLaterID INTEGER PRIMARY KEY, TransactionTypeId, ApiId, AirlineCode,
  ExcludeAirlineCode, Source, Destination, PayLaterCharge, PayLaterChargeIsPercentage, DownPayment, DownPaymentIsPercentage,
  JourneyType, IsActive, CreatedBy, CreatedDate, IsAllCountrySource, IsAllCountryDestination, SourceCountry, DestCountry,
  IsSourceExcluded, IsDestExcluded, IsSourceAllAirport, IsDestAllAirport, ModifiedDate);
CREATE TABLE IF NOT EXISTS PayLaterAdditionalSettings (PayLaterAdditionalSettingsId INTEGER PRIMARY KEY, PayLaterAvilableHour,
  PayLaterValidityDays, PayLaterNotificationMailDays, CreatedBy, CreatedDate);
CREATE TABLE IF NOT EXISTS PayLaterAutoTicketDays (Id INTEGER PRIMARY KEY, Days);

-- procedure: GetPayLaterSettings
SELECT * FROM PayLaterSettings ORDER BY PayLaterID;

-- procedure: EditPayLaterSettings
SELECT * FROM PayLaterSettings WHERE PayLaterID = @PayLaterID;

-- procedure: SavePayLaterSettings
-- Id 0 adds the rule, else updates it; the scalar is the rule's id (0 when there is no such rule).
INSERT INTO PayLaterSettings (TransactionTypeId, ApiId, AirlineCode, ExcludeAirlineCode, Source, Destination, PayLaterCharge,
  PayLaterChargeIsPercentage, DownPayment, DownPaymentIsPercentage, JourneyType, IsActive, CreatedBy, CreatedDate,
  IsAllCountrySource, IsAllCountryDestination, SourceCountry, DestCountry, IsSourceExcluded, IsDestExcluded, IsSourceAllAirport,
  IsDestAllAirport)
SELECT @TransactionTypeId, @ApiId, @AirlineCode, @ExcludeAirlineCode, @Source, @Destination, @PayLaterCharge,
  @PayLaterChargeIsPercentage, @DownPayment, @DownPaymentIsPercentage, @JourneyType, @IsActive, @CreatedBy, @CreatedDate,
  @IsAllCountrySource, @IsAllCountryDestination, @SourceCountry, @DestCountry, @IsSourceExcluded, @IsDestExcluded,
  @IsSourceAllAirport, @IsDestAllAirport
WHERE IFNULL(@PayLaterID, 0) = 0;
SELECT CASE WHEN IFNULL(@PayLaterID, 0) = 0 THEN last_insert_rowid()
       ELSE IFNULL((SELECT PayLaterID FROM PayLaterSettings WHERE PayLaterID = @PayLaterID), 0) END AS PayLaterID;
UPDATE PayLaterSettings SET TransactionTypeId = @TransactionTypeId, ApiId = @ApiId, AirlineCode = @AirlineCode,
  ExcludeAirlineCode = @ExcludeAirlineCode, Source = @Source, Destination = @Destination, PayLaterCharge = @PayLaterCharge,
  PayLaterChargeIsPercentage = @PayLaterChargeIsPercentage, DownPayment = @DownPayment,
  DownPaymentIsPercentage = @DownPaymentIsPercentage, JourneyType = @JourneyType, IsActive = @IsActive,
  IsAllCountrySource = @IsAllCountrySource, IsAllCountryDestination = @IsAllCountryDestination, SourceCountry = @SourceCountry,
  DestCountry = @DestCountry, IsSourceExcluded = @IsSourceExcluded, IsDestExcluded = @IsDestExcluded,
  IsSourceAllAirport = @IsSourceAllAirport, IsDestAllAirport = @IsDestAllAirport, ModifiedDate = @CreatedDate
WHERE IFNULL(@PayLaterID, 0) > 0 AND PayLaterID = @PayLaterID;

-- procedure: DisablePayLaterSettings
-- Flips the rule's active flag.
UPDATE PayLaterSettings SET IsActive = CASE WHEN IFNULL(IsActive, 0) IN (1, '1') THEN 0 ELSE 1 END WHERE PayLaterID = @PayLaterID;

-- procedure: DeletePayLaterSettings
DELETE FROM PayLaterSettings WHERE PayLaterID = @PayLaterID;

-- procedure: GetPayLaterAdditionalSettings
SELECT PayLaterAdditionalSettingsId, PayLaterAvilableHour, PayLaterValidityDays, PayLaterNotificationMailDays
FROM PayLaterAdditionalSettings ORDER BY PayLaterAdditionalSettingsId DESC LIMIT 1;

-- procedure: SavePayLaterAdditionalSettings
INSERT INTO PayLaterAdditionalSettings (PayLaterAdditionalSettingsId, PayLaterAvilableHour, PayLaterValidityDays,
  PayLaterNotificationMailDays, CreatedBy, CreatedDate)
VALUES (1, @PayLaterAvilable, @PayLaterValidity, @PayLaterNotificationMail, @CreatedBy, @CreatedDate)
ON CONFLICT(PayLaterAdditionalSettingsId) DO UPDATE SET PayLaterAvilableHour = excluded.PayLaterAvilableHour,
  PayLaterValidityDays = excluded.PayLaterValidityDays, PayLaterNotificationMailDays = excluded.PayLaterNotificationMailDays,
  CreatedBy = excluded.CreatedBy, CreatedDate = excluded.CreatedDate;

-- procedure: PayLaterCredentails
UPDATE PayLaterSettings SET IsActive = CASE WHEN IFNULL(IsActive, 0) IN (1, '1') THEN 0 ELSE 1 END, ModifiedDate = @Date
WHERE @Flag = 7 AND PayLaterID = @Id;
INSERT INTO PayLaterAutoTicketDays (Id, Days) SELECT 1, @IDays WHERE @Flag = 9
ON CONFLICT(Id) DO UPDATE SET Days = excluded.Days;
-- One result set for both reads: flag 4 gives the credential rows, flag 10 one row whose first column is the days.
SELECT PayLaterID, TransactionTypeId, ApiId, AirlineCode, ExcludeAirlineCode, Source, Destination, IsAllCountrySource,
       IsAllCountryDestination, PayLaterCharge, PayLaterChargeIsPercentage, DownPayment, DownPaymentIsPercentage, JourneyType, IsActive,
       SourceCountry, DestCountry, IsSourceExcluded, IsDestExcluded, IsSourceAllAirport, IsDestAllAirport
FROM PayLaterSettings WHERE @Flag = 4 AND Source = 'All' AND Destination = 'All' AND JourneyType = 'All'
UNION ALL
SELECT Days, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL
FROM PayLaterAutoTicketDays WHERE @Flag = 10 AND Id = 1
ORDER BY 1;

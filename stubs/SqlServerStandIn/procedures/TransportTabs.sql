-- SQL Server stand-in: 009 TransportTabs procedures (the tabs of one transport contract). Reads filter on the
-- contract and the active flag, name columns as the repository's mappers read them and join the modality name;
-- saves return the row id; deletes flip the active flag when @isOnlyDisable, else remove the row.
CREATE TABLE IF NOT EXISTS TransportCancellation (TransportCancellationId INTEGER PRIMARY KEY, TransportMasterId, FareRule,
  FareType, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS TransportModality (TransportModalityId INTEGER PRIMARY KEY, TransportMasterId, ModalityName,
  ModalityNameAr, ModalityCode, CabinClassCode, Stock, CheckInBaggageAllow, CheckInBaggageType, CabinBaggageType,
  CabinBaggageAllow, isActive DEFAULT 1, OnRequest);
CREATE TABLE IF NOT EXISTS TransportStopSales (TransportStopSalesId INTEGER PRIMARY KEY, TransportMasterId,
  TransportModalityId, StopSalesFrom, StopSalesTo, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS TransportPrice (TransportPriceId INTEGER PRIMARY KEY, TransportMasterId, ModalityId,
  PriceFromDate, PriceToDate, OperationalDays, IsBulkBooking, BulkBookTax, BulkBookBaseFare, AdultBaseFare, ChildBaseFare,
  InfantBaseFare, AdultTax, ChildTax, InfantTax, ChildAgeRangeMin, ChildAgeRangeMax, InfantAgeRangeMin, InfantAgeRangeMax,
  IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS TransportItinerary (TransportIternaryId INTEGER PRIMARY KEY, TransportMasterId,
  TransportTravelType, ItinararyStock, FromDate, ToDate, DepartureLocation, ArrivalLocation, Models, NumService,
  AirlinePNR, DepAirport, ArrAirport, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS TransportItineraryDetails (TransportItineraryDetailsId INTEGER PRIMARY KEY, TransportIternaryId,
  Airline, FlightNo, FlightClass, TravelDirectionType, Duration, DurationSecond, JourneyGroup, PlusDays, DepAirport, DepDate,
  DepartureTime, DepartureTimeSecond, DepTerminal, ArrAirport, ArrDate, ArrivalTime, ArrivalTimeSecond, ArrivalTerminal,
  DepStation, ArrStation);

-- procedure: GetInventoryTransportCancellation
SELECT * FROM TransportCancellation
WHERE TransportMasterId = @TransportMasterId
  AND (IFNULL(@TransportCancellationId, 0) = 0 OR TransportCancellationId = @TransportCancellationId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY TransportCancellationId;

-- procedure: SaveTransportCancellation
INSERT INTO TransportCancellation (TransportCancellationId, TransportMasterId, FareRule, FareType)
VALUES (NULLIF(@TransportCancellationId, 0), @TransportMasterId, @FareRule, @FareType)
ON CONFLICT (TransportCancellationId) DO UPDATE SET TransportMasterId = excluded.TransportMasterId,
  FareRule = excluded.FareRule, FareType = excluded.FareType;

-- procedure: DeleteInventoryTransportCancellation
UPDATE TransportCancellation SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE TransportCancellationId = @TransportCancellationId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM TransportCancellation WHERE TransportCancellationId = @TransportCancellationId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetTransportModality
SELECT * FROM TransportModality
WHERE TransportMasterId = @TransportMasterId
  AND (IFNULL(@TransportModalityId, 0) = 0 OR TransportModalityId = @TransportModalityId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR isActive = 1)
ORDER BY TransportModalityId;

-- procedure: SaveTransportModality
INSERT INTO TransportModality (TransportModalityId, TransportMasterId, ModalityName, ModalityNameAr, ModalityCode,
  CabinClassCode, Stock, CheckInBaggageAllow, CheckInBaggageType, CabinBaggageType, CabinBaggageAllow, isActive, OnRequest)
VALUES (NULLIF(@TransportModalityId, 0), @TransportMasterId, @ModalityName, @ModalityNameAr, @ModalityCode,
  @CabinClassCode, @Stock, @CheckInBaggageAllow, @CheckInBaggageType, @CabinBaggageType, @CabinBaggageAllow, @isActive, @OnRequest)
ON CONFLICT (TransportModalityId) DO UPDATE SET TransportMasterId = excluded.TransportMasterId,
  ModalityName = excluded.ModalityName, ModalityNameAr = excluded.ModalityNameAr, ModalityCode = excluded.ModalityCode,
  CabinClassCode = excluded.CabinClassCode, Stock = excluded.Stock, CheckInBaggageAllow = excluded.CheckInBaggageAllow,
  CheckInBaggageType = excluded.CheckInBaggageType, CabinBaggageType = excluded.CabinBaggageType,
  CabinBaggageAllow = excluded.CabinBaggageAllow, isActive = excluded.isActive, OnRequest = excluded.OnRequest;
SELECT IIF(IFNULL(@TransportModalityId, 0) > 0, @TransportModalityId, last_insert_rowid()) AS TransportModalityId;

-- procedure: DeleteTransportModality
UPDATE TransportModality SET isActive = CASE WHEN isActive = 1 THEN 0 ELSE 1 END
WHERE TransportModalityId = @TransportModalityId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM TransportModality WHERE TransportModalityId = @TransportModalityId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetTransportStopSales
SELECT s.*, m.ModalityName FROM TransportStopSales s
LEFT JOIN TransportModality m ON m.TransportModalityId = s.TransportModalityId
WHERE s.TransportMasterId = @TransportMasterId
  AND (IFNULL(@TransportStopSalesId, 0) = 0 OR s.TransportStopSalesId = @TransportStopSalesId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR s.IsActive = 1)
ORDER BY s.TransportStopSalesId;

-- procedure: SaveTransportStopSales
INSERT INTO TransportStopSales (TransportStopSalesId, TransportMasterId, TransportModalityId, StopSalesFrom, StopSalesTo, IsActive)
VALUES (NULLIF(@TransportStopSalesId, 0), @TransportMasterId, @TransportModalityId, @StopSalesFrom, @StopSalesTo, @IsActive)
ON CONFLICT (TransportStopSalesId) DO UPDATE SET TransportMasterId = excluded.TransportMasterId,
  TransportModalityId = excluded.TransportModalityId, StopSalesFrom = excluded.StopSalesFrom,
  StopSalesTo = excluded.StopSalesTo, IsActive = excluded.IsActive;
SELECT IIF(IFNULL(@TransportStopSalesId, 0) > 0, @TransportStopSalesId, last_insert_rowid()) AS TransportStopSalesId;

-- procedure: DeleteTransportStopSales
UPDATE TransportStopSales SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE TransportStopSalesId = @TransportStopSalesId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM TransportStopSales WHERE TransportStopSalesId = @TransportStopSalesId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetTransportPrice
SELECT p.*, m.ModalityName FROM TransportPrice p
LEFT JOIN TransportModality m ON m.TransportModalityId = p.ModalityId
WHERE p.TransportMasterId = @TransportMasterId
  AND (IFNULL(@TransportPriceId, 0) = 0 OR p.TransportPriceId = @TransportPriceId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR p.IsActive = 1)
ORDER BY p.TransportPriceId;

-- procedure: SaveTransportPrice
INSERT INTO TransportPrice (TransportPriceId, TransportMasterId, ModalityId, PriceFromDate, PriceToDate, OperationalDays,
  IsBulkBooking, BulkBookTax, BulkBookBaseFare, AdultBaseFare, ChildBaseFare, InfantBaseFare, AdultTax, ChildTax, InfantTax,
  ChildAgeRangeMin, ChildAgeRangeMax, InfantAgeRangeMin, InfantAgeRangeMax)
VALUES (NULLIF(@TransportPriceId, 0), @TransportMasterId, @TransportModalityId, @PricesFromdate, @PricesTodate, @OperationalDays,
  @IsBulkBooking, @BulkBookTax, @BulkBookBaseFare, @AdultBaseFare, @ChildBaseFare, @InfantBaseFare, @AdultTax, @ChildTax,
  @InfantTax, @ChildAgeRangeMin, @ChildAgeRangeMax, @InfantAgeRangeMin, @InfantAgeRangeMax)
ON CONFLICT (TransportPriceId) DO UPDATE SET TransportMasterId = excluded.TransportMasterId, ModalityId = excluded.ModalityId,
  PriceFromDate = excluded.PriceFromDate, PriceToDate = excluded.PriceToDate, OperationalDays = excluded.OperationalDays,
  IsBulkBooking = excluded.IsBulkBooking, BulkBookTax = excluded.BulkBookTax, BulkBookBaseFare = excluded.BulkBookBaseFare,
  AdultBaseFare = excluded.AdultBaseFare, ChildBaseFare = excluded.ChildBaseFare, InfantBaseFare = excluded.InfantBaseFare,
  AdultTax = excluded.AdultTax, ChildTax = excluded.ChildTax, InfantTax = excluded.InfantTax,
  ChildAgeRangeMin = excluded.ChildAgeRangeMin, ChildAgeRangeMax = excluded.ChildAgeRangeMax,
  InfantAgeRangeMin = excluded.InfantAgeRangeMin, InfantAgeRangeMax = excluded.InfantAgeRangeMax;
SELECT IIF(IFNULL(@TransportPriceId, 0) > 0, @TransportPriceId, last_insert_rowid()) AS TransportPriceId;

-- procedure: DeleteTransportPrice
UPDATE TransportPrice SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE TransportPriceId = @TransportPriceId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM TransportPrice WHERE TransportPriceId = @TransportPriceId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetInventoryTransportItinerary
SELECT * FROM TransportItinerary
WHERE TransportMasterId = @TransportMasterId
  AND (IFNULL(@TransportIternaryId, 0) = 0 OR TransportIternaryId = @TransportIternaryId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY TransportIternaryId;

-- procedure: GetInventoryTransportItineraryDetails
SELECT * FROM TransportItineraryDetails WHERE TransportIternaryId = @TransportIternaryId ORDER BY TransportItineraryDetailsId;

-- procedure: SaveTransportItinerary
-- An update replaces the itinerary's legs, which the caller then saves again.
INSERT INTO TransportItinerary (TransportIternaryId, TransportMasterId, TransportTravelType, ItinararyStock, FromDate, ToDate,
  DepartureLocation, ArrivalLocation, Models, NumService, AirlinePNR, DepAirport, ArrAirport, IsActive)
VALUES (NULLIF(@TransportIternaryId, 0), @TransportMasterId, @TransportTravelType, @ItinararyStock, @FromDate, @ToDate,
  @DepartureLocation, @ArrivalLocation, @Models, @NumService, @AirlinePNR, @DepAirport, @ArrAirport, @IsActive)
ON CONFLICT (TransportIternaryId) DO UPDATE SET TransportMasterId = excluded.TransportMasterId,
  TransportTravelType = excluded.TransportTravelType, ItinararyStock = excluded.ItinararyStock, FromDate = excluded.FromDate,
  ToDate = excluded.ToDate, DepartureLocation = excluded.DepartureLocation, ArrivalLocation = excluded.ArrivalLocation,
  Models = excluded.Models, NumService = excluded.NumService, AirlinePNR = excluded.AirlinePNR,
  DepAirport = excluded.DepAirport, ArrAirport = excluded.ArrAirport, IsActive = excluded.IsActive;
DELETE FROM TransportItineraryDetails WHERE TransportIternaryId = @TransportIternaryId;
SELECT IIF(IFNULL(@TransportIternaryId, 0) > 0, @TransportIternaryId,
  (SELECT MAX(TransportIternaryId) FROM TransportItinerary)) AS TransportIternaryId;

-- procedure: SaveTransportItineraryDetails
INSERT INTO TransportItineraryDetails (TransportIternaryId, Airline, FlightNo, FlightClass, TravelDirectionType, Duration,
  DurationSecond, JourneyGroup, PlusDays, DepAirport, DepDate, DepartureTime, DepartureTimeSecond, DepTerminal, ArrAirport,
  ArrDate, ArrivalTime, ArrivalTimeSecond, ArrivalTerminal, DepStation, ArrStation)
VALUES (@TransportIternaryId, @Airline, @FlightNo, @FlightClass, @TravelDirectionType, @Duration, @DurationSecond,
  @JourneyGroup, @PlusDays, @DepAirport, @DepDate, @DepartureTime, @DepartureTimeSecond, @DepTerminal, @ArrAirport, @ArrDate,
  @ArrivalTime, @ArrivalTimeSecond, @ArrivalTerminal, @DepStation, @ArrStation);

-- procedure: DeleteInventoryTransportItinerary
UPDATE TransportItinerary SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE TransportIternaryId = @TransportIternaryId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM TransportItineraryDetails WHERE TransportIternaryId = @TransportIternaryId AND IFNULL(@isOnlyDisable, 0) = 0;
DELETE FROM TransportItinerary WHERE TransportIternaryId = @TransportIternaryId AND IFNULL(@isOnlyDisable, 0) = 0;

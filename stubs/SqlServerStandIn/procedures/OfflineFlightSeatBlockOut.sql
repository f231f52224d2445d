-- SQL Server stand-in: the procedures of 009 OfflineFlightSeatBlockOut (pre-bought seat deals).
-- Their names come to different table keys; the update saves a new deal when @DealID is 0.
CREATE TABLE IF NOT EXISTS FlightOfflineDeals (
    DealID INTEGER PRIMARY KEY, DealName, DealDescription, AirlineCode, DealRules, Source, Destination, CabinType,
    RBD, ValidFrom, ValidTo, OnwardArrival, ReturnArrival, AdultRate, ChildRate, InfantRate, BlockOutSeats,
    IsActive, IsRoundTrip, GroupPNR, BlackOutDates, FareRules, BaggageAllowance, OnwardStartTime, OnwardEndTime,
    ReturnStartTime, ReturnEndTime, OfflineImage, OnwardNextDayArrival, ReturnNextDayArrival, OnwardTotalDuration,
    ReturnTotalDuration, OnwardFlightNo, ReturnFlightNo, FareRulesDescription);

-- procedure: SelectAllFlightOfflineDealDetails
SELECT * FROM FlightOfflineDeals ORDER BY DealID;

-- procedure: SelectFlightDealDetailsWithID
SELECT * FROM FlightOfflineDeals WHERE DealID = @DealID;

-- procedure: UpdateFlightOfflineBookingDetails
UPDATE FlightOfflineDeals SET DealName = @DealName, DealDescription = @DealDescription, AirlineCode = @AirlineCode,
    DealRules = @DealRules, Source = @Source, Destination = @Destination, CabinType = @CabinType, RBD = @RBD,
    ValidFrom = @ValidFrom, ValidTo = @ValidTo, OnwardArrival = @OnwardArrival, ReturnArrival = @ReturnArrival,
    AdultRate = @AdultRate, ChildRate = @ChildRate, InfantRate = @InfantRate, BlockOutSeats = @BlockOutSeats,
    IsActive = @IsActive, IsRoundTrip = @IsRoundTrip, GroupPNR = @GroupPNR, BlackOutDates = @BlackOutDates,
    FareRules = @FareRules, BaggageAllowance = @BaggageAllowance, OnwardStartTime = @OnwardStartTime,
    OnwardEndTime = @OnwardEndTime, ReturnStartTime = @ReturnStartTime, ReturnEndTime = @ReturnEndTime,
    OfflineImage = @OfflineImage, OnwardNextDayArrival = @OnwardNextDayArrival,
    ReturnNextDayArrival = @ReturnNextDayArrival, OnwardTotalDuration = @OnwardTotalDuration,
    ReturnTotalDuration = @ReturnTotalDuration, OnwardFlightNo = @OnwardFlightNo, ReturnFlightNo = @ReturnFlightNo,
    FareRulesDescription = @FareRulesDescription
WHERE DealID = @DealID AND IFNULL(@DealID, 0) > 0;
INSERT INTO FlightOfflineDeals (DealName, DealDescription, AirlineCode, DealRules, Source, Destination, CabinType,
    RBD, ValidFrom, ValidTo, OnwardArrival, ReturnArrival, AdultRate, ChildRate, InfantRate, BlockOutSeats, IsActive,
    IsRoundTrip, GroupPNR, BlackOutDates, FareRules, BaggageAllowance, OnwardStartTime, OnwardEndTime,
    ReturnStartTime, ReturnEndTime, OfflineImage, OnwardNextDayArrival, ReturnNextDayArrival, OnwardTotalDuration,
    ReturnTotalDuration, OnwardFlightNo, ReturnFlightNo, FareRulesDescription)
SELECT @DealName, @DealDescription, @AirlineCode, @DealRules, @Source, @Destination, @CabinType, @RBD, @ValidFrom,
    @ValidTo, @OnwardArrival, @ReturnArrival, @AdultRate, @ChildRate, @InfantRate, @BlockOutSeats, @IsActive,
    @IsRoundTrip, @GroupPNR, @BlackOutDates, @FareRules, @BaggageAllowance, @OnwardStartTime, @OnwardEndTime,
    @ReturnStartTime, @ReturnEndTime, @OfflineImage, @OnwardNextDayArrival, @ReturnNextDayArrival,
    @OnwardTotalDuration, @ReturnTotalDuration, @OnwardFlightNo, @ReturnFlightNo, @FareRulesDescription
WHERE IFNULL(@DealID, 0) <= 0;

-- procedure: DeleteFlightDeal
DELETE FROM FlightOfflineDeals WHERE DealID = @DealID;

-- procedure: DisableEnableFlightOfflineDeals
UPDATE FlightOfflineDeals SET IsActive = @Flag WHERE DealID = @DealID;

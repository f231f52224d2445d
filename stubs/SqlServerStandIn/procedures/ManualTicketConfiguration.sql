-- SQL Server stand-in: the procedures of 009 ManualTicketConfiguration. Their names come to
-- different table keys (Manuval/Manual, Details/Configuration), and the toggle sets the flag given.
CREATE TABLE IF NOT EXISTS ManualTicketConfiguration (
    ManuvalTicketId INTEGER PRIMARY KEY, AirlineCode, SourceCode, DestinationCode, CabinCode, ClassCode,
    APIId, TodayDate, IsActive, IsActiveSource, IsActiveDestination);

-- procedure: SelectAllManuvalTicketDetails
SELECT ManuvalTicketId, AirlineCode, SourceCode, DestinationCode, CabinCode, ClassCode, APIId AS APIID,
       TodayDate, IsActive, IsActiveSource, IsActiveDestination
FROM ManualTicketConfiguration ORDER BY ManuvalTicketId;

-- procedure: InsertManualTicketConfigurationDetails
-- An id above 0 updates that rule, else a rule is inserted.
UPDATE ManualTicketConfiguration SET AirlineCode = @AirlineCode, SourceCode = @SourceCode,
    DestinationCode = @DestinationCode, CabinCode = @CabinCode, ClassCode = @ClassCode, APIId = @APIId,
    TodayDate = @TodayDate, IsActive = @IsActive, IsActiveSource = @IsActiveSource,
    IsActiveDestination = @IsActiveDestination
WHERE ManuvalTicketId = @ManuvalTicketId AND IFNULL(@ManuvalTicketId, 0) > 0;
INSERT INTO ManualTicketConfiguration (AirlineCode, SourceCode, DestinationCode, CabinCode, ClassCode, APIId,
    TodayDate, IsActive, IsActiveSource, IsActiveDestination)
SELECT @AirlineCode, @SourceCode, @DestinationCode, @CabinCode, @ClassCode, @APIId, @TodayDate, @IsActive,
    @IsActiveSource, @IsActiveDestination
WHERE IFNULL(@ManuvalTicketId, 0) <= 0;

-- procedure: DeleteManualTicketByID
DELETE FROM ManualTicketConfiguration WHERE ManuvalTicketId = @ManuvalTicketId;

-- procedure: DisableEnableManuvalTicketConfiguration
UPDATE ManualTicketConfiguration SET IsActive = @Flag WHERE ManuvalTicketId = @ManualTicketID;

-- SQL Server stand-in: the procedures of 009 FlightCombinationFlowSettings (id / active filters, and the
-- disable that the screen shows as a status toggle).
CREATE TABLE IF NOT EXISTS FlightCombinationSettings (IDCombination INTEGER PRIMARY KEY, SalesChannel, IsGDSGDSEnabled,
  IsLCCLCCEnabled, IsGDSLCCEnabled, IsLCCGDSEnabled, IsNDCGDSEnabled, IsGDSNDCEnabled, IsLCCNDCEnabled, IsNDCLCCEnabled,
  ResultCountPerGroup, CreatedBy, CreatedOn, IsActive DEFAULT 1);

-- procedure: SaveFlightCombinationSettings
-- Id 0 inserts (active), else updates.
INSERT INTO FlightCombinationSettings (SalesChannel, IsGDSGDSEnabled, IsLCCLCCEnabled, IsGDSLCCEnabled, IsLCCGDSEnabled,
  IsNDCGDSEnabled, IsGDSNDCEnabled, IsLCCNDCEnabled, IsNDCLCCEnabled, ResultCountPerGroup, CreatedBy, CreatedOn)
SELECT @SalesChannel, @IsGDSGDSEnabled, @IsLCCLCCEnabled, @IsGDSLCCEnabled, @IsLCCGDSEnabled, @IsNDCGDSEnabled, @IsGDSNDCEnabled,
  @IsLCCNDCEnabled, @IsNDCLCCEnabled, @ResultCountPerGroup, @CreatedBy, @CreatedOn
WHERE IFNULL(@IDCombination, 0) <= 0;
UPDATE FlightCombinationSettings SET SalesChannel = @SalesChannel, IsGDSGDSEnabled = @IsGDSGDSEnabled,
  IsLCCLCCEnabled = @IsLCCLCCEnabled, IsGDSLCCEnabled = @IsGDSLCCEnabled, IsLCCGDSEnabled = @IsLCCGDSEnabled,
  IsNDCGDSEnabled = @IsNDCGDSEnabled, IsGDSNDCEnabled = @IsGDSNDCEnabled, IsLCCNDCEnabled = @IsLCCNDCEnabled,
  IsNDCLCCEnabled = @IsNDCLCCEnabled, ResultCountPerGroup = @ResultCountPerGroup, CreatedBy = @CreatedBy, CreatedOn = @CreatedOn
WHERE IDCombination = @IDCombination;

-- procedure: GetFlightCombinationSettings
SELECT * FROM FlightCombinationSettings
WHERE (IFNULL(@IDCombination, 0) = 0 OR IDCombination = @IDCombination) AND (NOT IFNULL(@isOnlyActive, 0) OR IsActive = 1)
ORDER BY IDCombination;

-- procedure: DisableflightCombinationSettings
-- isOnlyDisable flips the active flag; otherwise the row is deleted.
UPDATE FlightCombinationSettings SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE @isOnlyDisable AND IDCombination = @IDCombination;
DELETE FROM FlightCombinationSettings WHERE NOT @isOnlyDisable AND IDCombination = @IDCombination;

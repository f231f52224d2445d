-- SQL Server stand-in: the procedures of 009 TransitVisaConfig (the reads name the API and transaction type,
-- filter on id / active, and disable is a flag of the delete).
CREATE TABLE IF NOT EXISTS TransitVisaConfiguration (ID INTEGER PRIMARY KEY, APIId, AgencyId, TransactionTypeId, OriginCode,
  DestinationCode, SearchType, IATABranchId, AirlineCode, SourceCountry, DestCountry, IsSourceAllAirport, IsDestAllAirport,
  FromDate, ToDate, UserName, TransitMessageEn, TransitMessageAr, CreatedAt, IsActive DEFAULT 1);

-- procedure: SaveTransitVisaConfiguration
-- Id 0 inserts (active), else updates; returns the id.
INSERT INTO TransitVisaConfiguration (APIId, AgencyId, TransactionTypeId, OriginCode, DestinationCode, SearchType, IATABranchId,
  AirlineCode, SourceCountry, DestCountry, IsSourceAllAirport, IsDestAllAirport, FromDate, ToDate, UserName, TransitMessageEn,
  TransitMessageAr, CreatedAt)
SELECT @APIID, @AgencyID, @TransactionTypeId, @OriginCode, @DestinationCode, @SearchType, @IATABranchId, @AirlineCode,
  @SourceCountry, @DestCountry, @IsSourceAllAirport, @IsDestAllAirport, @FromDate, @ToDate, @UserName, @TransitMessageEn,
  @TransitMessageAr, @CreatedAt
WHERE IFNULL(@ID, 0) <= 0;
UPDATE TransitVisaConfiguration SET APIId = @APIID, AgencyId = @AgencyID, TransactionTypeId = @TransactionTypeId,
  OriginCode = @OriginCode, DestinationCode = @DestinationCode, SearchType = @SearchType, IATABranchId = @IATABranchId,
  AirlineCode = @AirlineCode, SourceCountry = @SourceCountry, DestCountry = @DestCountry,
  IsSourceAllAirport = @IsSourceAllAirport, IsDestAllAirport = @IsDestAllAirport, FromDate = @FromDate, ToDate = @ToDate,
  UserName = @UserName, TransitMessageEn = @TransitMessageEn, TransitMessageAr = @TransitMessageAr
WHERE ID = @ID;
SELECT ID FROM TransitVisaConfiguration WHERE ID = CASE WHEN IFNULL(@ID, 0) <= 0 THEN last_insert_rowid() ELSE @ID END;

-- procedure: GetTransitVisaConfigurations
-- @ID 0 = all rows; @isOnlyActive keeps the active ones. A branch, agency or type of 0 has no name, which the
-- repository shows as "All".
SELECT v.ID, v.APIId, a.APIName, v.IATABranchId, b.BranchName, v.AgencyId, ag.AgencyName, v.TransactionTypeId,
       t.TransactionType, v.OriginCode, v.DestinationCode, v.SearchType, v.AirlineCode, v.SourceCountry, v.DestCountry,
       v.IsSourceAllAirport, v.IsDestAllAirport, v.FromDate, v.ToDate, v.TransitMessageEn, v.TransitMessageAr, v.IsActive,
       v.UserName
FROM TransitVisaConfiguration v
LEFT JOIN APIMaster a ON a.APIId = v.APIId
LEFT JOIN TransactionType t ON t.TransactionTypeId = v.TransactionTypeId
LEFT JOIN IATABranches b ON b.IATABranchId = v.IATABranchId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = v.AgencyId
WHERE (IFNULL(@ID, 0) = 0 OR v.ID = @ID) AND (NOT IFNULL(@isOnlyActive, 0) OR v.IsActive = 1)
ORDER BY v.ID;

-- procedure: DeleteTransitVisaConfiguration
-- isOnlyDisable flips the active flag; otherwise the row is deleted.
UPDATE TransitVisaConfiguration SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END WHERE @isOnlyDisable AND ID = @ID;
DELETE FROM TransitVisaConfiguration WHERE NOT @isOnlyDisable AND ID = @ID;

-- SQL Server stand-in: the procedures of 009 PosManagement. One table holds the airline-wise and the IP-wise
-- rows (IsIpwise); reads name the API (APIMaster), the credential set (APICredentials, ApiManagement.sql) and
-- the country (Lookup.sql); the feature switch flips the active flag of the rows of its kind.
CREATE TABLE IF NOT EXISTS POSDetails (POSId INTEGER PRIMARY KEY, MetaTypeId, DefaultAPI, DefaultHAP, ApiId, HapId, CountryCode,
  ModifiedBy, IsDefaultHap, Airport, AirportUpdate, CabinType, AirlineCode, CountryAirpotCode, IsIpwise, SalesChanelID,
  IsActive DEFAULT 1);

-- procedure: UpdatePOSDetailsNew
INSERT INTO POSDetails (MetaTypeId, DefaultAPI, DefaultHAP, ApiId, HapId, CountryCode, ModifiedBy, IsDefaultHap, Airport,
  AirportUpdate, CabinType, AirlineCode, CountryAirpotCode, IsIpwise, SalesChanelID)
VALUES (@MetatypeId, @DefaultApiId, @DefaultHapId, @ApiId, @HapId, @CountryCode, @ModifiedBy, @IsDefaultHap, @Airport,
  @AirportUpdate, @CabinType, @AirlineCode, @CountryAirpotCode, @IsIpwise, @SalesChanelID);

-- procedure: POSDetailsUpdatesNew
UPDATE POSDetails SET MetaTypeId = @MetatypeId, DefaultAPI = @DefaultApiId, DefaultHAP = @DefaultHapId, ApiId = @ApiId,
  HapId = @HapId, CountryCode = @CountryCode, ModifiedBy = @ModifiedBy, IsDefaultHap = @IsDefaultHap, Airport = @Airport,
  AirportUpdate = @AirportUpdate, CabinType = @CabinType, AirlineCode = @AirlineCode, CountryAirpotCode = @CountryAirpotCode,
  IsIpwise = @IsIpwise, SalesChanelID = @SalesChanelID
WHERE POSId = @POSId;

-- procedure: SelectAllPOSDetails
SELECT p.*, a.APIName, c.Value AS PCCName, co.CountryName FROM POSDetails p
LEFT JOIN APIMaster a ON a.APIId = p.ApiId
LEFT JOIN APICredentials c ON c.HapId = p.HapId AND c.Key = 'Credential Name'
LEFT JOIN Country co ON co.CountryCode = p.CountryCode
WHERE p.IsIpwise = 1 ORDER BY p.POSId;

-- procedure: SelectAllPOSDetailsNew
SELECT p.*, a.APIName, c.Value AS PCCName, co.CountryName FROM POSDetails p
LEFT JOIN APIMaster a ON a.APIId = p.ApiId
LEFT JOIN APICredentials c ON c.HapId = p.HapId AND c.Key = 'Credential Name'
LEFT JOIN Country co ON co.CountryCode = p.CountryCode
WHERE IFNULL(p.IsIpwise, 0) = 0 ORDER BY p.POSId;

-- procedure: SelectSpecificPOSDetailsNew
SELECT p.*, a.APIName, c.Value AS PCCName, co.CountryName FROM POSDetails p
LEFT JOIN APIMaster a ON a.APIId = p.ApiId
LEFT JOIN APICredentials c ON c.HapId = p.HapId AND c.Key = 'Credential Name'
LEFT JOIN Country co ON co.CountryCode = p.CountryCode
WHERE p.POSId = @POSId;

-- procedure: DeleteSpecificPOSDetailsNew
DELETE FROM POSDetails WHERE POSId = @POSId;

-- procedure: EnableDisablePOSSettings
UPDATE POSDetails SET IsActive = CASE WHEN IFNULL(IsActive, 1) = 1 THEN 0 ELSE 1 END WHERE IFNULL(IsIpwise, 0) = @IsIpWise;

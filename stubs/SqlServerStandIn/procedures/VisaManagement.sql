-- SQL Server stand-in: 009 VisaManagement procedures (reads filter on the active flag; the save returns the id;
-- the delete flips the active flag when @isOnlyDisable, else removes the row).
CREATE TABLE IF NOT EXISTS IVisaManagementBasic (IVisaMasterId INTEGER PRIMARY KEY, VisaCountryName, VisaCountryCode, VisaCountryType, EVisa, OnArrival, TransitStopoverVisa, VisaThroughPackage, AuthorizedVisaOffices,
  EmbassyConsulate, Amount, VisaCurrency, VisaRemark, IsActive DEFAULT 1);

-- procedure: GetIVisaManagementBasic
SELECT * FROM IVisaManagementBasic
WHERE (IFNULL(@IVisaMasterId, 0) = 0 OR IVisaMasterId = @IVisaMasterId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY IVisaMasterId;

-- procedure: SaveIVisaManagementBasic
INSERT INTO IVisaManagementBasic (IVisaMasterId, VisaCountryName, VisaCountryCode, VisaCountryType, EVisa, OnArrival, TransitStopoverVisa, VisaThroughPackage, AuthorizedVisaOffices,
  EmbassyConsulate, Amount, VisaCurrency, VisaRemark, IsActive)
VALUES (NULLIF(@IVisaMasterId, 0), @VisaCountryName, @VisaCountryCode, @VisaCountryType, @EVisa, @OnArrival, @TransitStopoverVisa, @VisaThroughPackage, @AuthorizedVisaOffices,
  @EmbassyConsulate, @Amount, @VisaCurrency, @VisaRemark, @IsActive)
ON CONFLICT (IVisaMasterId) DO UPDATE SET VisaCountryName = excluded.VisaCountryName, VisaCountryCode = excluded.VisaCountryCode, VisaCountryType = excluded.VisaCountryType, EVisa = excluded.EVisa,
  OnArrival = excluded.OnArrival, TransitStopoverVisa = excluded.TransitStopoverVisa, VisaThroughPackage = excluded.VisaThroughPackage, AuthorizedVisaOffices = excluded.AuthorizedVisaOffices,
  EmbassyConsulate = excluded.EmbassyConsulate, Amount = excluded.Amount, VisaCurrency = excluded.VisaCurrency, VisaRemark = excluded.VisaRemark,
  IsActive = excluded.IsActive;
SELECT IIF(IFNULL(@IVisaMasterId, 0) > 0, @IVisaMasterId, (SELECT MAX(IVisaMasterId) FROM IVisaManagementBasic)) AS IVisaMasterId;

-- procedure: DeleteIVisaManagementBasic
UPDATE IVisaManagementBasic SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE IVisaMasterId = @IVisaMasterId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM IVisaManagementBasic WHERE IVisaMasterId = @IVisaMasterId AND IFNULL(@isOnlyDisable, 0) = 0;

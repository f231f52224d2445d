-- SQL Server stand-in: 009 SupplierAirPortManagement's one procedure, whose @Flag picks the work:
-- 0 insert, 1 list, 2 delete, 3 read one, 4 update. Reads name the API from APIMaster (ApiBalanceCheck.sql).
CREATE TABLE IF NOT EXISTS SupplierAirports (Id INTEGER PRIMARY KEY, ApiId, SupplierAirportsList, SupplierAirportsRoute,
  CabinClass, IsActive, IsAirportsList, IsOnline);

-- procedure: UpdateSupplierAirports
INSERT INTO SupplierAirports (ApiId, SupplierAirportsList, SupplierAirportsRoute, CabinClass, IsActive, IsAirportsList, IsOnline)
SELECT @ApiId, @SupplierAirportsList, @SupplierAirportsRoute, @CabinClass, @IsActive, @IsAirportsList, @IsOnline WHERE @Flag = 0;
UPDATE SupplierAirports SET ApiId = @ApiId, SupplierAirportsList = @SupplierAirportsList,
  SupplierAirportsRoute = @SupplierAirportsRoute, CabinClass = @CabinClass, IsActive = @IsActive,
  IsAirportsList = @IsAirportsList, IsOnline = @IsOnline
WHERE @Flag = 4 AND Id = @Id;
DELETE FROM SupplierAirports WHERE @Flag = 2 AND Id = @Id;
SELECT s.Id, s.ApiId, a.APIName, s.SupplierAirportsList, s.SupplierAirportsRoute, s.CabinClass, s.IsAirportsList, s.IsOnline, s.IsActive
FROM SupplierAirports s LEFT JOIN APIMaster a ON a.APIId = s.ApiId
WHERE @Flag = 1 OR (@Flag = 3 AND s.Id = @Id)
ORDER BY s.Id;

-- SQL Server stand-in: the procedures of 009 CashOnDeliverySettings.
-- Airlines: CODAirlineDetails holds one row per supplier API; a save's first call (@IsFirstTime 0)
-- replaces all rows; the list names the API and the airlines of the comma-separated code lists. Time slots: CODTimeTable, keyed by TimeId; Availability is the capacity (no COD
-- bookings here). Service charges: CODServiceCharge, keyed by ServiceID; a new charge for a city and area
-- makes the earlier one of that city and area a previous charge (IsCurrent 0): @Flag 1 lists the current
-- charges, 0 the previous ones. CODCity and CODArea hold the cities and areas; nothing in the API writes
-- them.
CREATE TABLE IF NOT EXISTS CODAirlineDetails (APIId, AirlineCode, AirlineExCode, IsActive);
CREATE TABLE IF NOT EXISTS CODTimeTable (TimeId INTEGER PRIMARY KEY, FromTime, ToTime, Capacity, CreatedDate);
CREATE TABLE IF NOT EXISTS CODServiceCharge (ServiceID INTEGER PRIMARY KEY, CityID, AreaID, ServiceCharge, BaseCurrency,
  CreatedDate, UserName, IsCurrent DEFAULT 1);
CREATE TABLE IF NOT EXISTS CODCity (CityID INTEGER PRIMARY KEY, CityName);
CREATE TABLE IF NOT EXISTS CODArea (AreaID INTEGER PRIMARY KEY, CityID, AreaName);

-- procedure: SelectAllCODAirlineDetails
SELECT CAST(c.APIId AS INTEGER) AS APIId, a.APIName, c.AirlineCode,
  (SELECT group_concat(m.Name, ', ') FROM AirlineMaster m WHERE ',' || c.AirlineCode || ',' LIKE '%,' || m.Code || ',%') AS AirlineName,
  c.AirlineExCode,
  (SELECT group_concat(m.Name, ', ') FROM AirlineMaster m WHERE ',' || c.AirlineExCode || ',' LIKE '%,' || m.Code || ',%') AS ExAirlineName,
  c.IsActive
FROM CODAirlineDetails c LEFT JOIN APIMaster a ON a.APIId = CAST(c.APIId AS INTEGER) ORDER BY c.rowid;

-- procedure: InsertCODAirlineListDetails
DELETE FROM CODAirlineDetails WHERE @IsFirstTime = 0;
INSERT INTO CODAirlineDetails (APIId, AirlineCode, AirlineExCode, IsActive)
SELECT @APIId, @AirlineCode, @AirlineExCode, @IsActive WHERE @APIId <> '';

-- procedure: SelectAllCODTimeTableDetails
SELECT TimeId, FromTime, ToTime, Capacity, Capacity AS Availability, CreatedDate FROM CODTimeTable ORDER BY TimeId;

-- procedure: SelectAllCODTimeTableDetailsByID
SELECT TimeId, FromTime, ToTime, Capacity, Capacity AS Availability, CreatedDate FROM CODTimeTable WHERE TimeId = @TimeId;

-- procedure: UpdateCODTimeTableDetails
UPDATE CODTimeTable SET FromTime = @FromTime, ToTime = @ToTime, Capacity = @Capacity WHERE TimeId = @TimeId AND @Flag = 1;
INSERT INTO CODTimeTable (FromTime, ToTime, Capacity, CreatedDate)
SELECT @FromTime, @ToTime, @Capacity, datetime('now') WHERE @Flag = 0;

-- procedure: DeleteCODTimeTableDetailsById
DELETE FROM CODTimeTable WHERE TimeId = @TimeId;

-- procedure: SelectAllServiceChargeForCOD
SELECT s.ServiceID, s.CityID, c.CityName, s.AreaID, a.AreaName, s.ServiceCharge, s.UserName, s.CreatedDate
FROM CODServiceCharge s LEFT JOIN CODCity c ON c.CityID = s.CityID LEFT JOIN CODArea a ON a.AreaID = s.AreaID
WHERE s.IsCurrent = @Flag ORDER BY s.ServiceID;

-- procedure: SelectAllCODServiceChargeById
SELECT s.ServiceID, s.CityID, c.CityName, s.AreaID, a.AreaName, s.ServiceCharge, s.UserName, s.CreatedDate
FROM CODServiceCharge s LEFT JOIN CODCity c ON c.CityID = s.CityID LEFT JOIN CODArea a ON a.AreaID = s.AreaID
WHERE s.ServiceID = @ServiceID;

-- procedure: InsertCashonDeliveryServiceCharge
UPDATE CODServiceCharge SET IsCurrent = 0 WHERE CityID = @CityID AND AreaID = @AreaID AND IsCurrent = 1;
INSERT INTO CODServiceCharge (CityID, AreaID, ServiceCharge, BaseCurrency, CreatedDate, UserName)
VALUES (@CityID, @AreaID, @ServiceCharge, @BaseCurrency, @paramGetDate, @UserName);

-- procedure: DeleteCashonDeliveryServiceCharge
DELETE FROM CODServiceCharge WHERE ServiceID = @ServiceID;

-- procedure: SelectAllCitiesForCOD
SELECT CityID, CityName FROM CODCity ORDER BY CityName;

-- procedure: SelectAllAreasForCOD
SELECT AreaID, AreaName FROM CODArea WHERE CityID = @CityID ORDER BY AreaName;

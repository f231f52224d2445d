-- SQL Server stand-in: 009 BusStop procedures whose generic answer would be wrong.
CREATE TABLE IF NOT EXISTS BusStopMaster (Id INTEGER PRIMARY KEY, BusStopId INTEGER, BusStopCountryCode, BusStopCity,
  BusStopName, IsActive DEFAULT 1, BusStopNameAr);

-- procedure: GetBusStopMaster
-- One stop by id, or all (id 0); only the active ones when @isOnlyActive.
SELECT * FROM BusStopMaster
WHERE (IFNULL(@BusStopId, 0) = 0 OR BusStopId = @BusStopId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY Id;

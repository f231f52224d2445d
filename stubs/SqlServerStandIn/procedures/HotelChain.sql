-- SQL Server stand-in: 009 HotelChain procedures whose generic answer would be wrong.
CREATE TABLE IF NOT EXISTS HotelChainMaster (Id INTEGER PRIMARY KEY, HotelChainMasterId INTEGER, HotelChainName,
  HotelChainNameAr, HotelChainCode, IsActive DEFAULT 1);

-- procedure: GetHotelChainMasterDetails
-- One chain by id, or all (id 0); only the active ones when @isOnlyActive.
SELECT * FROM HotelChainMaster
WHERE (IFNULL(@HotelChainMasterId, 0) = 0 OR HotelChainMasterId = @HotelChainMasterId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY Id;

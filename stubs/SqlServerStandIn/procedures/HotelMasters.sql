-- SQL Server stand-in: 009 HotelMasters reads that filter on the active flag (saves and deletes take the generic
-- answer: upsert by the id parameter, and delete or flip the active flag on @isOnlyDisable).
CREATE TABLE IF NOT EXISTS FacilityMaster (Id INTEGER PRIMARY KEY, FacilityMasterId INTEGER, FacilityName, FacilityNameAr,
  FacilityCode, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS AmenitiesMaster (Id INTEGER PRIMARY KEY, AmenitiesMasterId INTEGER, AmenitiesName,
  AmenitiesNameAr, AmenitiesCode, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS MealPlanTypeMaster (Id INTEGER PRIMARY KEY, MealPlanTypeMasterId INTEGER, MealPlanTypeName,
  MealPlanTypeNameAr, IsDefault DEFAULT 0, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS HotelFreeFlowTagMaster (Id INTEGER PRIMARY KEY, HotelFreeFlowTagId INTEGER, HotelFreeFlowTagName,
  HotelFreeFlowTagNameAr, IsActive DEFAULT 1);

-- procedure: GetFacilityMaster
SELECT * FROM FacilityMaster
WHERE (IFNULL(@FacilityMasterId, 0) = 0 OR FacilityMasterId = @FacilityMasterId) AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY Id;

-- procedure: GetAmenitiesMaster
SELECT * FROM AmenitiesMaster
WHERE (IFNULL(@AmenitiesMasterId, 0) = 0 OR AmenitiesMasterId = @AmenitiesMasterId) AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY Id;

-- procedure: GetHotelFreeFlowTagMaster
SELECT * FROM HotelFreeFlowTagMaster
WHERE (IFNULL(@HotelFreeFlowTagId, 0) = 0 OR HotelFreeFlowTagId = @HotelFreeFlowTagId) AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY Id;

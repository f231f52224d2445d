-- SQL Server stand-in: 009 RecommendedHotelSettings procedures (save by @Id read back as RecommendedHotelId,
-- filters by type/id/active, several distance rows per hotel).
CREATE TABLE IF NOT EXISTS RecommendedHotel (RecommendedHotelId INTEGER PRIMARY KEY, Type, CaxHotelId, CaxHotelName,
  IsRecommended, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS DistanceFromHotel (Id INTEGER PRIMARY KEY, RecommendedHotelID, DistanceFrom, DistanceFromAr, Value);

-- procedure: GetRecommendedHotelDetails
SELECT * FROM RecommendedHotel
WHERE (IFNULL(@Type, 0) = 0 OR Type = @Type)
  AND (IFNULL(@RecommendedHotelID, 0) = 0 OR RecommendedHotelId = @RecommendedHotelID)
  AND (IFNULL(@IsActive, 0) = 0 OR IsActive = 1)
ORDER BY RecommendedHotelId;

-- procedure: SaveRecommendedHotelDetails
-- Insert (@Id 0) or update; an update replaces the hotel's distance rows, which the caller saves again. Returns the id.
UPDATE RecommendedHotel SET Type = @Type, CaxHotelId = @CaxHotelId, CaxHotelName = @CaxHotelName,
  IsRecommended = @IsRecommended, IsActive = @IsActive WHERE RecommendedHotelId = @Id;
DELETE FROM DistanceFromHotel WHERE RecommendedHotelID = @Id;
INSERT INTO RecommendedHotel (Type, CaxHotelId, CaxHotelName, IsRecommended, IsActive)
SELECT @Type, @CaxHotelId, @CaxHotelName, @IsRecommended, @IsActive
WHERE NOT EXISTS (SELECT 1 FROM RecommendedHotel WHERE RecommendedHotelId = @Id);
SELECT CASE WHEN EXISTS (SELECT 1 FROM RecommendedHotel WHERE RecommendedHotelId = @Id) THEN @Id ELSE last_insert_rowid() END AS RecommendedHotelId;

-- procedure: SaveDistanceFromHotelDetails
INSERT INTO DistanceFromHotel (RecommendedHotelID, DistanceFrom, DistanceFromAr, Value)
VALUES (@RecommendedHotelID, @DistanceFrom, @DistanceFromAr, @Value);

-- procedure: GetDistanceFromHotelDetails
SELECT DistanceFrom, DistanceFromAr, Value FROM DistanceFromHotel WHERE RecommendedHotelID = @RecommendedHotelID ORDER BY Id;

-- procedure: DeleteRecommendedHotelDetails
-- @isOnlyDisable flips the active flag; else the hotel and its distance rows go.
UPDATE RecommendedHotel SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE RecommendedHotelId = @RecommendedHotelId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM DistanceFromHotel WHERE RecommendedHotelID = @RecommendedHotelId AND IFNULL(@isOnlyDisable, 0) = 0;
DELETE FROM RecommendedHotel WHERE RecommendedHotelId = @RecommendedHotelId AND IFNULL(@isOnlyDisable, 0) = 0;

-- SQL Server stand-in: the procedures of 009 UmrahGuide. The list filters on @Location (the saved
-- UmrahType) when it is set, and reads take @UmrahGuideID for the saved @UmrahID; a save stamps Date.
CREATE TABLE IF NOT EXISTS UmrahGuide (
  UmrahID INTEGER PRIMARY KEY AUTOINCREMENT, Name, Description, UmrahType, ImageUrl, Latitude, Longitude, IsActive, ArabicName,
  ArabicDescription, Date);

-- procedure: GetUmrahGuideDetails
SELECT * FROM UmrahGuide
WHERE (IFNULL(@UmrahGuideID, 0) = 0 OR UmrahID = @UmrahGuideID)
  AND (IFNULL(@Location, '') = '' OR lower(UmrahType) = lower(@Location))
ORDER BY UmrahID;

-- procedure: InsertUmrahGuide
INSERT INTO UmrahGuide (Name, Description, UmrahType, ImageUrl, Latitude, Longitude, IsActive, ArabicName, ArabicDescription, Date)
SELECT @Name, @Description, @UmrahType, @ImageUrl, @Latitude, @Longitude, @IsActive, @ArabicName, @ArabicDescription,
  strftime('%Y-%m-%d %H:%M:%f', 'now')
WHERE IFNULL(@UmrahID, 0) = 0;
UPDATE UmrahGuide SET Name = @Name, Description = @Description, UmrahType = @UmrahType, ImageUrl = @ImageUrl,
  Latitude = @Latitude, Longitude = @Longitude, IsActive = @IsActive, ArabicName = @ArabicName,
  ArabicDescription = @ArabicDescription, Date = strftime('%Y-%m-%d %H:%M:%f', 'now')
WHERE UmrahID = @UmrahID;

-- procedure: DeleteUmrahGuide
DELETE FROM UmrahGuide WHERE UmrahID = @ID AND IFNULL(@flag, 1) = 1;

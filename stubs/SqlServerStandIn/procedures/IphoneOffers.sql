-- SQL Server stand-in: the procedures of 009 IphoneOffers. The read takes id 0 as "all" and honours
-- @isOnlyActive; the delete procedure deletes, or with @isOnlyDisable flips isActive.
CREATE TABLE IF NOT EXISTS IphoneOffer (
  idIphoneOffer INTEGER PRIMARY KEY AUTOINCREMENT, offerName, homeImageUrl, isActive, NumberOfDays, PropertyType, Description, Culture,
  CreatedDate, Url);

-- procedure: usp_SelectIphoneOffers
SELECT * FROM IphoneOffer
WHERE (IFNULL(@idIphoneOffer, 0) = 0 OR idIphoneOffer = @idIphoneOffer)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR isActive = 1)
ORDER BY idIphoneOffer;

-- procedure: usp_InsertUpdateIphoneOffer
INSERT INTO IphoneOffer (offerName, homeImageUrl, isActive, NumberOfDays, PropertyType, Description, Culture, CreatedDate, Url)
SELECT @offerName, @homeImageUrl, @isActive, @NumberOfDays, @PropertyType, @Description, @Culture, @CreatedDate, @Url
WHERE IFNULL(@idIphoneOffer, 0) = 0;
UPDATE IphoneOffer SET offerName = @offerName, homeImageUrl = @homeImageUrl, isActive = @isActive,
  NumberOfDays = @NumberOfDays, PropertyType = @PropertyType, Description = @Description, Culture = @Culture, Url = @Url
WHERE idIphoneOffer = @idIphoneOffer;

-- procedure: usp_DeleteIphoneOffer
UPDATE IphoneOffer SET isActive = CASE WHEN isActive = 1 THEN 0 ELSE 1 END WHERE idIphoneOffer = @idIphoneOffer AND @isOnlyDisable = 1;
DELETE FROM IphoneOffer WHERE idIphoneOffer = @idIphoneOffer AND IFNULL(@isOnlyDisable, 0) = 0;

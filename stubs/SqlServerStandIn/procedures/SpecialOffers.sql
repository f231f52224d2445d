-- SQL Server stand-in: the procedures of 009 SpecialOffers.
CREATE TABLE IF NOT EXISTS SpecialOffer (
    idSpecialOffer INTEGER PRIMARY KEY, offerName, offerDescription, homeImageUrl, isActive DEFAULT 1, offerNameArabic,
    Specialoffer, culture, InclusionNExclusion, InclusionNExclusionArabic, AppImageUrl, IsHomeOffer,
    offerDescriptionArabic, createdOn DEFAULT CURRENT_TIMESTAMP);

-- procedure: usp_SelectSpecialOffers
-- @idSpecialOffer 0 selects all; @isOnlyActive and @IsHomeoffer narrow to active and home offers
-- when set; the window bounds the creation date.
SELECT * FROM SpecialOffer
WHERE (IFNULL(@idSpecialOffer, 0) = 0 OR idSpecialOffer = @idSpecialOffer)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR isActive = 1)
  AND (IFNULL(@IsHomeoffer, 0) = 0 OR IsHomeOffer = 1)
  AND datetime(createdOn) BETWEEN datetime(@validFrom) AND datetime(@validTo)
ORDER BY idSpecialOffer DESC;

-- procedure: usp_InsertUpdateSpecialOffer
-- @idSpecialOffer 0 inserts, else updates that offer.
UPDATE SpecialOffer SET offerName = @offerName, offerDescription = @offerDescription, homeImageUrl = @homeImageUrl,
    isActive = @isActive, offerNameArabic = @offerNameArabic, Specialoffer = @Specialoffer, culture = @Culture,
    InclusionNExclusion = @InclusionNExclusion, InclusionNExclusionArabic = @InclusionNExclusionArabic,
    AppImageUrl = @AppImageUrl, IsHomeOffer = @IsHomeOffer, offerDescriptionArabic = @offerDescriptionArabic
WHERE IFNULL(@idSpecialOffer, 0) > 0 AND idSpecialOffer = @idSpecialOffer;
INSERT INTO SpecialOffer (offerName, offerDescription, homeImageUrl, isActive, offerNameArabic, Specialoffer, culture,
    InclusionNExclusion, InclusionNExclusionArabic, AppImageUrl, IsHomeOffer, offerDescriptionArabic)
SELECT @offerName, @offerDescription, @homeImageUrl, @isActive, @offerNameArabic, @Specialoffer, @Culture,
    @InclusionNExclusion, @InclusionNExclusionArabic, @AppImageUrl, @IsHomeOffer, @offerDescriptionArabic
WHERE IFNULL(@idSpecialOffer, 0) = 0;

-- procedure: usp_DeleteSpecialOffer
-- @isOnlyDisable switches the offer on or off, else deletes it.
UPDATE SpecialOffer SET isActive = CASE WHEN isActive = 1 THEN 0 ELSE 1 END
WHERE idSpecialOffer = @idSpecialOffer AND @isOnlyDisable = 1;
DELETE FROM SpecialOffer WHERE idSpecialOffer = @idSpecialOffer AND IFNULL(@isOnlyDisable, 0) = 0;

-- SQL Server stand-in: the procedures of 009 SpecialOffersWithCouponCode. The property's name is read
-- from the TransactionType master (shaped as ApiBalanceCheck.sql and BlankBooking.sql have it;
-- nothing in the API writes it, seed it).
CREATE TABLE IF NOT EXISTS TransactionType (Id INTEGER PRIMARY KEY, TransactionTypeId, TransactionType);
CREATE TABLE IF NOT EXISTS CouponCodeSpecialOffer (
    SpecialOfferId INTEGER PRIMARY KEY, offerName, offerNameArabic, offerDescription, offerDescriptionArabic,
    HomeImageUrl, ValidFrom, ValidTo, IsActive DEFAULT 1, Culture, NoOfDays, PropertyType, CouponCode, CouponCodeId,
    termsNCondition, termsNConditionArabic, imageThumbUrl, imageUrl, Origin, Destination, AdvertisementTitle,
    AdvertisementDescription, AdvertisementImageUrl, SimilarOfferJsonString, Offersubtitle,
    createdOn DEFAULT CURRENT_TIMESTAMP);

-- procedure: SelectCouponcodeSpecialOffer
-- @SpecialOfferId 0 selects all; offers whose validity meets the window; @isOnlyActive narrows to
-- active offers and @IsValid 1 to those valid now.
SELECT o.*, (SELECT t.TransactionType FROM TransactionType t WHERE t.TransactionTypeId = o.PropertyType) AS TransactionType
FROM CouponCodeSpecialOffer o
WHERE (IFNULL(@SpecialOfferId, 0) = 0 OR SpecialOfferId = @SpecialOfferId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
  AND (IFNULL(@IsValid, 0) = 0 OR datetime('now', 'localtime') BETWEEN datetime(ValidFrom) AND datetime(ValidTo))
  AND datetime(ValidFrom) <= datetime(@validTo) AND datetime(ValidTo) >= datetime(@validFrom)
ORDER BY SpecialOfferId DESC;

-- procedure: UpdateCouponCodeSpecialOffer
-- @SpecialOfferId 0 inserts, else updates that offer.
UPDATE CouponCodeSpecialOffer SET offerName = @OfferName, offerNameArabic = @OfferNameArabic,
    offerDescription = @Description, offerDescriptionArabic = @DescriptionArabic, HomeImageUrl = @HomeImageUrl,
    ValidFrom = @ValidFrom, ValidTo = @ValidTo, IsActive = @IsActive, Culture = @Culture, NoOfDays = @NoOfDays,
    PropertyType = @PropertyType, CouponCode = @CouponCode, CouponCodeId = @CouponCodeId,
    termsNCondition = @TermsNConditionsJsonString, termsNConditionArabic = @TermsNConditionsJsonStringArabic,
    imageThumbUrl = @imageThumbUrl, imageUrl = @imageUrl, Origin = @Origin, Destination = @Destination,
    AdvertisementTitle = @AdvertisementTitle, AdvertisementDescription = @AdvertisementDescription,
    AdvertisementImageUrl = @AdvertisementImageUrl, SimilarOfferJsonString = @SimilarOfferJsonString,
    Offersubtitle = @Offersubtitle
WHERE IFNULL(@SpecialOfferId, 0) > 0 AND SpecialOfferId = @SpecialOfferId;
INSERT INTO CouponCodeSpecialOffer (offerName, offerNameArabic, offerDescription, offerDescriptionArabic, HomeImageUrl,
    ValidFrom, ValidTo, IsActive, Culture, NoOfDays, PropertyType, CouponCode, CouponCodeId, termsNCondition,
    termsNConditionArabic, imageThumbUrl, imageUrl, Origin, Destination, AdvertisementTitle, AdvertisementDescription,
    AdvertisementImageUrl, SimilarOfferJsonString, Offersubtitle)
SELECT @OfferName, @OfferNameArabic, @Description, @DescriptionArabic, @HomeImageUrl, @ValidFrom, @ValidTo, @IsActive,
    @Culture, @NoOfDays, @PropertyType, @CouponCode, @CouponCodeId, @TermsNConditionsJsonString,
    @TermsNConditionsJsonStringArabic, @imageThumbUrl, @imageUrl, @Origin, @Destination, @AdvertisementTitle,
    @AdvertisementDescription, @AdvertisementImageUrl, @SimilarOfferJsonString, @Offersubtitle
WHERE IFNULL(@SpecialOfferId, 0) = 0;

-- procedure: usp_DeleteSpecialOfferWithCouponCode
-- @isOnlyDisable switches the offer on or off, else deletes it.
UPDATE CouponCodeSpecialOffer SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE SpecialOfferId = @idSpecialOffer AND @isOnlyDisable = 1;
DELETE FROM CouponCodeSpecialOffer WHERE SpecialOfferId = @idSpecialOffer AND IFNULL(@isOnlyDisable, 0) = 0;

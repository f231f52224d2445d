-- SQL Server stand-in: 009 TourGuideManagement procedures (reads filter on the active flag; the save returns the id;
-- the delete flips the active flag when @isOnlyDisable, else removes the row).
CREATE TABLE IF NOT EXISTS ITourGuideBasic (TourGuideMasterId INTEGER PRIMARY KEY, TourGuideContractName, TourGuideName, TourGuideNameAr, TourGuideDetails, TourGuideEmail, TourGuidePhoneNo, TourGuideDescription, TourGuideDescriptionAr,
  TourGuideLanguagesKnown, TourGuideThumbImageName, IsActive DEFAULT 1);

-- procedure: GetITourGuideManagement
SELECT * FROM ITourGuideBasic
WHERE (IFNULL(@TourGuideMasterId, 0) = 0 OR TourGuideMasterId = @TourGuideMasterId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY TourGuideMasterId;

-- procedure: ISaveTourGuideBasic
INSERT INTO ITourGuideBasic (TourGuideMasterId, TourGuideContractName, TourGuideName, TourGuideNameAr, TourGuideDetails, TourGuideEmail, TourGuidePhoneNo, TourGuideDescription, TourGuideDescriptionAr,
  TourGuideLanguagesKnown, TourGuideThumbImageName, IsActive)
VALUES (NULLIF(@TourGuideMasterId, 0), @TourGuideContractName, @TourGuideName, @TourGuideNameAr, @TourGuideDetails, @TourGuideEmail, @TourGuidePhoneNo, @TourGuideDescription, @TourGuideDescriptionAr,
  @TourGuideLanguagesKnown, @TourGuideThumbImageName, @IsActive)
ON CONFLICT (TourGuideMasterId) DO UPDATE SET TourGuideContractName = excluded.TourGuideContractName, TourGuideName = excluded.TourGuideName, TourGuideNameAr = excluded.TourGuideNameAr, TourGuideDetails = excluded.TourGuideDetails,
  TourGuideEmail = excluded.TourGuideEmail, TourGuidePhoneNo = excluded.TourGuidePhoneNo, TourGuideDescription = excluded.TourGuideDescription, TourGuideDescriptionAr = excluded.TourGuideDescriptionAr,
  TourGuideLanguagesKnown = excluded.TourGuideLanguagesKnown, TourGuideThumbImageName = excluded.TourGuideThumbImageName, IsActive = excluded.IsActive;
SELECT IIF(IFNULL(@TourGuideMasterId, 0) > 0, @TourGuideMasterId, (SELECT MAX(TourGuideMasterId) FROM ITourGuideBasic)) AS TourGuideMasterId;

-- procedure: DeleteITourGuideBasic
UPDATE ITourGuideBasic SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE TourGuideMasterId = @TourGuideMasterId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITourGuideBasic WHERE TourGuideMasterId = @TourGuideMasterId AND IFNULL(@isOnlyDisable, 0) = 0;

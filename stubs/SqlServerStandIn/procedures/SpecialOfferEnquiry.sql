-- SQL Server stand-in: the procedures of 009 SpecialOfferEnquiry. The enquiries are made by the
-- sites (seed them); the admin API lists those made within a window and deletes one.
CREATE TABLE IF NOT EXISTS SpecialOfferEnquiry (
    idEnquiry INTEGER PRIMARY KEY, firstName, middleName, lastName, offerName, contactNo, emailId, offerDetails,
    moreDetails, createdOn DEFAULT CURRENT_TIMESTAMP, nationality, residencePermitCountry, purposeOfVisit);

-- procedure: usp_SelectSpecialOfferEnquiry
SELECT * FROM SpecialOfferEnquiry
WHERE (IFNULL(@idEnquiry, 0) = 0 OR idEnquiry = @idEnquiry)
  AND datetime(createdOn) BETWEEN datetime(@validFrom) AND datetime(@validTo)
ORDER BY idEnquiry DESC;

-- procedure: usp_DeleteSpecialOfferEnquiry
DELETE FROM SpecialOfferEnquiry WHERE idEnquiry = @idEnquiry;

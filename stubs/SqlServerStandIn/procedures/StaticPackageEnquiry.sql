-- SQL Server stand-in: the procedures of 009 StaticPackageEnquiry. The enquiries are made by the
-- sites (seed them); the admin API lists those made within a window and deletes one.
CREATE TABLE IF NOT EXISTS StaticPackageEnquiry (
    idEnquiry INTEGER PRIMARY KEY, PackageName, firstName, lastName, contactNo, emailId, moreDetails,
    createdOn DEFAULT CURRENT_TIMESTAMP, IataBranchID, CityName, FixedPackageDate, AdultCount, ChildCount,
    InfantCount, Passengers);

-- procedure: usp_SelectStaticPackageEnquiry
SELECT * FROM StaticPackageEnquiry
WHERE (IFNULL(@idEnquiry, 0) = 0 OR idEnquiry = @idEnquiry)
  AND datetime(createdOn) BETWEEN datetime(@validFrom) AND datetime(@validTo)
ORDER BY idEnquiry DESC;

-- procedure: usp_DeleteStaticPackageEnquiry
DELETE FROM StaticPackageEnquiry WHERE idEnquiry = @idEnquiry;

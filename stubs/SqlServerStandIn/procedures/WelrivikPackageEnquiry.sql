-- SQL Server stand-in: the procedures of 009 WelrivikPackageEnquiry. The packages and their
-- itineraries are built by users on the site (seed them); the admin API lists them, reads one's
-- itinerary, approves one (Status 2) and deletes one.
CREATE TABLE IF NOT EXISTS UserPackageDetails (
    AduserpackId INTEGER PRIMARY KEY, PackName, Description, Amount, ImageUrl, Currency, Status DEFAULT 1,
    PaasengerName, PaasengerEmail, PaasengerPhone);
CREATE TABLE IF NOT EXISTS UserPackageItineraryDetails (
    Id INTEGER PRIMARY KEY, PackageId, SlNo, PropertyId, SearchCriteria, SelectedTripInfo);

-- procedure: GetUserPackageDetails
SELECT * FROM UserPackageDetails ORDER BY AduserpackId DESC;

-- procedure: GetSelectedPackageItineraryDetails
SELECT SlNo, PropertyId, SearchCriteria, SelectedTripInfo FROM UserPackageItineraryDetails
WHERE PackageId = @PackageId ORDER BY SlNo;

-- procedure: InsertPackagDetails
UPDATE UserPackageDetails SET Status = @Status WHERE AduserpackId = @PackageId;

-- procedure: DeletePackageDetails
DELETE FROM UserPackageItineraryDetails WHERE PackageId = @PackageId;
DELETE FROM UserPackageDetails WHERE AduserpackId = @PackageId;

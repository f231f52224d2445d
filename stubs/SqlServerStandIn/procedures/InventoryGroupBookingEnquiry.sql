-- SQL Server stand-in: the procedures of 009 InventoryGroupBookingEnquiry. The enquiries are made by
-- the sites (seed them); the admin API lists them, reads one with its hotels and flights, saves a
-- status change and reads the history that each save writes.
CREATE TABLE IF NOT EXISTS InventoryGroupBookingEnquiry (
    GroupEnqId INTEGER PRIMARY KEY, GroupEnqUserId, GroupBookingType, GroupBookingEnqPriority, GroupEnqAgencyId,
    SalesChanel, GroupEnquiryType, GroupEnquiryAddons, AssignMainBranchId, AssignUserId, AssignUserName,
    GroupEnquiryStatus, ModifiedDate, AssignAgencyId, NextFollowUpDate, Remarks, IsNonStop, IsPassportRequired,
    CreateDate DEFAULT CURRENT_TIMESTAMP,
    Title, Firstname, Middlename, Lastname, PhoneNoCode, PhoneNo, PaxEmail, Comments, AdultCount, ChildCount,
    InfantCount, NationalityCode, CountryCode, PassportNumber, PassportExpiry, IssuingCountry, CivilId);
CREATE TABLE IF NOT EXISTS GroupEnquiryHotelDetails (
    Id INTEGER PRIMARY KEY, GroupEnqId, CheckInDate, CheckOutDate, City, NumberOfNight, Rating);
CREATE TABLE IF NOT EXISTS GroupEnquiryFlight (Id INTEGER PRIMARY KEY, GroupEnqId, CabinClass, PreferredAirline);
CREATE TABLE IF NOT EXISTS GroupEnquiryFlightDetails (Id INTEGER PRIMARY KEY, GroupEnqId, Source, Destination, TravelDate);
CREATE TABLE IF NOT EXISTS GroupBookingEnqHistory (
    GroupBookingEnqHistoryId INTEGER PRIMARY KEY, GroupEnqId, GroupEnqUserId, GroupEnquiryStatus,
    GroupBookingEnqPriority, Remarks, AssignUserName, ModifiedDate, NextFollowUpDate);

-- procedure: GetInventoryGroupBookingEnquiry
-- A filter of 0 (or a blank email) selects all.
SELECT * FROM InventoryGroupBookingEnquiry
WHERE (IFNULL(@GroupEnqId, 0) = 0 OR GroupEnqId = @GroupEnqId)
  AND (IFNULL(@GroupEnquiryStatus, 0) = 0 OR GroupEnquiryStatus = @GroupEnquiryStatus)
  AND (IFNULL(@GroupBookingEnqPriority, 0) = 0 OR GroupBookingEnqPriority = @GroupBookingEnqPriority)
  AND (IFNULL(@AssignAgencyId, 0) = 0 OR AssignAgencyId = @AssignAgencyId)
  AND (IFNULL(@AssignUserId, 0) = 0 OR AssignUserId = @AssignUserId)
  AND (IFNULL(@FilterEmail, '') = '' OR PaxEmail = @FilterEmail)
ORDER BY GroupEnqId DESC;

-- procedure: GetInventoryGroupBookingEnquiryHotelsAndFlights
-- Hotels, the flight header, the flight legs.
SELECT CheckInDate, CheckOutDate, City, NumberOfNight, Rating FROM GroupEnquiryHotelDetails WHERE GroupEnqId = @GroupEnqId ORDER BY Id;
SELECT CabinClass, PreferredAirline FROM GroupEnquiryFlight WHERE GroupEnqId = @GroupEnqId ORDER BY Id;
SELECT Source, Destination, TravelDate FROM GroupEnquiryFlightDetails WHERE GroupEnqId = @GroupEnqId ORDER BY Id;

-- procedure: SaveInventoryGroupBookingEnquiry
-- Updates the enquiry, writes one history line under the acting user (@GroupEnqUserId) and returns
-- the enquiry id (no row when the id is unknown).
UPDATE InventoryGroupBookingEnquiry SET
    GroupBookingType = @GroupBookingType, GroupBookingEnqPriority = @GroupBookingEnqPriority,
    GroupEnqAgencyId = @GroupEnqAgencyId, SalesChanel = @SalesChanel, GroupEnquiryType = @GroupEnquiryType,
    GroupEnquiryAddons = @GroupEnquiryAddons, AssignMainBranchId = @AssignMainBranchId, AssignUserId = @AssignUserId,
    AssignUserName = @AssignUserName, GroupEnquiryStatus = @GroupEnquiryStatus, ModifiedDate = @ModifiedDate,
    AssignAgencyId = @AssignAgencyId, NextFollowUpDate = @NextFollowUpDate, Remarks = @Remarks,
    IsNonStop = @IsNonStop, IsPassportRequired = @IsPassportRequired,
    Title = @Title, Firstname = @Firstname, Middlename = @Middlename, Lastname = @Lastname,
    PhoneNoCode = @PhoneNoCode, PhoneNo = @PhoneNo, PaxEmail = @PaxEmail, Comments = @Comments,
    AdultCount = @AdultCount, ChildCount = @ChildCount, InfantCount = @InfantCount,
    NationalityCode = @NationalityCode, CountryCode = @CountryCode, PassportNumber = @PassportNumber,
    PassportExpiry = @PassportExpiry, IssuingCountry = @IssuingCountry, CivilId = @CivilId
WHERE GroupEnqId = @GroupEnqId;
INSERT INTO GroupBookingEnqHistory (GroupEnqId, GroupEnqUserId, GroupEnquiryStatus, GroupBookingEnqPriority, Remarks,
    AssignUserName, ModifiedDate, NextFollowUpDate)
SELECT GroupEnqId, @GroupEnqUserId, @GroupEnquiryStatus, @GroupBookingEnqPriority, @Remarks, @AssignUserName,
    @ModifiedDate, @NextFollowUpDate
FROM InventoryGroupBookingEnquiry WHERE GroupEnqId = @GroupEnqId;
SELECT GroupEnqId FROM InventoryGroupBookingEnquiry WHERE GroupEnqId = @GroupEnqId;

-- procedure: GetGroupBookingEnqHistoryByID
SELECT * FROM GroupBookingEnqHistory WHERE GroupEnqId = @GroupEnqId ORDER BY GroupBookingEnqHistoryId DESC;

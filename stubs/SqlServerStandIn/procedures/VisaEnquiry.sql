-- SQL Server stand-in: the procedures of 009 VisaEnquiry. The enquiries are made by the sites (seed
-- them); the admin API lists them, reads one, saves a status change and reads the history that each
-- save writes.
CREATE TABLE IF NOT EXISTS VisaEnquiry (
    VisaEnquiryId INTEGER PRIMARY KEY, EnqUserId, EnqAgencyId, VisaEnqType, Fullname, PhoneNoCode, PhoneNo, PaxEmail,
    Comments, PaxCount, CountryCode, DateOfTravel, ModifiedDate, VisaEnqStatus, VisaEnqPriority, Remarks,
    AssignMainBranchId, AssignAgencyId, AssignUserId, AssignUserName, Destination, SalesChanel, VisaEnqSource,
    FollowUpDate, PaymentStatus, IsActive DEFAULT 1, CreateDate DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE IF NOT EXISTS VisaEnqHistory (
    VisaEnqHistoryId INTEGER PRIMARY KEY, VisaEnquiryId, EnqUserId, VisaEnqStatus, VisaEnqPriority, Remarks,
    AssignUserName, ModifiedDate, FollowUpDate);

-- procedure: GetVisaEnquiry
-- A filter of 0 (or a blank email) selects all. The source is read as Source.
SELECT *, VisaEnqSource AS Source FROM VisaEnquiry
WHERE (IFNULL(@VisaEnqId, 0) = 0 OR VisaEnquiryId = @VisaEnqId)
  AND (IFNULL(@VisaEnqStatus, 0) = 0 OR VisaEnqStatus = @VisaEnqStatus)
  AND (IFNULL(@VisaEnqPriority, 0) = 0 OR VisaEnqPriority = @VisaEnqPriority)
  AND (IFNULL(@PaxEmail, '') = '' OR PaxEmail = @PaxEmail)
  AND (IFNULL(@AssignAgencyId, 0) = 0 OR AssignAgencyId = @AssignAgencyId)
  AND (IFNULL(@AssignUserId, 0) = 0 OR AssignUserId = @AssignUserId)
ORDER BY VisaEnquiryId DESC;

-- procedure: SaveVisaEnquiry
-- Updates the enquiry, writes one history line under the acting user (@EnqUserId) and returns the
-- enquiry id (no row when the id is unknown).
UPDATE VisaEnquiry SET
    EnqAgencyId = @EnqAgencyId, VisaEnqType = @VisaEnqType, Fullname = @Fullname, PhoneNoCode = @PhoneNoCode,
    PhoneNo = @PhoneNo, PaxEmail = @PaxEmail, Comments = @Comments, PaxCount = @PaxCount, CountryCode = @CountryCode,
    DateOfTravel = @DateOfTravel, ModifiedDate = @ModifiedDate, VisaEnqStatus = @VisaEnqStatus,
    VisaEnqPriority = @VisaEnqPriority, Remarks = @Remarks, AssignMainBranchId = @AssignMainBranchId,
    AssignAgencyId = @AssignAgencyId, AssignUserId = @AssignUserId, AssignUserName = @AssignUserName,
    Destination = @Destination, SalesChanel = @SalesChanel, VisaEnqSource = @VisaEnqSource,
    FollowUpDate = @FollowUpDate, PaymentStatus = @PaymentStatus
WHERE VisaEnquiryId = @VisaEnquiryId;
INSERT INTO VisaEnqHistory (VisaEnquiryId, EnqUserId, VisaEnqStatus, VisaEnqPriority, Remarks, AssignUserName,
    ModifiedDate, FollowUpDate)
SELECT VisaEnquiryId, @EnqUserId, @VisaEnqStatus, @VisaEnqPriority, @Remarks, @AssignUserName, @ModifiedDate, @FollowUpDate
FROM VisaEnquiry WHERE VisaEnquiryId = @VisaEnquiryId;
SELECT VisaEnquiryId FROM VisaEnquiry WHERE VisaEnquiryId = @VisaEnquiryId;

-- procedure: GetVisaEnqHistoryByID
SELECT * FROM VisaEnqHistory WHERE VisaEnquiryId = @VisaEnquiryId ORDER BY VisaEnqHistoryId DESC;

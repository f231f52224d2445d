-- SQL Server stand-in: the procedures of 009 InventoryPackageEnquiry. The enquiries are made by the
-- sites (seed them); the admin API lists them, reads one, saves a status change and reads the
-- history that each save writes.
CREATE TABLE IF NOT EXISTS InventoryPackageEnquiry (
    PackageEnqId INTEGER PRIMARY KEY, PackageId, PackageName, PackageTypeId, EnqUserId, EnqAgencyId, PackageEnqType,
    PackageEnqContractNo, Fullname, PhoneNoCode, PhoneNo, PaxEmail, Comments, AdultCount, ChildCount, InfantCount,
    CountryCode, NationalityCode, ModifiedDate, PackageEnqStatus, PackageEnqPriority, Remarks, LinkPackage,
    AssignMainBranchId, AssignAgencyId, AssignUserId, AssignUserName, DepartureCity, DestinationCity,
    DestinationCountry, NextFollowUpDate, TravelDate, Source, SubSource, PaymentStatus, EnquiryDiscount,
    EnquiryMarkup, EnquiryTotal, PageContent, DeclineReason, IsActive DEFAULT 1, CreateDate DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE IF NOT EXISTS InventoryPackageEnqHistory (
    PackageEnqHistoryId INTEGER PRIMARY KEY, PackageEnqId, EnqUserId, EnqAgencyId, PackageEnqStatus,
    PackageEnqPriority, LinkPackage, Comments, AssignUserName, ModifiedDate, FollowUpDate);

-- procedure: GetInventoryPackageEnquiry
-- A filter of 0 (or a blank text) selects all. The package's name comes from the inventory package
-- (IPackage, see PackageAvailabilityCheck.sql); the name the enquiry was made under is PackageNameText.
SELECT e.*, p.IPackageName, e.PackageName AS PackageNameText
FROM InventoryPackageEnquiry e LEFT JOIN IPackage p ON p.IPackageId = e.PackageId
WHERE (IFNULL(@PackageEnqId, 0) = 0 OR e.PackageEnqId = @PackageEnqId)
  AND (IFNULL(@PackageEnqContractNo, '') = '' OR e.PackageEnqContractNo = @PackageEnqContractNo)
  AND (IFNULL(@PackageEnqStatus, 0) = 0 OR e.PackageEnqStatus = @PackageEnqStatus)
  AND (IFNULL(@PackageEnqPriority, 0) = 0 OR e.PackageEnqPriority = @PackageEnqPriority)
  AND (IFNULL(@PaxEmail, '') = '' OR e.PaxEmail = @PaxEmail)
  AND (IFNULL(@AssignAgencyId, 0) = 0 OR e.AssignAgencyId = @AssignAgencyId)
  AND (IFNULL(@AssignUserId, 0) = 0 OR e.AssignUserId = @AssignUserId)
ORDER BY e.PackageEnqId DESC;

-- procedure: SaveInventoryPackageEnquiry
-- Updates the enquiry, writes one history line under the acting user and agency (@EnqUserId,
-- @EnqAgencyId) and returns the enquiry id (no row when the id is unknown).
UPDATE InventoryPackageEnquiry SET
    PackageId = @PackageId, PackageName = @PackageName, PackageTypeId = @PackageTypeId, PackageEnqType = @PackageEnqType,
    PackageEnqContractNo = @PackageEnqContractNo, Fullname = @Fullname, PhoneNoCode = @PhoneNoCode, PhoneNo = @PhoneNo,
    PaxEmail = @PaxEmail, Comments = @Comments, AdultCount = @AdultCount, ChildCount = @ChildCount,
    InfantCount = @InfantCount, CountryCode = @CountryCode, NationalityCode = @NationalityCode,
    ModifiedDate = @ModifiedDate, PackageEnqStatus = @PackageEnqStatus, PackageEnqPriority = @PackageEnqPriority,
    Remarks = @Remarks, LinkPackage = @LinkPackage, AssignMainBranchId = @AssignMainBranchId,
    AssignAgencyId = @AssignAgencyId, AssignUserId = @AssignUserId, AssignUserName = @AssignUserName,
    DepartureCity = @DepartureCity, DestinationCity = @DestinationCity, DestinationCountry = @DestinationCountry,
    NextFollowUpDate = @NextFollowUpDate, TravelDate = @TravelDate, Source = @Source, SubSource = @SubSource,
    PaymentStatus = @PaymentStatus, EnquiryDiscount = @EnquiryDiscount, EnquiryMarkup = @EnquiryMarkup,
    EnquiryTotal = @EnquiryTotal, PageContent = @PageContent
WHERE PackageEnqId = @PackageEnqId;
INSERT INTO InventoryPackageEnqHistory (PackageEnqId, EnqUserId, EnqAgencyId, PackageEnqStatus, PackageEnqPriority,
    LinkPackage, Comments, AssignUserName, ModifiedDate, FollowUpDate)
SELECT PackageEnqId, @EnqUserId, @EnqAgencyId, @PackageEnqStatus, @PackageEnqPriority, @LinkPackage, @Remarks,
    @AssignUserName, @ModifiedDate, @NextFollowUpDate
FROM InventoryPackageEnquiry WHERE PackageEnqId = @PackageEnqId;
SELECT PackageEnqId FROM InventoryPackageEnquiry WHERE PackageEnqId = @PackageEnqId;

-- procedure: GetInventoryPackageEnqHistoryByID
SELECT * FROM InventoryPackageEnqHistory WHERE PackageEnqId = @PackageEnqId ORDER BY PackageEnqHistoryId DESC;

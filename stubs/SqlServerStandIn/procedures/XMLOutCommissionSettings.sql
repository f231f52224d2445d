-- SQL Server stand-in: the procedures of 009 XMLOutCommissionSettings. A header per branch/agency and its
-- booking ranges; the one select serves the list (Flag 0), one header (1) and its ranges (2).
CREATE TABLE IF NOT EXISTS XMLOutCommission (CommissionId INTEGER PRIMARY KEY, IATABranchId, AgencyId, EnableLookToBook,
  SearchBillingCycle, NoOfSearch, MinNoOfBookings, PenaltyAmount, EnableBookingCharge, BookingBillingCycle, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS BookingChargePriceRange (Id INTEGER PRIMARY KEY, CommissionId, BookingStartRange, BookingEndRange,
  CommissionAmount);

-- procedure: SaveXMLOutCommissionSettings
-- Id 0 inserts; @IsDisable only sets the active flag; returns the header id.
INSERT INTO XMLOutCommission (IATABranchId, AgencyId, EnableLookToBook, SearchBillingCycle, NoOfSearch, MinNoOfBookings,
  PenaltyAmount, EnableBookingCharge, BookingBillingCycle, IsActive)
SELECT @IATABranchId, @AgencyId, @EnableLookToBook, @SearchBillingCycle, @NoOfSearch, @MinNoOfBookings, @PenaltyAmount,
  @EnableBookingCharge, @BookingBillingCycle, @IsActive
WHERE IFNULL(@CommissionId, 0) = 0;
UPDATE XMLOutCommission SET IsActive = @IsActive WHERE @IsDisable AND CommissionId = @CommissionId;
UPDATE XMLOutCommission SET IATABranchId = @IATABranchId, AgencyId = @AgencyId, EnableLookToBook = @EnableLookToBook,
  SearchBillingCycle = @SearchBillingCycle, NoOfSearch = @NoOfSearch, MinNoOfBookings = @MinNoOfBookings,
  PenaltyAmount = @PenaltyAmount, EnableBookingCharge = @EnableBookingCharge, BookingBillingCycle = @BookingBillingCycle,
  IsActive = @IsActive
WHERE NOT @IsDisable AND CommissionId = @CommissionId;
SELECT CommissionId FROM XMLOutCommission
WHERE CommissionId = CASE WHEN IFNULL(@CommissionId, 0) = 0 THEN last_insert_rowid() ELSE @CommissionId END;

-- procedure: InsertBookingChargePriceRange
-- The first range of a save (@EditFlag) replaces the header's ranges.
DELETE FROM BookingChargePriceRange WHERE @EditFlag AND CommissionId = @CommissionId;
INSERT INTO BookingChargePriceRange (CommissionId, BookingStartRange, BookingEndRange, CommissionAmount)
VALUES (@CommissionId, @BookingStartRange, @BookingEndRange, @CommissionAmount);

-- procedure: SelectXMLOutCommissionList
-- One result set (the caller reads the first): header rows for Flag 0/1 with the branch and agency named,
-- the header's range rows for Flag 2.
SELECT CommissionId, IATABranchId, AgencyId, BranchName, AgencyName, EnableLookToBook, SearchBillingCycle, NoOfSearch,
       MinNoOfBookings, PenaltyAmount, EnableBookingCharge, BookingBillingCycle, IsActive,
       BookingStartRange, BookingEndRange, CommissionAmount
FROM (
  SELECT x.CommissionId, x.IATABranchId, x.AgencyId, b.BranchName, a.AgencyName, x.EnableLookToBook,
         x.SearchBillingCycle, x.NoOfSearch, x.MinNoOfBookings, x.PenaltyAmount, x.EnableBookingCharge, x.BookingBillingCycle,
         x.IsActive, NULL AS BookingStartRange, NULL AS BookingEndRange, NULL AS CommissionAmount, 0 AS Seq
  FROM XMLOutCommission x
  LEFT JOIN IATABranches b ON b.IATABranchId = x.IATABranchId
  LEFT JOIN AgencyDetails a ON a.AgencyId = x.AgencyId
  WHERE @Flag = 0 OR (@Flag = 1 AND x.CommissionId = @CommissionId)
  UNION ALL
  SELECT r.CommissionId, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL,
         r.BookingStartRange, r.BookingEndRange, r.CommissionAmount, r.Id
  FROM BookingChargePriceRange r
  WHERE @Flag = 2 AND r.CommissionId = @CommissionId)
ORDER BY CommissionId, Seq;

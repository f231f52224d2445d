-- SQL Server stand-in: sp_SelectGroupBookingDetails of 009 GroupBookingReport. Group booking
-- requests are made by the sites (seed them); @GroupbookingId 0 selects all, numbered by SlNo.
CREATE TABLE IF NOT EXISTS GroupBookingDetails (
    GroupBookingId INTEGER PRIMARY KEY, RequestType, BookedDate, fromDate, ToDate, FromCity, ToCity,
    FirstName, MiddleName, LastName, EmailId, Type);

-- procedure: sp_SelectGroupBookingDetails
SELECT ROW_NUMBER() OVER (ORDER BY BookedDate DESC, GroupBookingId DESC) AS SlNo, GroupBookingId, RequestType,
       BookedDate, fromDate, ToDate, FromCity, ToCity, FirstName, MiddleName, LastName, EmailId
FROM GroupBookingDetails
WHERE (IFNULL(@GroupbookingId, 0) = 0 OR GroupBookingId = @GroupbookingId)
  AND (IFNULL(@Type, '') = '' OR Type = @Type)
ORDER BY SlNo;

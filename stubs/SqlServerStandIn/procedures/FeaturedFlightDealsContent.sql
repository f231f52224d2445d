-- SQL Server stand-in: the procedure of 009 FeaturedFlightDealsContent. Its table FlightDeals is
-- created in FeaturedFlightDeals.sql; the content screen saves through InsertFlightDeals with Iscms.

-- procedure: GetFlightDealsContent
-- The deals saved through the content screen (Iscms), with their branch's name.
SELECT d.*, d.CountryRedirectionID AS SubDomineID, b.BranchName
FROM FlightDeals d LEFT JOIN IATABranches b ON b.IATABranchId = d.IATABranchId
WHERE d.Iscms = 1 AND (IFNULL(@DealID, 0) = 0 OR d.DealID = @DealID)
ORDER BY d.Priority, d.DealID;

-- SQL Server stand-in: the procedure of 009 FeaturedFlightDealsContent. Its table FlightDeals is
-- created in FeaturedFlightDeals.sql; the content screen saves through InsertFlightDeals with Iscms.

-- procedure: GetFlightDealsContent
-- The deals saved through the content screen (Iscms).
SELECT *, CountryRedirectionID AS SubDomineID FROM FlightDeals
WHERE Iscms = 1 AND (IFNULL(@DealID, 0) = 0 OR DealID = @DealID)
ORDER BY Priority, DealID;

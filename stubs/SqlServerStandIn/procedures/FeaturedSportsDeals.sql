-- SQL Server stand-in: the procedures of 009 FeaturedSportsDeals. Nothing in the admin API writes
-- these deals (seed them); it lists them, switches one on or off and deletes one.
CREATE TABLE IF NOT EXISTS FeaturedSportsDeals (
    DealId INTEGER PRIMARY KEY, EventName, HomeTeamCaption, AwayTeamCaption, HomeTeamImage, AwayTeamImage, EventDate,
    Eventtime, Sport, Tournament, Venue, City, Country, Entity, Location, SearchStartDate, SearchEndDate, Price,
    Currency, IsActive DEFAULT 1, IsTicketAvailable DEFAULT 1);

-- procedure: SelectFeaturedSportsDeals
SELECT * FROM FeaturedSportsDeals ORDER BY EventDate, DealId;

-- procedure: ActivateFeaturedSportsDealById
-- Switches the deal on or off.
UPDATE FeaturedSportsDeals SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END WHERE DealId = @DealId;

-- procedure: DeleteFeaturedSportsDealsById
DELETE FROM FeaturedSportsDeals WHERE DealId = @DealId;

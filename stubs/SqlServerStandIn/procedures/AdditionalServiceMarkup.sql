-- SQL Server stand-in: the procedures of 009 AdditionalServiceMarkup. Markups live in
-- AdditionalServiceMarkup, keyed by AdditionalServiceMarkupID, their seat markups in SeatMarkupDetails.
-- The read gives the markups (all for id 0) with their branch, agency and API names, then their seat
-- rows; the save returns the id; the seat rows come as a table (JSON here); the toggle flips IsActive;
-- DisableAdditionalServiceMarkup (the delete) marks the markup deleted and hides it from reads.
CREATE TABLE IF NOT EXISTS AdditionalServiceMarkup (AdditionalServiceMarkupID INTEGER PRIMARY KEY, IATABranchID, AgencyID,
  ApiID, AirlineCode, IsMetaSearch, MealsMarkup, IsMealsMarkupPercentage, IsSeatMarkupPercentage, MetaType, IsActive,
  CreatedDate, ModifiedDate, BaggageMarkup, IsBaggageMarkupPercentage, SalesChanel, IsDeleted DEFAULT 0);
CREATE TABLE IF NOT EXISTS SeatMarkupDetails (AdditionalServiceMarkupID, Seat, Markup);

-- procedure: SelectAdditionalServiceMarkup
SELECT a.*, b.BranchName, ag.AgencyName, api.APIName FROM AdditionalServiceMarkup a
LEFT JOIN IATABranches b ON b.IATABranchId = a.IATABranchID LEFT JOIN AgencyDetails ag ON ag.AgencyId = a.AgencyID
LEFT JOIN APIMaster api ON api.APIId = a.ApiID
WHERE a.IsDeleted = 0 AND (@AdditionalServiceMarkupID = 0 OR a.AdditionalServiceMarkupID = @AdditionalServiceMarkupID)
ORDER BY a.AdditionalServiceMarkupID;
SELECT s.AdditionalServiceMarkupID, s.Seat, s.Markup FROM SeatMarkupDetails s
JOIN AdditionalServiceMarkup a ON a.AdditionalServiceMarkupID = s.AdditionalServiceMarkupID AND a.IsDeleted = 0
WHERE @AdditionalServiceMarkupID = 0 OR s.AdditionalServiceMarkupID = @AdditionalServiceMarkupID
ORDER BY s.rowid;

-- procedure: InsertUpdateAdditionalServiceMarkup
UPDATE AdditionalServiceMarkup SET IATABranchID = @IATABranchID, AgencyID = @AgencyID, ApiID = @ApiID,
  AirlineCode = @AirlineCode, IsMetaSearch = @IsMetaSearch, MealsMarkup = @MealsMarkup,
  IsMealsMarkupPercentage = @IsMealsMarkupPercentage, IsSeatMarkupPercentage = @IsSeatMarkupPercentage,
  MetaType = @MetaType, IsActive = @IsActive, ModifiedDate = @ModifiedDate, BaggageMarkup = @BaggageMarkup,
  IsBaggageMarkupPercentage = @IsBaggageMarkupPercentage, SalesChanel = @SalesChanel
WHERE AdditionalServiceMarkupID = @AdditionalServiceMarkupID AND @AdditionalServiceMarkupID > 0;
INSERT INTO AdditionalServiceMarkup (IATABranchID, AgencyID, ApiID, AirlineCode, IsMetaSearch, MealsMarkup,
  IsMealsMarkupPercentage, IsSeatMarkupPercentage, MetaType, IsActive, CreatedDate, ModifiedDate, BaggageMarkup,
  IsBaggageMarkupPercentage, SalesChanel)
SELECT @IATABranchID, @AgencyID, @ApiID, @AirlineCode, @IsMetaSearch, @MealsMarkup, @IsMealsMarkupPercentage,
  @IsSeatMarkupPercentage, @MetaType, @IsActive, @CreatedDate, @ModifiedDate, @BaggageMarkup, @IsBaggageMarkupPercentage,
  @SalesChanel
WHERE @AdditionalServiceMarkupID <= 0;
SELECT AdditionalServiceMarkupID FROM AdditionalServiceMarkup WHERE AdditionalServiceMarkupID =
  CASE WHEN @AdditionalServiceMarkupID > 0 THEN @AdditionalServiceMarkupID ELSE last_insert_rowid() END;

-- procedure: DeleteSeatMarkupDetailsByMarkup
DELETE FROM SeatMarkupDetails WHERE AdditionalServiceMarkupID = @id;

-- procedure: InsertSeatMarkupDetails
INSERT INTO SeatMarkupDetails (AdditionalServiceMarkupID, Seat, Markup)
SELECT @AdditionalServiceMarkupID, json_extract(value, '$.Seat'), json_extract(value, '$.Markup') FROM json_each(@rows);

-- procedure: ToggleAdditionalServiceMarkupActive
UPDATE AdditionalServiceMarkup SET IsActive = CASE WHEN IsActive THEN 0 ELSE 1 END
WHERE AdditionalServiceMarkupID = @id AND IsDeleted = 0;

-- procedure: DisableAdditionalServiceMarkup
UPDATE AdditionalServiceMarkup SET IsDeleted = 1, IsActive = 0
WHERE AdditionalServiceMarkupID = @AdditionalServiceMarkupID AND IsDeleted = 0;

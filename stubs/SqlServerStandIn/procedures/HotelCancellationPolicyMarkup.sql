-- SQL Server stand-in: the procedures of 009 HotelCancellationPolicyMarkup. Markups live in
-- HotelCancellationPolicyMarkup, keyed by MarkupId. The read gives every markup for @MarkupId 0, else
-- that one, with the branch as BranchId, the branch, agency and API names, and the markup as text
-- (value and %/$) in MarkupString; the save returns the id; the toggle flips IsActive; the delete returns
-- the count of rows it removed.
CREATE TABLE IF NOT EXISTS HotelCancellationPolicyMarkup (MarkupId INTEGER PRIMARY KEY, IATABranchID, AgencyID, ApiID,
  Markup, IsPercentage, IsActive, CreatedBy, CreatedOn, ModifiedBy, SalesChannel);

-- procedure: GetAllHotelCancellationPolicyMarkups
SELECT m.MarkupId, m.IATABranchID AS BranchId, b.BranchName AS IataBranchName, m.AgencyID AS AgencyId, ag.AgencyName,
  m.ApiID AS ApiId, api.APIName AS ApiName, m.Markup, m.IsPercentage,
  printf('%g', m.Markup) || CASE WHEN m.IsPercentage THEN '%' ELSE '$' END AS MarkupString, m.SalesChannel, m.IsActive,
  m.CreatedBy, m.CreatedOn
FROM HotelCancellationPolicyMarkup m LEFT JOIN IATABranches b ON b.IATABranchId = m.IATABranchID
LEFT JOIN AgencyDetails ag ON ag.AgencyId = m.AgencyID LEFT JOIN APIMaster api ON api.APIId = m.ApiID
WHERE @MarkupId = 0 OR m.MarkupId = @MarkupId ORDER BY m.MarkupId;

-- procedure: SaveHotelCancellationPolicyMarkup
UPDATE HotelCancellationPolicyMarkup SET IATABranchID = @IATABranchID, AgencyID = @AgencyID, ApiID = @ApiID, Markup = @Markup,
  IsPercentage = @IsPercentage, IsActive = @IsActive, ModifiedBy = @ModifiedBy, SalesChannel = @SalesChannel
WHERE MarkupId = @MarkupId AND @MarkupId > 0;
INSERT INTO HotelCancellationPolicyMarkup (IATABranchID, AgencyID, ApiID, Markup, IsPercentage, IsActive, CreatedBy, CreatedOn,
  ModifiedBy, SalesChannel)
SELECT @IATABranchID, @AgencyID, @ApiID, @Markup, @IsPercentage, @IsActive, @CreatedBy, @CreatedOn, @ModifiedBy, @SalesChannel
WHERE @MarkupId <= 0;
SELECT MarkupId FROM HotelCancellationPolicyMarkup
WHERE MarkupId = CASE WHEN @MarkupId > 0 THEN @MarkupId ELSE last_insert_rowid() END;

-- procedure: ToggleHotelCancellationPolicyMarkupActive
UPDATE HotelCancellationPolicyMarkup SET IsActive = CASE WHEN IsActive THEN 0 ELSE 1 END WHERE MarkupId = @id;

-- procedure: DeleteHotelCancellationPolicyMarkup
DELETE FROM HotelCancellationPolicyMarkup WHERE MarkupId = @MarkupId;
SELECT changes();

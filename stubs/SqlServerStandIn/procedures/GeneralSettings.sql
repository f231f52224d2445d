-- SQL Server stand-in: the procedures of 009 GeneralSettings. One settings row, read under the column names
-- the repository maps (they differ from the save's parameter names).
CREATE TABLE IF NOT EXISTS GeneralSettings (Id INTEGER PRIMARY KEY, HighlightServiceCharge, ShowDealFlightsOnly, AllowedMetaSearch,
  ShowTicketTotalAmount, HideAllDiscounts, MetaAllowedApis);

-- procedure: UpdateGeneralSettings
INSERT INTO GeneralSettings (Id) SELECT 1 WHERE NOT EXISTS (SELECT 1 FROM GeneralSettings);
UPDATE GeneralSettings SET HighlightServiceCharge = @isServiceChargeHighlighted, ShowDealFlightsOnly = @IsDealFlightsOnly,
  AllowedMetaSearch = @AllowedMetaSearch, ShowTicketTotalAmount = @ShowTicketTotalAmount, HideAllDiscounts = @HideAllDiscounts,
  MetaAllowedApis = @MetaAllowedApis;

-- procedure: SelectGeneralSettings
SELECT HighlightServiceCharge, ShowDealFlightsOnly, AllowedMetaSearch, ShowTicketTotalAmount, HideAllDiscounts
FROM GeneralSettings ORDER BY Id LIMIT 1;

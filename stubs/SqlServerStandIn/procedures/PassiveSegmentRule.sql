-- SQL Server stand-in: the procedures of 009 PassiveSegmentRule (the read names the transaction type and both APIs).
CREATE TABLE IF NOT EXISTS PassiveSegmentRule (PassiveSegmentRuleId INTEGER PRIMARY KEY, Tittle, TransactionTypeId, Supplier,
  PassiveSegmentGDS, Airlines, SalesChanelIDs);

-- procedure: SaveUpdatePassiveSegmentRule
INSERT INTO PassiveSegmentRule (Tittle, TransactionTypeId, Supplier, PassiveSegmentGDS, Airlines, SalesChanelIDs)
SELECT @Tittle, @TransactionTypeId, @Supplier, @PassiveSegmentGDS, @Airlines, @SalesChanelIDs
WHERE IFNULL(@PassiveSegmentRuleId, 0) <= 0;
UPDATE PassiveSegmentRule SET Tittle = @Tittle, TransactionTypeId = @TransactionTypeId, Supplier = @Supplier,
  PassiveSegmentGDS = @PassiveSegmentGDS, Airlines = @Airlines, SalesChanelIDs = @SalesChanelIDs
WHERE PassiveSegmentRuleId = @PassiveSegmentRuleId;

-- procedure: GetPassiveSegmentRule
-- @ID 0 = all rules.
SELECT r.PassiveSegmentRuleId, r.Tittle, r.TransactionTypeId, t.TransactionType, r.Supplier, s.APIName AS SupplierApi,
       r.PassiveSegmentGDS, g.APIName AS PassiveSegmentGDSApi, r.Airlines, r.SalesChanelIDs
FROM PassiveSegmentRule r
LEFT JOIN TransactionType t ON t.TransactionTypeId = r.TransactionTypeId
LEFT JOIN APIMaster s ON s.APIId = r.Supplier
LEFT JOIN APIMaster g ON g.APIId = r.PassiveSegmentGDS
WHERE IFNULL(@ID, 0) = 0 OR r.PassiveSegmentRuleId = @ID
ORDER BY r.PassiveSegmentRuleId;

-- procedure: DeletePassiveSegmentRule
DELETE FROM PassiveSegmentRule WHERE PassiveSegmentRuleId = @ID;

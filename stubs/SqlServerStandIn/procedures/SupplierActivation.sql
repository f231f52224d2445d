-- SQL Server stand-in: the procedures of 009 SupplierActivation, shared with 009 SupplierConfiguration.
-- Sales channels are seed rows read by the generic GetSalesChanels (it orders by Id); the supplier-to-channel
-- mappings of a property type and branch are replaced as a unit, the new rows coming as a table parameter
-- (JSON rows in the stand-in). Credential sets and their branch links are in ApiManagement.sql.
CREATE TABLE IF NOT EXISTS SalesChanel (Id INTEGER PRIMARY KEY, SalesChanelID, Chanel, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS SalesChanelMapping (Id INTEGER PRIMARY KEY, SalesChanelID, HapId, IsActive, PropertyType, BranchId);

-- procedure: SelectAllApiCredentialsByApiidFromHapBranchReln
-- The key/value rows of the credential sets linked to the branch (of one API when @apiId > 0), with the API's type.
SELECT c.HapId, c.APIId, a.TransactionTypeId, c.Key, c.Value
FROM APICredentials c
JOIN APIBranchHap b ON b.HapId = c.HapId AND b.IATABranchId = @branchId
LEFT JOIN APIMaster a ON a.APIId = c.APIId
WHERE IFNULL(@apiId, 0) <= 0 OR c.APIId = @apiId
ORDER BY c.HapId, c.id;

-- procedure: GetSalesChanelConfigurationDetails
SELECT SalesChanelID, HapId, IsActive, PropertyType, BranchId FROM SalesChanelMapping
WHERE PropertyType = @PropertyType AND BranchId = @BranchId ORDER BY Id;

-- procedure: DeleteSalesChanelMappingByScope
DELETE FROM SalesChanelMapping WHERE PropertyType = @PropertyType AND BranchId = @BranchId;

-- procedure: InsertSalesChanelMappings
INSERT INTO SalesChanelMapping (SalesChanelID, HapId, IsActive, PropertyType, BranchId)
SELECT json_extract(value, '$.ChanelID'), json_extract(value, '$.HapId'), json_extract(value, '$.IsActive'), @PropertyType, @BranchId
FROM json_each(@rows);

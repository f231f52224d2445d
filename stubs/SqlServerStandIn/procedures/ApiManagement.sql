-- SQL Server stand-in: the credential-set procedures of 009 ApiManagement, shared with 009 SupplierCredentials.
-- A set (HapId) is key/value rows of APICredentials plus branch links in APIBranchHap; the API and its
-- transaction type (Property) come from APIMaster (ApiBalanceCheck.sql).
CREATE TABLE IF NOT EXISTS APICredentials (id INTEGER PRIMARY KEY, HapId, APIId, Property, Key, Value, HapCode, Active DEFAULT 1);
CREATE TABLE IF NOT EXISTS APIBranchHap (Id INTEGER PRIMARY KEY, HapId, IATABranchId);

-- procedure: SelectHapIdForApiCredentials
-- The next free id first (the scalar ApiManagement reads), then the highest one as Hap (SupplierCredentials adds 1).
SELECT IFNULL(MAX(HapId), 0) + 1 AS NextHapId, IFNULL(MAX(HapId), 0) AS Hap FROM APICredentials;

-- procedure: SaveAPICredentails
-- flag 1 updates the row by id; otherwise the set's row of that key is updated, else inserted.
UPDATE APICredentials SET Key = @Key, Value = @Value, APIId = @APIId, Active = IFNULL(@active, 1)
WHERE @flag = 1 AND id = @id;
UPDATE APICredentials SET Value = @Value, APIId = @APIId, Active = IFNULL(@active, 1)
WHERE NOT (@flag = 1 AND @id > 0) AND HapId = @HapId AND Key = @Key;
INSERT INTO APICredentials (HapId, APIId, Property, Key, Value, HapCode, Active)
SELECT @HapId, @APIId, IFNULL(@Property, 0), @Key, @Value, @HapCode, IFNULL(@active, 1)
WHERE NOT EXISTS (SELECT 1 FROM APICredentials WHERE HapId = @HapId AND Key = @Key)
  AND NOT (@flag = 1 AND EXISTS (SELECT 1 FROM APICredentials WHERE id = @id));
SELECT id FROM APICredentials WHERE (@flag = 1 AND id = @id) OR (HapId = @HapId AND Key = @Key) LIMIT 1;

-- procedure: SaveAPIBranchHapes
-- @Branches is "3,5," : the set's links are replaced by those ids.
DELETE FROM APIBranchHap WHERE HapId = @HapId;
WITH RECURSIVE split(part, rest) AS (
  SELECT '', IFNULL(@Branches, '') || ','
  UNION ALL SELECT substr(rest, 1, instr(rest, ',') - 1), substr(rest, instr(rest, ',') + 1) FROM split WHERE rest <> '')
INSERT INTO APIBranchHap (HapId, IATABranchId) SELECT DISTINCT @HapId, CAST(part AS INTEGER) FROM split WHERE trim(part) <> '';
SELECT COUNT(*) AS Count FROM APIBranchHap WHERE HapId = @HapId;

-- procedure: EnableDisableAPiStatuswithHap
UPDATE APICredentials SET Active = CASE WHEN IFNULL(Active, 1) IN (1, '1') THEN 0 ELSE 1 END WHERE HapId = @HapID;

-- procedure: GetCredentialsByAPITypeNew
-- One row per set: its Credential Name row with the API, its type, company and the names of its branches
-- (IATABranch.sql; companies in Lookup.sql). A filter of 0 or -1 is no filter.
SELECT c.id AS CredentialID, c.HapId, c.APIId, a.APIName, a.TransactionTypeId AS Property, t.TransactionType,
       t.TransactionType AS PropertyName, CAST(co.Value AS INTEGER) AS CompanyId, o.CompanyName,
       c.Key, c.Value, c.Value AS CredentialName,
       (SELECT group_concat(ib.BranchName, ', ' ORDER BY b.IATABranchId) FROM APIBranchHap b
        JOIN IATABranches ib ON ib.IATABranchId = b.IATABranchId WHERE b.HapId = c.HapId) AS BranchName,
       IFNULL(c.Active, 1) AS Active, IFNULL(c.Active, 1) AS IsActive
FROM APICredentials c
LEFT JOIN APIMaster a ON a.APIId = c.APIId
LEFT JOIN TransactionType t ON t.TransactionTypeId = a.TransactionTypeId
LEFT JOIN APICredentials co ON co.HapId = c.HapId AND co.Key = 'Company'
LEFT JOIN Organisation o ON o.CompanyId = CAST(co.Value AS INTEGER)
WHERE c.Key = 'Credential Name'
  AND (IFNULL(@APIType, 0) <= 0 OR c.APIId = @APIType)
  AND (IFNULL(@Property, 0) <= 0 OR a.TransactionTypeId = @Property)
  AND (IFNULL(@Hap, 0) <= 0 OR c.HapId = @Hap)
ORDER BY c.HapId DESC;

-- procedure: GetCredentialsByHapID
-- The set's key/value rows; the Company row comes once per linked branch (IATABranchId / BranchId, BranchName).
SELECT c.id AS CredentialID, c.id, c.Key, c.Value, c.APIId, c.HapId,
       ib.BranchName, b.IATABranchId, b.IATABranchId AS BranchId
FROM APICredentials c LEFT JOIN APIBranchHap b ON b.HapId = c.HapId AND c.Key = 'Company'
LEFT JOIN IATABranches ib ON ib.IATABranchId = b.IATABranchId
WHERE c.HapId = @HapID
ORDER BY c.id, b.IATABranchId;

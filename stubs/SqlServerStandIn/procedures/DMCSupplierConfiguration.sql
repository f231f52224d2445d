-- SQL Server stand-in: the procedures of 009 DMCSupplierConfiguration. One row per branch, transaction type
-- and DMC agency (a save of the same three updates its HapIds); reads name the type and the credential sets.
CREATE TABLE IF NOT EXISTS DMCSettings (DMCId INTEGER PRIMARY KEY, IATABranchId, TransactionTypeId, DMCAgencyId, HapIds);

-- procedure: UpdateDMCAPISettings
UPDATE DMCSettings SET HapIds = @DMCHapIds
WHERE IATABranchId = @IATABranchId AND TransactionTypeId = @TransactionTypeId AND DMCAgencyId = @DMCAgencyIds;
INSERT INTO DMCSettings (IATABranchId, TransactionTypeId, DMCAgencyId, HapIds)
SELECT @IATABranchId, @TransactionTypeId, @DMCAgencyIds, @DMCHapIds
WHERE NOT EXISTS (SELECT 1 FROM DMCSettings
  WHERE IATABranchId = @IATABranchId AND TransactionTypeId = @TransactionTypeId AND DMCAgencyId = @DMCAgencyIds);

-- procedure: SelectAllDMCSettings
SELECT d.DMCId, d.IATABranchId, t.TransactionType AS PropertyType, CAST(d.DMCAgencyId AS TEXT) AS DMCAgencyId, d.HapIds
FROM DMCSettings d LEFT JOIN TransactionType t ON t.TransactionTypeId = d.TransactionTypeId
ORDER BY d.DMCId;

-- procedure: SelectDMCSettingsById
-- HapIdList: the credential sets' names (ApiManagement.sql) of the ids in HapIds.
SELECT d.DMCId, d.IATABranchId, t.TransactionType AS PropertyType, d.TransactionTypeId, d.DMCAgencyId, d.HapIds,
       (SELECT group_concat(c.Value, ', ') FROM APICredentials c
        WHERE c.Key = 'Credential Name' AND ',' || d.HapIds || ',' LIKE '%,' || c.HapId || ',%') AS HapIdList
FROM DMCSettings d LEFT JOIN TransactionType t ON t.TransactionTypeId = d.TransactionTypeId
WHERE d.DMCId = @DMCId;

-- procedure: DeleteDMCSettings
DELETE FROM DMCSettings WHERE DMCId = @DMCId;

-- SQL Server stand-in: the procedures of 009 CacheManagement. A header per branch/agency and its L1/L2
-- supplier timeouts; reads use the header's own column names (IDCacheManagement, IDIataBranch, ...).
CREATE TABLE IF NOT EXISTS CacheManagementSettings (IDCacheManagement INTEGER PRIMARY KEY, IDIataBranch, IDAgency,
  L1CacheEnabled, L2CacheEnabled, IsActive DEFAULT 1, CreatedBy, CreatedOn);
CREATE TABLE IF NOT EXISTS CacheSupplierTimeOut (Id INTEGER PRIMARY KEY, IDCacheManagement, Supplier, CacheTimeOut, IsL1Cache);

-- procedure: UpdateCacheManagementSettings
-- A new header (id 0) is inserted; @IsDisable only sets the active flag; returns the header id.
INSERT INTO CacheManagementSettings (IDIataBranch, IDAgency, L1CacheEnabled, L2CacheEnabled, IsActive, CreatedBy, CreatedOn)
SELECT @IATABranchId, @AgencyId, @IsL1CacheEnabled, @IsL2CacheEnabled, @IsActive, @CreatedBy, @CreatedOn
WHERE IFNULL(@CacheManagementId, 0) = 0;
UPDATE CacheManagementSettings SET IsActive = @IsActive WHERE @IsDisable AND IDCacheManagement = @CacheManagementId;
UPDATE CacheManagementSettings SET IDIataBranch = @IATABranchId, IDAgency = @AgencyId, L1CacheEnabled = @IsL1CacheEnabled,
  L2CacheEnabled = @IsL2CacheEnabled, IsActive = @IsActive, CreatedBy = @CreatedBy, CreatedOn = @CreatedOn
WHERE NOT @IsDisable AND IDCacheManagement = @CacheManagementId;
SELECT IDCacheManagement FROM CacheManagementSettings
WHERE IDCacheManagement = CASE WHEN IFNULL(@CacheManagementId, 0) = 0 THEN last_insert_rowid() ELSE @CacheManagementId END;

-- procedure: InsertTimeOutSettings
-- The first row of a level (@EditFlag) replaces the level's rows (a level that is off gets one row of supplier 0).
DELETE FROM CacheSupplierTimeOut WHERE @EditFlag AND IDCacheManagement = @CacheManagementId AND IsL1Cache = @IsL1Cache;
INSERT INTO CacheSupplierTimeOut (IDCacheManagement, Supplier, CacheTimeOut, IsL1Cache)
VALUES (@CacheManagementId, @SupplierId, @CacheTimeOut, @IsL1Cache);

-- procedure: SelectCacheManagementSettings
-- Flag 0 lists all headers, Flag 1 reads one; the branch and agency are named.
SELECT c.IDCacheManagement, c.IsActive, c.IDIataBranch, b.BranchName, c.IDAgency, a.AgencyName,
       c.L1CacheEnabled, c.L2CacheEnabled, c.CreatedBy, c.CreatedOn
FROM CacheManagementSettings c
LEFT JOIN IATABranches b ON b.IATABranchId = c.IDIataBranch
LEFT JOIN AgencyDetails a ON a.AgencyId = c.IDAgency
WHERE @Flag = 0 OR c.IDCacheManagement = @CacheManagementId
ORDER BY c.IDCacheManagement;

-- procedure: SelectCacheManagementSuppliersSettings
-- Flag 1 reads the L1 timeouts, Flag 2 the L2 ones.
SELECT IDCacheManagement, Supplier,
       CASE WHEN IsL1Cache THEN CacheTimeOut END AS L1CacheTimeoutInMinutes,
       CASE WHEN NOT IsL1Cache THEN CacheTimeOut END AS L2CacheTimeoutInMinutes
FROM CacheSupplierTimeOut
WHERE IDCacheManagement = @CacheManagementId AND IsL1Cache = CASE WHEN @Flag = 1 THEN 1 ELSE 0 END
ORDER BY Id;

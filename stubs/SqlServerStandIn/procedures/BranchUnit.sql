-- SQL Server stand-in: the branch units of 009 BranchUnit (a company's units, type 1 Main or 2 Corporate).
CREATE TABLE IF NOT EXISTS BranchUnits (BranchUnitId INTEGER PRIMARY KEY, CompanyId, BranchUnit, BranchUnitType DEFAULT 1,
  SubDomainUrl, BranchLogo, IsActive DEFAULT 1);

-- procedure: GetBranchUnit
-- A filter of 0 (or none) is no filter.
SELECT u.BranchUnitId, u.CompanyId, c.CompanyName, u.BranchUnit, u.BranchUnitType,
       CASE u.BranchUnitType WHEN 2 THEN 'Corporate' ELSE 'Main' END AS BranchUnitTypeText,
       u.SubDomainUrl, u.BranchLogo, IFNULL(u.IsActive, 1) AS IsActive
FROM BranchUnits u LEFT JOIN Organisation c ON c.CompanyId = u.CompanyId
WHERE (IFNULL(@BranchUnitTypeId, 0) = 0 OR u.BranchUnitType = @BranchUnitTypeId)
  AND (IFNULL(@BranchUnitId, 0) = 0 OR u.BranchUnitId = @BranchUnitId)
ORDER BY u.BranchUnitId;

-- procedure: InsertBranchUnit
-- Id 0 inserts, else updates; the scalar is the unit's id, or 0 when the company already has a unit of that name.
INSERT INTO BranchUnits (CompanyId, BranchUnit, BranchUnitType, SubDomainUrl, BranchLogo, IsActive)
SELECT @CompanyId, @BranchUnit, @BranchUnitType, @SubDomainUrl, @BranchLogo, 1
WHERE IFNULL(@BranchUnitId, 0) = 0
  AND NOT EXISTS (SELECT 1 FROM BranchUnits WHERE CompanyId = @CompanyId AND BranchUnit = @BranchUnit);
SELECT CASE WHEN IFNULL(@BranchUnitId, 0) = 0 THEN CASE WHEN changes() > 0 THEN last_insert_rowid() ELSE 0 END
       ELSE IFNULL((SELECT BranchUnitId FROM BranchUnits WHERE BranchUnitId = @BranchUnitId
              AND NOT EXISTS (SELECT 1 FROM BranchUnits WHERE CompanyId = @CompanyId AND BranchUnit = @BranchUnit
                              AND BranchUnitId <> @BranchUnitId)), 0) END AS BranchUnitId;
UPDATE BranchUnits SET CompanyId = @CompanyId, BranchUnit = @BranchUnit, BranchUnitType = @BranchUnitType,
       SubDomainUrl = @SubDomainUrl, BranchLogo = @BranchLogo
WHERE IFNULL(@BranchUnitId, 0) > 0 AND BranchUnitId = @BranchUnitId
  AND NOT EXISTS (SELECT 1 FROM BranchUnits WHERE CompanyId = @CompanyId AND BranchUnit = @BranchUnit AND BranchUnitId <> @BranchUnitId);

-- procedure: BranchUnitDisableActivateById
UPDATE BranchUnits SET IsActive = CASE WHEN IFNULL(IsActive, 1) IN (1, '1') THEN 0 ELSE 1 END WHERE BranchUnitId = @BranchUnitId;

-- procedure: DeleteBranchUnit
DELETE FROM BranchUnits WHERE BranchUnitId = @BranchUnitId;

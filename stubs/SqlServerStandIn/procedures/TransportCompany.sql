-- SQL Server stand-in: 009 TransportCompany procedures whose generic answer would be wrong.
CREATE TABLE IF NOT EXISTS ITransportCompanyMaster (Id INTEGER PRIMARY KEY, ITransportCompanyId INTEGER,
  ITransportCompanyName, ITransportCompanyCode, IsActive DEFAULT 1);

-- procedure: GetITransportCompanyMaster
-- One company by id, or all (id 0); only the active ones when @isOnlyActive.
SELECT * FROM ITransportCompanyMaster
WHERE (IFNULL(@ITransportCompanyId, 0) = 0 OR ITransportCompanyId = @ITransportCompanyId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY Id;

-- procedure: DeleteITransporyCompanyMaster
-- (The name's spelling is the program's.) @isOnlyDisable flips the active flag, else the row goes.
UPDATE ITransportCompanyMaster SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ITransportCompanyId = @ITransportCompanyId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITransportCompanyMaster WHERE ITransportCompanyId = @ITransportCompanyId AND IFNULL(@isOnlyDisable, 0) = 0;

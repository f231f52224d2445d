-- SQL Server stand-in: QCTCredentails, the one procedure of 009 QCCManagement, which picks its
-- operation by @Flag (1 insert, 3 list, 4 get, 5 update, 6 delete, 7 toggle). Its single result
-- set is the rows the flag reads: all (3), the asked one (4) or the inserted one (1, whose first
-- column QCTID is the new id that Insert's ExecuteScalar reads).
CREATE TABLE IF NOT EXISTS QCTCredentails (
    QCTID INTEGER PRIMARY KEY, lstOriginCity, lstDestinationCity, validFrom, validTo, SupplierCode, PCC,
    Queueidentifier, Type, Active DEFAULT 1, IATABranchId, AgencyId, ApiId, HapId, CreatedDate, ModifiedDate);
-- The API names, as 009 ApiBalanceCheck's file makes them.
CREATE TABLE IF NOT EXISTS APIMaster (APIId INTEGER PRIMARY KEY, APIName, TransactionTypeId, IsActive DEFAULT 1);

-- procedure: QCTCredentails
INSERT INTO QCTCredentails (lstOriginCity, lstDestinationCity, validFrom, validTo, SupplierCode, PCC,
    Queueidentifier, Type, Active, IATABranchId, AgencyId, ApiId, HapId, CreatedDate)
SELECT @lstOriginCity, @lstDestinationCity, @validFrom, @validTo, @SupplierCode, @PCC,
    @Queueidentifier, @Type, 1, @IATABranchId, @AgencyId, @ApiId, @HapId, @paramGetDate
WHERE @Flag = 1;
UPDATE QCTCredentails SET lstOriginCity = @lstOriginCity, lstDestinationCity = @lstDestinationCity,
    validFrom = @validFrom, validTo = @validTo, SupplierCode = @SupplierCode, PCC = @PCC,
    Queueidentifier = @Queueidentifier, Type = @Type, IATABranchId = @IATABranchId, AgencyId = @AgencyId,
    ApiId = @ApiId, HapId = @HapId, ModifiedDate = @paramGetDate
WHERE @Flag = 5 AND QCTID = @QCTId;
DELETE FROM QCTCredentails WHERE @Flag = 6 AND QCTID = @QCTId;
UPDATE QCTCredentails SET Active = CASE WHEN IFNULL(Active, 1) THEN 0 ELSE 1 END, ModifiedDate = @paramGetDate
WHERE @Flag = 7 AND QCTID = @QCTId;
SELECT q.QCTID, q.lstOriginCity, q.lstDestinationCity, q.validFrom, q.validTo, q.SupplierCode, q.PCC,
       q.Queueidentifier, q.Type, q.Active, q.IATABranchId, q.AgencyId, q.ApiId, q.HapId, a.APIName
FROM QCTCredentails q LEFT JOIN APIMaster a ON a.APIId = q.ApiId
WHERE @Flag = 3 OR (@Flag = 4 AND q.QCTID = @QCTId) OR (@Flag = 1 AND q.QCTID = last_insert_rowid())
ORDER BY q.QCTID;

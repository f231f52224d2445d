-- SQL Server stand-in: 009 TransportManagement procedures. The contract read joins the supplier and the transport
-- company names and names the description and remark columns as the repository's mapper reads them; the save
-- refuses a contract name another contract holds (-2) and returns the id.
CREATE TABLE IF NOT EXISTS TransportManagement (TransportMasterId INTEGER PRIMARY KEY, TransportTypeId, SupplierManagementId,
  TransportCompany, TransportName, TransportDescription, TransportRemark, TransportNameAr, TransportDescriptionAr,
  TransportRemarkAr, TransportCurrency, TransportFromDate, TransportToDate, PackageTypeId, TransportContractName,
  IsActive DEFAULT 1, IsHighlight, SalesChannel, IATABranchId, ContractCreatedUserId, ContractCreatedAgencyId,
  ContractCreatedAgencyName);

-- procedure: GetTransportManagement
SELECT t.*, s.SupplierCompanyName, c.ITransportCompanyName
FROM TransportManagement t
LEFT JOIN InventorySupplierMaster s ON s.SupplierManagementId = t.SupplierManagementId
LEFT JOIN ITransportCompanyMaster c ON c.ITransportCompanyId = t.TransportCompany
WHERE (IFNULL(@TransportMasterId, 0) = 0 OR t.TransportMasterId = @TransportMasterId)
  AND (IFNULL(@TransportContractName, '') = '' OR t.TransportContractName LIKE '%' || @TransportContractName || '%')
  AND (IFNULL(@TransportTypeId, 0) = 0 OR t.TransportTypeId = @TransportTypeId)
  AND (IFNULL(@SupplierManagementId, 0) = 0 OR t.SupplierManagementId = @SupplierManagementId)
  AND (IFNULL(@TransportCompany, '') = '' OR t.TransportCompany = @TransportCompany)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR t.IsActive = 1)
  AND (IFNULL(@ContractCreatedUserId, -1) <= 0 OR t.ContractCreatedUserId = @ContractCreatedUserId)
  AND (IFNULL(@IATABranchId, 0) = 0 OR t.IATABranchId = @IATABranchId)
ORDER BY t.TransportMasterId;

-- procedure: SaveTransportManagementBasic
INSERT INTO TransportManagement (TransportMasterId, TransportTypeId, SupplierManagementId, TransportCompany, TransportName,
  TransportDescription, TransportRemark, TransportNameAr, TransportDescriptionAr, TransportRemarkAr, TransportCurrency,
  TransportFromDate, TransportToDate, PackageTypeId, TransportContractName, IsActive, IsHighlight, SalesChannel, IATABranchId,
  ContractCreatedUserId, ContractCreatedAgencyId, ContractCreatedAgencyName)
SELECT NULLIF(@TransportMasterId, 0), @TransportTypeId, @SupplierManagementId, @TransportCompany, @TransportName,
  @TransportDesc, @TransportRemarks, @TransportNameAr, @TransportDescAr, @TransportRemarksAr, @TransportCurrency,
  @TransportFromDate, @TransportToDate, @PackageTypeId, @TransportContractName, @IsActive, @IsHighlight, @SalesChannel,
  @IATABranchId, @ContractCreatedUserId, @ContractCreatedAgencyId, @ContractCreatedAgencyName
WHERE NOT EXISTS (SELECT 1 FROM TransportManagement WHERE TransportContractName = @TransportContractName
  AND TransportMasterId <> IFNULL(@TransportMasterId, 0))
ON CONFLICT (TransportMasterId) DO UPDATE SET TransportTypeId = excluded.TransportTypeId,
  SupplierManagementId = excluded.SupplierManagementId, TransportCompany = excluded.TransportCompany,
  TransportName = excluded.TransportName, TransportDescription = excluded.TransportDescription,
  TransportRemark = excluded.TransportRemark, TransportNameAr = excluded.TransportNameAr,
  TransportDescriptionAr = excluded.TransportDescriptionAr, TransportRemarkAr = excluded.TransportRemarkAr,
  TransportCurrency = excluded.TransportCurrency, TransportFromDate = excluded.TransportFromDate,
  TransportToDate = excluded.TransportToDate, PackageTypeId = excluded.PackageTypeId,
  TransportContractName = excluded.TransportContractName, IsActive = excluded.IsActive, IsHighlight = excluded.IsHighlight,
  SalesChannel = excluded.SalesChannel, IATABranchId = excluded.IATABranchId;
-- changes() is 0 when the name was taken, so nothing was written.
SELECT CASE WHEN changes() = 0 THEN -2 WHEN IFNULL(@TransportMasterId, 0) > 0 THEN @TransportMasterId
  ELSE last_insert_rowid() END AS TransportMasterId;

-- procedure: DeleteTransportManagement
UPDATE TransportManagement SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE TransportMasterId = @TransportMasterId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM TransportManagement WHERE TransportMasterId = @TransportMasterId AND IFNULL(@isOnlyDisable, 0) = 0;

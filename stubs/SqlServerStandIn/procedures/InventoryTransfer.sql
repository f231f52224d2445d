-- SQL Server stand-in: 009 InventoryTransfer procedures. The read joins the supplier's name and filters as the list
-- screen asks; the save returns the id; the duplicate copies a transfer contract and returns the copy's id.
CREATE TABLE IF NOT EXISTS ITransferBasic (ITransferMasterId INTEGER PRIMARY KEY, TransferName, PackageTypeId, ProductTypeId, SupplierId, VehicleTypeId, TransfersFrom, TransfersTo, IsTransferInFromTransport,
  PickupTimeBeforeDeparture, OperationalDays, Description, DescriptionAr, PickUpInformation, PickUpInformationAr, VoucherRemarks, VoucherRemarksAr,
  TransferContractName, TransferCurrency, ContractCreatedUserId, IATABranchId, SalesFrom, SalesTo, CreatedDate, ContractCreatedAgencyId,
  ContractCreatedAgencyName, IsActive DEFAULT 1);

-- procedure: GetITransferBasic
SELECT t.*, s.SupplierCompanyName FROM ITransferBasic t LEFT JOIN InventorySupplierMaster s ON s.SupplierManagementId = t.SupplierId
WHERE (IFNULL(@ITransferMasterId, 0) = 0 OR t.ITransferMasterId = @ITransferMasterId)
  AND (IFNULL(@TransferContractName, '') = '' OR t.TransferContractName LIKE '%' || @TransferContractName || '%')
  AND (IFNULL(@TransferName, '') = '' OR t.TransferName LIKE '%' || @TransferName || '%')
  AND (IFNULL(@SupplierId, 0) = 0 OR t.SupplierId = @SupplierId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR t.IsActive = 1)
  AND (IFNULL(@ContractCreatedUserId, -1) <= 0 OR t.ContractCreatedUserId = @ContractCreatedUserId)
  AND (IFNULL(@IATABranchId, 0) = 0 OR t.IATABranchId = @IATABranchId)
  AND (IFNULL(@CreatedAgencyId, 0) = 0 OR t.ContractCreatedAgencyId = @CreatedAgencyId)
ORDER BY t.ITransferMasterId;

-- procedure: SaveITransferBasic
INSERT INTO ITransferBasic (ITransferMasterId, TransferName, PackageTypeId, ProductTypeId, SupplierId, VehicleTypeId, TransfersFrom, TransfersTo, IsTransferInFromTransport,
  PickupTimeBeforeDeparture, OperationalDays, Description, DescriptionAr, PickUpInformation, PickUpInformationAr, VoucherRemarks, VoucherRemarksAr,
  TransferContractName, TransferCurrency, ContractCreatedUserId, IATABranchId, SalesFrom, SalesTo, CreatedDate, ContractCreatedAgencyId,
  ContractCreatedAgencyName)
VALUES (NULLIF(@ITransferMasterId, 0), @TransferName, @PackageTypeId, @ProductTypeId, @SupplierId, @VehicleTypeId, @TransfersFrom, @TransfersTo, @IsTransferInFromTransport,
  @PickupTimeBeforeDeparture, @OperationalDays, @Description, @DescriptionAr, @PickUpInformation, @PickUpInformationAr, @VoucherRemarks, @VoucherRemarksAr,
  @TransferContractName, @TransferCurrency, @ContractCreatedUserId, @IATABranchId, @SalesFrom, @SalesTo, @CreatedDate, @ContractCreatedAgencyId,
  @ContractCreatedAgencyName)
ON CONFLICT (ITransferMasterId) DO UPDATE SET TransferName = excluded.TransferName, PackageTypeId = excluded.PackageTypeId, ProductTypeId = excluded.ProductTypeId, SupplierId = excluded.SupplierId,
  VehicleTypeId = excluded.VehicleTypeId, TransfersFrom = excluded.TransfersFrom, TransfersTo = excluded.TransfersTo, IsTransferInFromTransport = excluded.IsTransferInFromTransport,
  PickupTimeBeforeDeparture = excluded.PickupTimeBeforeDeparture, OperationalDays = excluded.OperationalDays, Description = excluded.Description, DescriptionAr = excluded.DescriptionAr,
  PickUpInformation = excluded.PickUpInformation, PickUpInformationAr = excluded.PickUpInformationAr, VoucherRemarks = excluded.VoucherRemarks, VoucherRemarksAr = excluded.VoucherRemarksAr,
  TransferContractName = excluded.TransferContractName, TransferCurrency = excluded.TransferCurrency, IATABranchId = excluded.IATABranchId, SalesFrom = excluded.SalesFrom,
  SalesTo = excluded.SalesTo;
SELECT IIF(IFNULL(@ITransferMasterId, 0) > 0, @ITransferMasterId, (SELECT MAX(ITransferMasterId) FROM ITransferBasic)) AS ITransferMasterId;

-- procedure: DeleteITransferBasic
UPDATE ITransferBasic SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ITransferMasterId = @ITransferMasterId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITransferBasic WHERE ITransferMasterId = @ITransferMasterId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: DuplicateITransferSave
INSERT INTO ITransferBasic (TransferName, PackageTypeId, ProductTypeId, SupplierId, VehicleTypeId, TransfersFrom, TransfersTo, IsTransferInFromTransport,
  PickupTimeBeforeDeparture, OperationalDays, Description, DescriptionAr, PickUpInformation, PickUpInformationAr, VoucherRemarks, VoucherRemarksAr,
  TransferContractName, TransferCurrency, ContractCreatedUserId, IATABranchId, SalesFrom, SalesTo, CreatedDate, ContractCreatedAgencyId,
  ContractCreatedAgencyName, IsActive)
SELECT TransferName, PackageTypeId, ProductTypeId, SupplierId, VehicleTypeId, TransfersFrom, TransfersTo, IsTransferInFromTransport,
  PickupTimeBeforeDeparture, OperationalDays, Description, DescriptionAr, PickUpInformation, PickUpInformationAr, VoucherRemarks, VoucherRemarksAr,
  TransferContractName, TransferCurrency, ContractCreatedUserId, IATABranchId, SalesFrom, SalesTo, CreatedDate, ContractCreatedAgencyId,
  ContractCreatedAgencyName, IsActive
FROM ITransferBasic WHERE ITransferMasterId = @ITransferMasterId;
SELECT CASE WHEN changes() > 0 THEN last_insert_rowid() ELSE 0 END AS ITransferMasterId;

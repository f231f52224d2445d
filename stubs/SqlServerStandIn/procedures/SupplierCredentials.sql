-- SQL Server stand-in: 009 SupplierCredentials' PCC picker. The credential sets' other procedures are in ApiManagement.sql.

-- procedure: GetPCCDetailsByApi
-- The API's credential sets, named by their Credential Name row.
SELECT c.HapId AS HapID, c.Value AS PCCName
FROM APICredentials c LEFT JOIN APIMaster a ON a.APIId = c.APIId
WHERE c.Key = 'Credential Name' AND c.APIId = @ApiId AND IFNULL(a.TransactionTypeId, @transactionTypeId) = @transactionTypeId
ORDER BY c.HapId;

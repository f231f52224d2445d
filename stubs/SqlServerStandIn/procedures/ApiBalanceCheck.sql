-- SQL Server stand-in: the API master that 009 ApiBalanceCheck (and Lookup, CashOnDeliverySettings) read
-- by transaction type, and the transaction types. Nothing in the API writes them: seed rows.
CREATE TABLE IF NOT EXISTS APIMaster (APIId INTEGER PRIMARY KEY, APIName, TransactionTypeId, IsActive DEFAULT 1);
-- Ids as the generic SelectAllTransactionTypes (009 Lookup) reads them: it orders by Id.
CREATE TABLE IF NOT EXISTS TransactionType (Id INTEGER PRIMARY KEY, TransactionTypeId, TransactionType);

-- procedure: SelectAPINameByType
SELECT APIId, APIName FROM APIMaster
WHERE IFNULL(IsActive, 1) AND TransactionTypeId = COALESCE(@TransactionTypeId, @TransactionType)
ORDER BY APIName;

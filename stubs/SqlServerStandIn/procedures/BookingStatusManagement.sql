-- SQL Server stand-in: the procedures of 009 BookingStatusManagement, the display names given to
-- booking statuses per property. Save upserts on (property, status) and returns the rows written.
CREATE TABLE IF NOT EXISTS TransactionStatusNames (
    Id INTEGER PRIMARY KEY, propertyID, TransactionStatusID, NewTransName, UNIQUE (propertyID, TransactionStatusID));

-- procedure: GettransactionNamesByProperty
SELECT propertyID, TransactionStatusID, NewTransName FROM TransactionStatusNames
WHERE propertyID = @Property ORDER BY TransactionStatusID;

-- procedure: GettransactionNamesByTransactionStatus
SELECT propertyID, TransactionStatusID, NewTransName FROM TransactionStatusNames
WHERE TransactionStatusID = @Tstatus ORDER BY propertyID;

-- procedure: SaveTransactionName
INSERT INTO TransactionStatusNames (propertyID, TransactionStatusID, NewTransName)
VALUES (@propertyID, @TransactionStatusID, @NewTransName)
ON CONFLICT (propertyID, TransactionStatusID) DO UPDATE SET NewTransName = excluded.NewTransName;
SELECT changes();

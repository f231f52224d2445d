-- SQL Server stand-in: the procedures of 009 BlankBooking. A blank booking is a new transaction row
-- of the chosen type in status BlankBooking (111); the property choices are the transaction types.
CREATE TABLE IF NOT EXISTS BlankBookingTransaction (
    TransactionId INTEGER PRIMARY KEY, TransactionTypeId, TransactionDate, TransactionStatus);
-- The transaction types, as 009 ApiBalanceCheck's file makes them (seed rows).
CREATE TABLE IF NOT EXISTS TransactionType (Id INTEGER PRIMARY KEY, TransactionTypeId, TransactionType);

-- procedure: sp_CreateBlankBooking
INSERT INTO BlankBookingTransaction (TransactionTypeId, TransactionDate, TransactionStatus)
VALUES (@Property, @TransactionDate, 111);
SELECT last_insert_rowid() AS TransactionId;

-- procedure: GetTransactionTypes
SELECT TransactionTypeId, TransactionType FROM TransactionType ORDER BY TransactionTypeId;

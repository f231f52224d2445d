-- SQL Server stand-in: 009 CancellationPolicy's one procedure, whose @Flag picks the work: 1 list, 2 read one,
-- 3 save (id 0 inserts an active policy, else updates), 4 set the active flag (@Status). Reads name the type.
CREATE TABLE IF NOT EXISTS HotelPolicy (Id INTEGER PRIMARY KEY, API, Days, TransactionTypeId, IsActive DEFAULT 1, UpdatedDate);

-- procedure: ManagetHotelPolicy
INSERT INTO HotelPolicy (API, Days, TransactionTypeId, IsActive, UpdatedDate)
SELECT @API, @Days, @TransactionTypeId, 1, @paramGetDate WHERE @Flag = 3 AND IFNULL(@PolicyId, 0) <= 0;
UPDATE HotelPolicy SET API = @API, Days = @Days, TransactionTypeId = @TransactionTypeId, UpdatedDate = @paramGetDate
WHERE @Flag = 3 AND Id = @PolicyId;
UPDATE HotelPolicy SET IsActive = @Status, UpdatedDate = @paramGetDate WHERE @Flag = 4 AND Id = @PolicyId;
SELECT p.Id, p.API, p.Days, p.UpdatedDate, p.IsActive, p.TransactionTypeId, t.TransactionType
FROM HotelPolicy p LEFT JOIN TransactionType t ON t.TransactionTypeId = p.TransactionTypeId
WHERE @Flag = 1 OR (@Flag = 2 AND p.Id = @PolicyId)
ORDER BY p.Id;

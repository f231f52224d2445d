-- SQL Server stand-in: the procedures of 009 HandToHandFees. Charges live in HandToHandCharge, keyed by
-- ChargeId; UpdateDisabledHandtoHandData sets Active to the given value.
CREATE TABLE IF NOT EXISTS HandToHandCharge (ChargeId INTEGER PRIMARY KEY, Charge, Active DEFAULT 1, CreatedDate);

-- procedure: GetAllHandToHandData
SELECT ChargeId, Charge, Active, CreatedDate FROM HandToHandCharge ORDER BY ChargeId;

-- procedure: SelectHandToHandChargeById
SELECT ChargeId, Charge, Active, CreatedDate FROM HandToHandCharge WHERE ChargeId = @ChargeId;

-- procedure: InsertHandToHandData
INSERT INTO HandToHandCharge (Charge, CreatedDate) VALUES (@Charge, @paramGetDate);

-- procedure: UpdateHandToHandData
UPDATE HandToHandCharge SET Charge = @Charge WHERE ChargeId = @Chargeid;

-- procedure: UpdateDisabledHandtoHandData
UPDATE HandToHandCharge SET Active = @IsActive WHERE ChargeId = @ChargeId;

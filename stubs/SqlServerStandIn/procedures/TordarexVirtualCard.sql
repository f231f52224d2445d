-- SQL Server stand-in: the procedures of 009 TordarexVirtualCard. Cards live in TordarexVirtualCard, keyed
-- by TordarexVCId. The read gives every card for id 0 (only the active ones when asked), else that card;
-- the save updates the given id or adds a card; the delete removes the card, or flips IsActive when
-- @isOnlyDisable.
CREATE TABLE IF NOT EXISTS TordarexVirtualCard (TordarexVCId INTEGER PRIMARY KEY, TordarexVCNumber, TordarexVCDesc,
  TordarexVCYear, TordarexVCMonth, IsActive);

-- procedure: GetTordarexVirtualCard
SELECT * FROM TordarexVirtualCard
WHERE (@TordarexVCId = 0 OR TordarexVCId = @TordarexVCId) AND (NOT @isOnlyActive OR IsActive)
ORDER BY TordarexVCId;

-- procedure: SaveTordarexVirtualCard
UPDATE TordarexVirtualCard SET TordarexVCNumber = @TordarexVCNumber, TordarexVCDesc = @TordarexVCDesc,
  TordarexVCYear = @TordarexVCYear, TordarexVCMonth = @TordarexVCMonth, IsActive = @IsActive
WHERE TordarexVCId = @TordarexVCId AND @TordarexVCId > 0;
INSERT INTO TordarexVirtualCard (TordarexVCNumber, TordarexVCDesc, TordarexVCYear, TordarexVCMonth, IsActive)
SELECT @TordarexVCNumber, @TordarexVCDesc, @TordarexVCYear, @TordarexVCMonth, @IsActive WHERE @TordarexVCId <= 0;

-- procedure: DeleteTordarexVirtualCard
UPDATE TordarexVirtualCard SET IsActive = CASE WHEN IsActive THEN 0 ELSE 1 END WHERE TordarexVCId = @TordarexVCId AND @isOnlyDisable;
DELETE FROM TordarexVirtualCard WHERE TordarexVCId = @TordarexVCId AND NOT @isOnlyDisable;

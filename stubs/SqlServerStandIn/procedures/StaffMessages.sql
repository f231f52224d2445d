-- SQL Server stand-in: the staff messages of 009 StaffMessages, between user names (UserId is the recipient).
CREATE TABLE IF NOT EXISTS StaffMessages (MessageId INTEGER PRIMARY KEY, UserId, FromAddress, Message, Date, IsActive DEFAULT 1,
  ReadStatus DEFAULT 0);

-- procedure: GetStaffMessages
-- Without @ToAddress: the Inbox (or any type but Sent) of @FromAddress, or what @FromAddress sent;
-- with it: the conversation between the two, both ways.
SELECT MessageId, UserId, FromAddress, Message, Date, IFNULL(IsActive, 1) AS IsActive, IFNULL(ReadStatus, 0) AS ReadStatus
FROM StaffMessages
WHERE IFNULL(IsActive, 1) IN (1, '1') AND (
      (@ToAddress IS NULL AND @Type = 'Sent' AND FromAddress = @FromAddress)
   OR (@ToAddress IS NULL AND IFNULL(@Type, 'Inbox') <> 'Sent' AND UserId = @FromAddress)
   OR (@ToAddress IS NOT NULL AND ((FromAddress = @FromAddress AND UserId = @ToAddress) OR (FromAddress = @ToAddress AND UserId = @FromAddress))))
ORDER BY MessageId DESC;

-- procedure: SaveStaffMessageDetails
INSERT INTO StaffMessages (UserId, FromAddress, Message, Date, IsActive, ReadStatus)
VALUES (@ToAddress, @FromAddress, @Message, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), 1, 0);

-- procedure: DeleteStaffMessage
DELETE FROM StaffMessages WHERE MessageId = @MessageId;

-- procedure: UpdateReadStaffMessages
UPDATE StaffMessages SET ReadStatus = 1 WHERE MessageId = CAST(@MsgId AS INTEGER);

-- SQL Server stand-in: the procedures of 009 SearchHistoryConfig (their names start with "Search", which the
-- generic answer would read as a select).
CREATE TABLE IF NOT EXISTS SearchHistoryConfig (SearchConfigId INTEGER PRIMARY KEY, ExpiryTimeLimit, NoOfRecordLimit);

-- procedure: SearchHistoryConfig_Get
SELECT SearchConfigId, ExpiryTimeLimit, NoOfRecordLimit FROM SearchHistoryConfig
WHERE IFNULL(@SearchConfigId, 0) = 0 OR SearchConfigId = @SearchConfigId ORDER BY SearchConfigId;

-- procedure: SearchHistoryConfig_Save
INSERT INTO SearchHistoryConfig (ExpiryTimeLimit, NoOfRecordLimit) VALUES (@ExpiryTimeLimit, @NoOfRecordLimit);

-- procedure: SearchHistoryConfig_Update
UPDATE SearchHistoryConfig SET ExpiryTimeLimit = @ExpiryTimeLimit, NoOfRecordLimit = @NoOfRecordLimit
WHERE SearchConfigId = @SearchConfigId;

-- procedure: SearchHistoryConfig_Delete
DELETE FROM SearchHistoryConfig WHERE SearchConfigId = @SearchConfigId;

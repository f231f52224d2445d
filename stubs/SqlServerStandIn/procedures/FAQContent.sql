-- SQL Server stand-in: the procedures of 009 FAQContent. DeleteFAQContent deletes, or with
-- @isOnlyDisable flips FAQContentIsActive; SelectFAQContent takes 0 as "all" and an empty culture as
-- any language.
CREATE TABLE IF NOT EXISTS FAQContent (
  FAQContentId INTEGER PRIMARY KEY AUTOINCREMENT, FAQContentLanguage, FAQContentTitle, FAQContentDescription, FAQContentRank,
  FAQContentIsActive);

-- procedure: SelectFAQContent
SELECT * FROM FAQContent
WHERE (IFNULL(@FAQContentId, 0) = 0 OR FAQContentId = @FAQContentId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR FAQContentIsActive = 1)
  AND (IFNULL(@culture, '') = '' OR FAQContentLanguage = @culture)
ORDER BY FAQContentRank, FAQContentId;

-- procedure: SaveFAQContent
INSERT INTO FAQContent (FAQContentLanguage, FAQContentTitle, FAQContentDescription, FAQContentRank, FAQContentIsActive)
SELECT @FAQContentLanguage, @FAQContentTitle, @FAQContentDescription, @FAQContentRank, @FAQContentIsActive
WHERE IFNULL(@FAQContentId, 0) = 0;
UPDATE FAQContent SET FAQContentLanguage = @FAQContentLanguage, FAQContentTitle = @FAQContentTitle,
  FAQContentDescription = @FAQContentDescription, FAQContentRank = @FAQContentRank, FAQContentIsActive = @FAQContentIsActive
WHERE FAQContentId = @FAQContentId;
SELECT CASE WHEN IFNULL(@FAQContentId, 0) = 0 THEN last_insert_rowid()
  ELSE (SELECT FAQContentId FROM FAQContent WHERE FAQContentId = @FAQContentId) END AS FAQContentId;

-- procedure: DeleteFAQContent
UPDATE FAQContent SET FAQContentIsActive = CASE WHEN FAQContentIsActive = 1 THEN 0 ELSE 1 END
WHERE FAQContentId = @FAQContentId AND @isOnlyDisable = 1;
DELETE FROM FAQContent WHERE FAQContentId = @FAQContentId AND IFNULL(@isOnlyDisable, 0) = 0;

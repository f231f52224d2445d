-- SQL Server stand-in: the procedures of 009 TermsAndConditions. Categories have their own table;
-- entries are the CMS page rows (CmsDetails, see CmsPages.sql) of page TermsAndConditions, saved
-- through UpdateCmsDetailsnew, whose Category is the entry's category id. The delete procedures
-- delete, or with @isOnlyDisable flip IsActive.
CREATE TABLE IF NOT EXISTS TermsCateagory (Id INTEGER PRIMARY KEY AUTOINCREMENT, CateagoryName, IsActive DEFAULT 1);

-- procedure: sp_SelectTermsCateagory
SELECT Id, CateagoryName, IsActive FROM TermsCateagory WHERE IFNULL(@Id, 0) = 0 OR Id = @Id ORDER BY Id;

-- procedure: sp_SaveTermsCateagory
INSERT INTO TermsCateagory (CateagoryName) SELECT @Cateagory WHERE IFNULL(@Id, 0) = 0;
UPDATE TermsCateagory SET CateagoryName = @Cateagory WHERE Id = @Id;

-- procedure: sp_DeleteCatgortTC
UPDATE TermsCateagory SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END WHERE Id = @Id AND @isOnlyDisable = 1;
DELETE FROM TermsCateagory WHERE Id = @Id AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: sp_SelectTermsAndConditions
SELECT d.Id, d.Language, d.Title, d.Description, CAST(d.Category AS INTEGER) AS CatId, c.CateagoryName, d.IsActive
FROM CmsDetails d LEFT JOIN TermsCateagory c ON c.Id = CAST(d.Category AS INTEGER)
WHERE lower(d.PageName) = 'termsandconditions' AND (IFNULL(@Id, 0) = 0 OR d.Id = @Id)
ORDER BY d.Id;

-- procedure: sp_DeleteTermsAndConditions
UPDATE CmsDetails SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE Id = @Id AND lower(PageName) = 'termsandconditions' AND @isOnlyDisable = 1;
DELETE FROM CmsDetails WHERE Id = @Id AND lower(PageName) = 'termsandconditions' AND IFNULL(@isOnlyDisable, 0) = 0;

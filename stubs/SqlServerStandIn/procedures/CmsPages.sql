-- SQL Server stand-in: the procedures of 009 CmsPages (About Us, Blog, Latest News, CMS admin pages).
-- SelectCmsDetails gets its filter as a WHERE fragment " PageName='name' "; this reads the quoted
-- name out of it and compares it as SQL Server's default collation does (case-insensitive).
-- UpdateCmsDetailsnew inserts with @Flag 0 and updates row @Id with @Flag 1.
CREATE TABLE IF NOT EXISTS CmsDetails (
  Id INTEGER PRIMARY KEY AUTOINCREMENT, PageName, Title, Description, Language, SubPageAllowed, IsActive, ParentId, AgencyID,
  Category, Date, Heading, Image);

-- procedure: SelectCmsDetails
SELECT Id, PageName, Title, Description, Language, IsActive, Date, Image FROM CmsDetails
WHERE lower(PageName) = lower(substr(substr(@SearchQuery, instr(@SearchQuery, '''') + 1), 1,
  instr(substr(@SearchQuery, instr(@SearchQuery, '''') + 1), '''') - 1))
ORDER BY Id;

-- procedure: SelectCmsDetailsById
SELECT Id, PageName, Title, Description, Language, IsActive, Date, Image FROM CmsDetails WHERE Id = @Id;

-- procedure: UpdateCmsDetailsnew
INSERT INTO CmsDetails (PageName, Title, Description, Language, SubPageAllowed, IsActive, ParentId, AgencyID, Category, Date, Heading, Image)
SELECT @PageName, @Title, @Description, @Language, @SubPageAllowed, @IsActive, @ParentId, @AgencyID, @Category, @Date, @Heading, @Image
WHERE IFNULL(@Flag, 0) = 0;
UPDATE CmsDetails SET PageName = @PageName, Title = @Title, Description = @Description, Language = @Language,
  SubPageAllowed = @SubPageAllowed, IsActive = @IsActive, ParentId = @ParentId, AgencyID = @AgencyID, Category = @Category,
  Date = @Date, Heading = @Heading, Image = @Image
WHERE @Flag = 1 AND Id = @Id;

-- procedure: DeleteCmsDetailsById
DELETE FROM CmsDetails WHERE Id = @Id;

-- SQL Server stand-in: the procedures of 009 MetaTags. Save sends no id: InsertMetaTags keeps one row
-- per page, updating the page's row when it has one; @Pagename is read back as Page.
CREATE TABLE IF NOT EXISTS MetaTags (Id INTEGER PRIMARY KEY AUTOINCREMENT, Page, Title, Description, Keywords, FooterData, FooterDataArbic);

-- procedure: SelectAllMetaTags
SELECT Id, Page, Title, Description, Keywords, FooterData, FooterDataArbic FROM MetaTags ORDER BY Id;

-- procedure: InsertMetaTags
UPDATE MetaTags SET Title = @Title, Description = @Description, Keywords = @Keywords, FooterData = @FooterData,
  FooterDataArbic = @FooterDataArbic WHERE lower(Page) = lower(@Pagename);
INSERT INTO MetaTags (Page, Title, Description, Keywords, FooterData, FooterDataArbic)
SELECT @Pagename, @Title, @Description, @Keywords, @FooterData, @FooterDataArbic
WHERE NOT EXISTS (SELECT 1 FROM MetaTags WHERE lower(Page) = lower(@Pagename));

-- procedure: DeleteMetaTagById
DELETE FROM MetaTags WHERE Id = @Id;

-- SQL Server stand-in: the procedures of 009 TaxDefinition. Definitions live in TaxDefinition, keyed by
-- Id; the save updates the given id or adds a definition and returns the id; the delete returns the count
-- of rows it removed.
CREATE TABLE IF NOT EXISTS TaxDefinition (Id INTEGER PRIMARY KEY, Code, Title, Tax_Scope, ApplicablePer, Tax_Type,
  IsShow_Financial_Doc, CreatedBy, CreatedDate);

-- procedure: GetAllTaxDefinition
SELECT * FROM TaxDefinition ORDER BY Id;

-- procedure: GetTaxDefinition
SELECT * FROM TaxDefinition WHERE Id = @Id;

-- procedure: SaveTaxDefinition
UPDATE TaxDefinition SET Code = @Code, Title = @Title, Tax_Scope = @Tax_Scope, ApplicablePer = @ApplicablePer,
  Tax_Type = @Tax_Type, IsShow_Financial_Doc = @IsShow_Financial_Doc
WHERE Id = @Id AND @Id > 0;
INSERT INTO TaxDefinition (Code, Title, Tax_Scope, ApplicablePer, Tax_Type, IsShow_Financial_Doc, CreatedBy, CreatedDate)
SELECT @Code, @Title, @Tax_Scope, @ApplicablePer, @Tax_Type, @IsShow_Financial_Doc, @CreatedBy, datetime('now') WHERE @Id <= 0;
SELECT Id FROM TaxDefinition WHERE Id = CASE WHEN @Id > 0 THEN @Id ELSE last_insert_rowid() END;

-- procedure: DeleteTaxDefinition
DELETE FROM TaxDefinition WHERE Id = @Id;
SELECT changes();

-- SQL Server stand-in: the procedures of 009 Duaa. The saved parameters (@DuaaID, @DuaaDesc, @Rank)
-- are read back as Id, Duaa and ranking; @DuaaID 0 lists all.
CREATE TABLE IF NOT EXISTS Duaa (Id INTEGER PRIMARY KEY AUTOINCREMENT, Duaa, ranking);

-- procedure: GetDuaaDetails
SELECT Id, Duaa, ranking FROM Duaa WHERE IFNULL(@DuaaID, 0) = 0 OR Id = @DuaaID ORDER BY ranking, Id;

-- procedure: InsertDuaa
INSERT INTO Duaa (Duaa, ranking) SELECT @DuaaDesc, @Rank WHERE IFNULL(@DuaaID, 0) = 0;
UPDATE Duaa SET Duaa = @DuaaDesc, ranking = @Rank WHERE Id = @DuaaID;

-- procedure: DeleteDuaa
DELETE FROM Duaa WHERE Id = @ID AND IFNULL(@flag, 1) = 1;

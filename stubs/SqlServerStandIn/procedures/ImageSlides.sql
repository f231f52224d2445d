-- SQL Server stand-in: the procedures of 009 ImageSlides. The delete procedure names the table
-- otherwise (SlideImages) than the list and insert ones (SliderImages), so all three are here.
CREATE TABLE IF NOT EXISTS SliderImages (Id INTEGER PRIMARY KEY AUTOINCREMENT, ImgName);

-- procedure: SelectAllSliderImages
SELECT Id, ImgName FROM SliderImages ORDER BY Id;

-- procedure: InsertSliderImages
INSERT INTO SliderImages (ImgName) VALUES (@ImgName);

-- procedure: DeleteSlideImagesByID
DELETE FROM SliderImages WHERE Id = @id;

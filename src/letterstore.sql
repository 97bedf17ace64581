-- The letter archive's one table with plain SQL (PersonEditor): units/persons under a parent name.
CREATE TABLE IF NOT EXISTS lettercategory (
  idcategory INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  parent VARCHAR(100) NOT NULL,
  categoryname VARCHAR(100) NOT NULL,
  description TEXT
);

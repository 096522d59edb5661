-- Sample database for the SQL Server stand-in: two tables in SQL Server types, with columns that
-- allow NULL and columns that do not, and keys named ID and ProductID.
CREATE TABLE Customer (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(50),
    IsVip bit NOT NULL,
    CreatedAt datetime
);

CREATE TABLE Product (
    ProductID int IDENTITY(1,1) PRIMARY KEY,
    Title nvarchar(100) NOT NULL,
    Price money NOT NULL,
    Code uniqueidentifier NOT NULL
);

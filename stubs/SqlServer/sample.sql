-- Sample database for the SQL Server stand-in: two tables in SQL Server types.
CREATE TABLE Customer (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(50) NOT NULL,
    IsVip bit NOT NULL,
    CreatedAt datetime NOT NULL
);

CREATE TABLE Product (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Title nvarchar(100) NOT NULL,
    Price money NOT NULL,
    Code uniqueidentifier NOT NULL
);

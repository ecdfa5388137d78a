-- WELBEZO 网站数据库: the tables and stored procedures that WELBEZO.DAL uses (T-SQL).
CREATE TABLE DownLoad (
	FileID int identity(1,1) primary key,
	FileName nvarchar(100),
	NewFileName varchar(25)
);
CREATE TABLE FAQ (
	FAQContent text
);
CREATE TABLE GuestBook (
	BookID int identity(1,1) primary key,
	Title nvarchar(100),
	Content text,
	MemberID varchar(50) null,
	LeaveDate datetime default getdate()
);
CREATE TABLE Members (
	MemberID varchar(50) primary key,
	Password char(32),
	MemberName nvarchar(30),
	Sex nchar(1),
	Phone char(11),
	Tel char(12),
	Email varchar(50),
	QQ char(11),
	Question nvarchar(100),
	Answer nvarchar(100)
);
CREATE TABLE NewsType (
	TypeID int identity(1,1) primary key,
	TypeName nvarchar(20)
);
CREATE TABLE News (
	NewsID int identity(1,1) primary key,
	Title nvarchar(30),
	Content text,
	Numbers int default 0,
	TypeID int,
	PublishTime datetime default getdate()
);
CREATE TABLE Product (
	ProductID int identity(1,1) primary key,
	ProductName nvarchar(50),
	Version varchar(50),
	Brand nvarchar(20),
	Description text,
	ImageUrl varchar(100),
	BigImage varchar(100),
	Price int,
	MOQ int
);
CREATE TABLE Recruit (
	RecruitID int identity(1,1) primary key,
	RecruitObject varchar(50),
	Number varchar(10),
	Address nvarchar(100),
	Pay varchar(20),
	PublishTime datetime default getdate(),
	EndTime datetime,
	Need text,
	LinkMen nchar(4),
	LinkTel char(12),
	Email varchar(50)
);
CREATE TABLE Reply (
	ReplyID int identity(1,1) primary key,
	Content text,
	BookID int,
	Account varchar(50),
	ReplyTime datetime default getdate()
);
CREATE TABLE SysLog (
	LogID int identity(1,1) primary key,
	UserIP char(19),
	URL varchar(100),
	OPInfo nvarchar(50),
	Account varchar(50),
	OPTime datetime default getdate(),
	UserType int
);
CREATE TABLE Users (
	UserID varchar(50) primary key,
	Password char(32),
	UserName nvarchar(4)
);
-- GetFAQ and UpdateFAQ work on this one row; no DAL call adds it.
INSERT INTO FAQ (FAQContent) VALUES (N'常见问题');
INSERT INTO NewsType (TypeName) VALUES (N'公司新闻');
INSERT INTO NewsType (TypeName) VALUES (N'行业动态');
GO
-- 添加系统操作日志
CREATE PROCEDURE AddLog
	@UserIP char(19),
	@URL varchar(100),
	@OPInfo nvarchar(50),
	@Account varchar(50),
	@UserType int
AS
	INSERT INTO SysLog (UserIP,URL,OPInfo,Account,UserType) VALUES (@UserIP,@URL,@OPInfo,@Account,@UserType)
GO
-- 删除指定操作日志
CREATE PROCEDURE DeleteLog
	@LogID int
AS
	DELETE FROM SysLog WHERE LogID=@LogID
GO
-- 留言的所有回复，最早的在前
CREATE PROCEDURE ReplyInfo
	@BookID int
AS
	SELECT ReplyID,Content,Account,ReplyTime FROM Reply WHERE BookID=@BookID ORDER BY ReplyID
GO

-- The local SQLite database of DraroRo: one table per linq2db class of src/DraroRo/sqllite.cs, with
-- the names, keys and nullability of its attributes. Helper.Data.cs runs it, embedded in DraroRo.exe,
-- on a database that has no tables yet (a new file), one statement per semicolon, so none in comments.
CREATE TABLE ClientTask (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    taskName TEXT, toNickName TEXT, Createtime DATETIME, OfferId TEXT,
    color_global TEXT, cc_global TEXT, attribute_global TEXT, cc_match TEXT, attribute_match TEXT,
    cid TEXT, cs DECIMAL, js DECIMAL, bPP INTEGER, bHH BIT, iSttate INTEGER, CompleteTime DATETIME,
    iSuccess INTEGER, iFalse INTEGER, StartType TEXT, StartTime DATETIME, StartTimeSpan INTEGER
);
CREATE TABLE Groups (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    GroupName TEXT, SortOrder TEXT
);
CREATE TABLE History_Upload_1688 (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    offerid TEXT, nickname TEXT, datetime DATETIME, itemid TEXT, source TEXT, offerid2 TEXT, sku TEXT
);
CREATE TABLE NickCategory (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    nickname TEXT, tbcategoryid TEXT, tbcategoryname TEXT, itype INTEGER
);
CREATE TABLE TBTrade (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    TBTrade TEXT, NickName TEXT, StartTime DATETIME, EndTime DATETIME, isEnd INTEGER, nickGUID TEXT
);
CREATE TABLE ProductCCConfig (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    catid TEXT, code TEXT, bcustom BIT
);
CREATE TABLE PropNameCode (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    Pname TEXT, Pcode TEXT, Pvaluename TEXT, Pvaluecode TEXT, PCatetoryId TEXT, POutID TEXT,
    bRequired BIT, GroupName TEXT, PropType TEXT, bCheckBox BIT, ParentCode TEXT, CatRoot TEXT,
    CatSubItem TEXT
);
CREATE TABLE REGION (
    ID TEXT NOT NULL PRIMARY KEY,
    NAME TEXT NOT NULL,
    PARENTID TEXT, LEVEL INTEGER, NAMEPATH TEXT, ADDTIME DATETIME, MODIFYTIME DATETIME, CodePath TEXT
);
CREATE TABLE ShopNicks (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    NickName TEXT, GroupID INTEGER, IsActive BIT, IP TEXT
);
CREATE TABLE TBCategory (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    cid TEXT, parent_id TEXT, name TEXT, is_parent TEXT, l1_parentid TEXT, py TEXT, outID TEXT
);

-- Tables of the booking system for PostgreSQL. Days (DateKey) are yyyyMMdd; StartTime, EndTime
-- and StopTime are hours followed by two minute digits (830 is 8:30).
CREATE TABLE IF NOT EXISTS DepTable (
    Id serial PRIMARY KEY,
    Department text
);

CREATE TABLE IF NOT EXISTS ClassRoom (
    Id serial PRIMARY KEY,
    RoomName text,
    DepID int,
    Department text
);

CREATE TABLE IF NOT EXISTS ClassRoomConfig (
    Id serial PRIMARY KEY,
    DaySpan int,
    StopTime int,
    RoomID int,
    RoomName text,
    ModifyDate timestamp
);

CREATE TABLE IF NOT EXISTS Operate (
    Id serial PRIMARY KEY,
    DateKey int,
    UserID text,
    UserName text,
    Comments text,
    StartTime int,
    EndTime int,
    Department text,
    RoomID int,
    RoomName text,
    UpdateTime timestamp
);

CREATE TABLE IF NOT EXISTS OperateRecord (
    Id serial PRIMARY KEY,
    StartTime int,
    EndTime int,
    DateKey int,
    RoomID int,
    RoomName text,
    Department text,
    UserID text,
    UserName text,
    DeleteDate timestamp
);

CREATE TABLE IF NOT EXISTS Users (
    Id serial PRIMARY KEY,
    UserID text,
    Name text,
    Password text,
    Declaring text,
    Status int,
    IsMale boolean,
    UserLevel int,
    Enabled boolean,
    RegisterTime timestamp,
    LastLoginTime timestamp,
    DepID int,
    Department text
);

CREATE TABLE IF NOT EXISTS ManageUser (
    ID serial PRIMARY KEY,
    UserName text,
    PassWord text
);

-- Tables of the import manager's staging objects (003, PrireZa.ImportManager.Data), as its
-- mapping.config names them; PostgreSQL folds the unquoted names to lower case.

CREATE TABLE pEmployee (
  RecordID serial PRIMARY KEY,
  JobID integer,
  EmpId varchar(255),
  LastName varchar(255),
  FirstName varchar(255),
  Name varchar(255),
  EmployeePassword varchar(255),
  Category varchar(255),
  User1 varchar(255),
  User3 varchar(255),
  User4 varchar(255),
  User2 varchar(255),
  AccessCode varchar(255),
  BeginTime varchar(255),
  EndTime varchar(255),
  CostLimit varchar(255),
  CostPerIssue varchar(255),
  MonthlyRedFlag varchar(255),
  YearlyRedFlag varchar(255),
  WeeklyRedFlag varchar(255),
  User5 varchar(255),
  User6 varchar(255),
  EmployeeEMailAddress varchar(255),
  Supervisor varchar(255),
  EmployeeSiteID varchar(255),
  EmployeeLocalID varchar(255),
  PendingRecStatusNo smallint
);

CREATE TABLE pItem (
  ItemID serial PRIMARY KEY,
  MachineID integer,
  ItemNumber varchar(255),
  QtyPerBin integer,
  TotalBins integer,
  SlotSize integer,
  MIN integer,
  MAX integer,
  IssuePrice numeric(19,4),
  CoilType smallint,
  CoilPitch smallint,
  DesiredRow smallint,
  DesiredSlot smallint,
  GroupCoils boolean
);

CREATE TABLE Job (
  JobID serial PRIMARY KEY,
  JobDate timestamp,
  Name varchar(255),
  SiteID varchar(255),
  JobDescription varchar(255),
  EmployeeID varchar(255),
  JobStatus smallint,
  JobOwner varchar(255)
);

CREATE TABLE Machine (
  MachineID serial PRIMARY KEY,
  JobID integer,
  MachineName varchar(255),
  MachineType smallint,
  CribNumber smallint,
  ProcessingStatus smallint
);

CREATE TABLE CoilType (
  CoilTypeNo smallint PRIMARY KEY,
  Description varchar(255)
);

CREATE TABLE JobStatus (
  JobStatusNo smallint PRIMARY KEY,
  JobStatusDescription varchar(255)
);

CREATE TABLE MachineType (
  MachineNo smallint PRIMARY KEY,
  MachineDescription varchar(255)
);

CREATE TABLE PendingRecStatus (
  PendingRecStatusNo smallint PRIMARY KEY,
  PendingRecStatusDescription varchar(255)
);

-- The pending-record statuses (PendingRecStatuses).
INSERT INTO PendingRecStatus (PendingRecStatusNo, PendingRecStatusDescription) VALUES (0, 'New');
INSERT INTO PendingRecStatus (PendingRecStatusNo, PendingRecStatusDescription) VALUES (1, 'Valid');
INSERT INTO PendingRecStatus (PendingRecStatusNo, PendingRecStatusDescription) VALUES (2, 'Broken');
INSERT INTO PendingRecStatus (PendingRecStatusNo, PendingRecStatusDescription) VALUES (3, 'Imported');

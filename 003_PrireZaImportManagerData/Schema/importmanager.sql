-- Tables of the import manager's staging objects (003, PrireZa.ImportManager.Data), as its
-- mapping.config names them; PostgreSQL folds the unquoted names to lower case. The pUserN
-- tables keep the user id in ID (the code filters on "Id") and repeat it as UserNID, which the
-- import sorts by.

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

CREATE TABLE pStation (
  RecordID serial PRIMARY KEY,
  JobID integer,
  CribBin varchar(255),
  Comments varchar(255),
  Crib varchar(255),
  Bin varchar(255),
  Item varchar(255),
  BinQuantity varchar(255),
  Quantity varchar(255),
  StopOrdering boolean,
  OverrideOrderPoint varchar(255),
  Maximum varchar(255),
  OverrideOrderQuantity varchar(255),
  OverrideAvgLeadTime varchar(255),
  OverrideMaxLeadTime varchar(255),
  OverrideMonthlyUsage varchar(255),
  OverrideSafetyStock varchar(255),
  BinCapacity varchar(255),
  MinOrder varchar(255),
  StockFromCribBin varchar(255),
  CountType varchar(255),
  OverrideDefaultQty varchar(255),
  Consignment varchar(255),
  OverrideIssuePrice varchar(255),
  PriceType varchar(255),
  StationAutoPurchase varchar(255),
  CriticalPoint varchar(255),
  IsSurplus varchar(255),
  OverrideExcessFloor varchar(255),
  BinType varchar(255),
  StationCheckOutTimeLimit varchar(255),
  StorageSpace varchar(255),
  CribSpaceId varchar(255),
  PrimaryCribBin varchar(255),
  AutoDelete varchar(255),
  FIFOTrackingOption varchar(255),
  OvrAltVendorNo varchar(255),
  StopIssue varchar(255),
  OvrCycleCountClassNo varchar(255),
  StationLotNo varchar(255),
  ConsignmentOption varchar(255),
  ScaleCapacity varchar(255),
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

CREATE TABLE Machine (
  MachineID serial PRIMARY KEY,
  JobID integer,
  MachineName varchar(255),
  MachineType smallint,
  CribNumber smallint,
  ProcessingStatus smallint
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

CREATE TABLE pUser1 (
  RecordID serial PRIMARY KEY,
  JobID integer,
  Name varchar(255),
  Comments varchar(255),
  MonthlyRedFlag varchar(255),
  YearlyRedFlag varchar(255),
  WeeklyRedFlag varchar(255),
  ExcludeUnrestricted smallint,
  ID varchar(255),
  User1ID varchar(255) GENERATED ALWAYS AS (ID) STORED,
  UserInactive boolean,
  DynamicFilterOption integer,
  UserSiteID varchar(255),
  UserLocalID varchar(255),
  PendingRecStatusNo smallint
);

CREATE TABLE pUser2 (
  RecordID serial PRIMARY KEY,
  JobID integer,
  Name varchar(255),
  Comments varchar(255),
  MonthlyRedFlag varchar(255),
  YearlyRedFlag varchar(255),
  WeeklyRedFlag varchar(255),
  ExcludeUnrestricted smallint,
  ID varchar(255),
  User2ID varchar(255) GENERATED ALWAYS AS (ID) STORED,
  UserInactive boolean,
  DynamicFilterOption integer,
  UserSiteID varchar(255),
  UserLocalID varchar(255),
  PendingRecStatusNo smallint
);

CREATE TABLE pUser3 (
  RecordID serial PRIMARY KEY,
  JobID integer,
  Name varchar(255),
  Comments varchar(255),
  MonthlyRedFlag varchar(255),
  YearlyRedFlag varchar(255),
  WeeklyRedFlag varchar(255),
  ExcludeUnrestricted smallint,
  ID varchar(255),
  User3ID varchar(255) GENERATED ALWAYS AS (ID) STORED,
  UserInactive boolean,
  DynamicFilterOption integer,
  UserSiteID varchar(255),
  UserLocalID varchar(255),
  PendingRecStatusNo smallint
);

CREATE TABLE pUser4 (
  RecordID serial PRIMARY KEY,
  JobID integer,
  Name varchar(255),
  Comments varchar(255),
  MonthlyRedFlag varchar(255),
  YearlyRedFlag varchar(255),
  WeeklyRedFlag varchar(255),
  ExcludeUnrestricted smallint,
  ID varchar(255),
  User4ID varchar(255) GENERATED ALWAYS AS (ID) STORED,
  UserInactive boolean,
  DynamicFilterOption integer,
  UserSiteID varchar(255),
  UserLocalID varchar(255),
  PendingRecStatusNo smallint
);

CREATE TABLE pUser5 (
  RecordID serial PRIMARY KEY,
  JobID integer,
  Name varchar(255),
  Comments varchar(255),
  MonthlyRedFlag varchar(255),
  YearlyRedFlag varchar(255),
  WeeklyRedFlag varchar(255),
  ExcludeUnrestricted smallint,
  ID varchar(255),
  User5ID varchar(255) GENERATED ALWAYS AS (ID) STORED,
  UserInactive boolean,
  DynamicFilterOption integer,
  UserSiteID varchar(255),
  UserLocalID varchar(255),
  PendingRecStatusNo smallint
);

CREATE TABLE pUser6 (
  RecordID serial PRIMARY KEY,
  JobID integer,
  Name varchar(255),
  Comments varchar(255),
  MonthlyRedFlag varchar(255),
  YearlyRedFlag varchar(255),
  WeeklyRedFlag varchar(255),
  ExcludeUnrestricted smallint,
  ID varchar(255),
  User6ID varchar(255) GENERATED ALWAYS AS (ID) STORED,
  UserInactive boolean,
  DynamicFilterOption integer,
  UserSiteID varchar(255),
  UserLocalID varchar(255),
  PendingRecStatusNo smallint
);

CREATE TABLE pSalesItem (
  SalesItemID serial PRIMARY KEY,
  ManufacturerName varchar(255),
  MfrPartNumber varchar(255),
  SupplierPartNumber varchar(255),
  Description1 varchar(255),
  AnnualUsage varchar(255),
  IssueUoM varchar(255),
  IssueUoMPkgQtyRate varchar(255),
  IssueUoMWeight varchar(255),
  AnticipatedUsageReduction varchar(255),
  WeeklyUsage integer,
  WeeklyMaxStockingReplenishment integer,
  BiWeeklyMaxStockingReplenishment integer
);

CREATE TABLE pSiteProfile (
  RecordID integer PRIMARY KEY,
  CustomerID varchar(255),
  SiteID varchar(255),
  SiteDescription varchar(255),
  SiteBuyerID varchar(255),
  SitePOComment varchar(255),
  SiteShipping varchar(255),
  SiteBillTo1 varchar(255),
  SiteBillTo2 varchar(255),
  SiteBillTo3 varchar(255),
  SiteBillTo4 varchar(255),
  SiteShipTo1 varchar(255),
  SiteShipTo2 varchar(255),
  SiteShipTo3 varchar(255),
  SiteShipTo4 varchar(255),
  SitePhone varchar(255),
  SiteFaxPhone varchar(255),
  SiteCompanyName varchar(255),
  SiteName varchar(255),
  RecoveryVendorNumber varchar(255),
  NextRecoveryBillNumber varchar(255),
  SiteOvrAutoPurchaseDays integer,
  SitePOApprovalOption smallint,
  SitePOApproverID varchar(255),
  SitePOEMailAddress varchar(255),
  SiteWebLicenseCount integer,
  SitePrefix varchar(255),
  SiteGroupID varchar(255),
  SiteInactive boolean
);

CREATE TABLE Customer (
  CustomerID varchar(255) PRIMARY KEY,
  CustomerName varchar(255)
);

CREATE TABLE UploadTemplate (
  TemplateID varchar(255) PRIMARY KEY,
  Tabs smallint,
  HeaderRow smallint,
  PrireZaTable varchar(255),
  JobID integer,
  TemplateName varchar(255)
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

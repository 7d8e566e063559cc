-- Tables added by the data-layer helper S2 (merged into prireza.sql by the lead).

-- Jobs queued for the server agent (mail, batch execution, inventory-level checks, ...): the
-- processing code, and the job's parameters as <serverjob> XML.
CREATE TABLE SERVERJOB (
  SERVERJOBNO serial PRIMARY KEY,
  PROCESSINGCODE integer NOT NULL,
  JOBXML text,
  REQUESTDATE timestamp,
  JOBSTATUS smallint DEFAULT 0
);

-- The routing row of a registered device (work station, vending machine, scan gun, ...): its key "RDC:<DeviceId>", the device, its type, the employee who registered it and whether it is inactive.
CREATE TABLE DEVICEROUTING (
  DEVICEROUTINGKEY varchar(80) PRIMARY KEY,
  DEVICEID varchar(64),
  EMPLOYEEID varchar(16),
  DEVICEINACTIVE boolean,
  DEVICETYPE integer
);

-- A common item (common numbering across sites): the item number and descriptions that the items (INVENTRY.CINO) and bins of every site share.
CREATE TABLE COMMONITEM (
  CINO serial PRIMARY KEY,
  CINUMBER varchar(64),
  CIDESCRIPTION1 varchar(255),
  CIDESCRIPTION2 varchar(255)
);

-- A line of the pick list a crib employee prints for an employee: the item (and the kit it is a component of), the quantity, and the user fields of the source with their descriptions.
CREATE TABLE PICKLIST (
  PICKLISTNO serial PRIMARY KEY,
  CRIBEMPLNUMBER varchar(16),
  CRIBEMPLNAME varchar(50),
  EMPLOYEENUMBER varchar(16),
  EMPLOYEENAME varchar(50),
  ITEMNUMBER varchar(255),
  ITEMNAME varchar(255),
  KITITEMNUMBER varchar(255),
  QUANTITY integer,
  USER1 varchar(50),
  USER2 varchar(50),
  USER3 varchar(50),
  USER4 varchar(50),
  USER5 varchar(50),
  USER6 varchar(50),
  USER1DESC varchar(255),
  USER2DESC varchar(255),
  USER3DESC varchar(255),
  USER4DESC varchar(255),
  USER5DESC varchar(255),
  USER6DESC varchar(255)
);

-- A kind of custom date range (fiscal period, shift week, ...): its number, which CUSTOMDATERANGE.RANGETYPE holds, and its description, which the "This ..." and "Last ..." date selections name.
CREATE TABLE CUSTOMDATETYPE (
  CUSTOMDATETYPENO serial PRIMARY KEY,
  TYPEDESCRIPTION varchar(64)
);

-- The payment receipt of a transaction paid by card: dates, recipient, card, taxes with their labels, total, order (authorization) id, and whether it is mailed automatically.
CREATE TABLE TRANSRECEIPT (
  TRANSRECEIPTNO serial PRIMARY KEY,
  TRANSNO integer,
  TRANSACTIONDATE timestamp,
  POSTDATE timestamp,
  RECIPIENTNAME varchar(100),
  EMAILADDRESS varchar(255),
  CARDNUMBER varchar(32),
  CARDTYPE varchar(32),
  AUTHORIZATIONTYPE varchar(32),
  ORDERID varchar(64),
  TAX1LABEL varchar(32),
  TAX2LABEL varchar(32),
  TAX3LABEL varchar(32),
  SALESTAX1 numeric(19,6),
  SALESTAX2 numeric(19,6),
  SALESTAX3 numeric(19,6),
  TOTAL numeric(19,6),
  AUTOSEND boolean
);

-- A request queued for a CMax machine server: the server (computer) that handles it, its status, when and by whom it was made, and the telegram (action, crib bin, quantities, batch, instructions).
CREATE TABLE CMAXREQUESTS (
  ID serial PRIMARY KEY,
  COMPUTERNAME varchar(64),
  STATUS integer,
  REQUESTDATE timestamp,
  REQUESTOR varchar(64),
  ACTION varchar(32),
  CRIBBIN varchar(32),
  QUANTITY integer,
  BINQUANTITY integer,
  BATCHID integer,
  INSTRUCTIONS varchar(2000)
);

-- A holiday: a date that is no work day when calibration dates are worked out.
CREATE TABLE HOLIDAY (
  HOLIDAYNO serial PRIMARY KEY,
  HOLIDAYDATE timestamp,
  HOLIDAYDESCRIPTION varchar(64)
);

-- A certification of a gauge (serial ID) against a calibration reference: when, by which master gauge, and by whom.
CREATE TABLE GAUGECERTIFY (
  GAUGECERTIFYNO serial PRIMARY KEY,
  SERIALID varchar(64),
  CALIBRATIONREFERENCEID integer,
  CERTIFYDATE timestamp,
  MASTERGAUGEID varchar(64),
  CERTIFIEDBY varchar(16)
);

-- A reason code that may be given with a serial status change (ITEMSERIAL.STATUSREASONCODE): the code and its description.
CREATE TABLE STATUSREASONCODE (
  STATUSREASONCODE varchar(255) PRIMARY KEY,
  REASONDESCRIPTION varchar(255)
);

-- A bar code mapping: a .NET regular expression matched against the whole scanned code and the replacement that turns a match into the code the program reads, for one site (or every site when SITEID is null), applied in SEQUENCENO order.
CREATE TABLE BARCODEMAPPING (
  BARCODEMAPPINGNO serial PRIMARY KEY,
  SITEID varchar(16),
  SEQUENCENO integer,
  BARCODEPATTERN varchar(255),
  REPLACEMENT varchar(255),
  DESCRIPTION varchar(100)
);

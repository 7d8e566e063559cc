-- Schema of the data layer's tables for PostgreSQL, in plainest form: the tables and views that
-- the mapped entities and the given SQL use. Names are unquoted, so PostgreSQL folds them to lower
-- case and the given (unquoted) SQL matches them.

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

-- A reason code that may be given with a serial status change (ITEMSERIAL.STATUSREASONCODE): the code and its description; SERIALSTATUS is the serial status (GaugeStatuses) it may be given with, every status when null.
CREATE TABLE STATUSREASONCODE (
  STATUSREASONCODE varchar(255) PRIMARY KEY,
  REASONDESCRIPTION varchar(255),
  SERIALSTATUS smallint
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

CREATE TABLE EMPLOYEE (
  ID varchar(16) PRIMARY KEY,
  LASTNAME varchar(32),
  FIRSTNAME varchar(32),
  NAME varchar(68),
  EMPLOYEEPASSWORD varchar(20),
  CATEGORY varchar(8),
  USER1 varchar(20),
  USER3 varchar(20),
  USER4 varchar(20),
  USER2 varchar(20),
  ACCESSCODE varchar(16),
  ACCESSCODEEX varchar(40),
  BEGINTIME smallint,
  ENDTIME smallint,
  COSTLIMIT numeric(19,4),
  COSTPERISSUE numeric(19,4),
  MONTHTODATE numeric(19,4),
  YEARTODATE numeric(19,4),
  WEEKTODATE numeric(19,4),
  MONTHLYREDFLAG numeric(19,4),
  YEARLYREDFLAG numeric(19,4),
  WEEKLYREDFLAG numeric(19,4),
  LASTYEAR numeric(19,4),
  SUPPLIERLOGIN smallint,
  USER5 varchar(20),
  USER6 varchar(20),
  EMPLOYEELABORRATE numeric(19,4),
  BADGENUMBER varchar(16),
  EMPLOYEEINACTIVE smallint,
  PRINTCODE integer,
  FAXNUMBER varchar(15),
  EMPLOYEEEMAILADDRESS varchar(255),
  SUPERVISOR varchar(16),
  EMPLOYEEADDDATE timestamp,
  EMPLOYEEADDUID varchar(32),
  EMPLOYEEUPDATEDATE timestamp,
  EMPLOYEEUPDATEUID varchar(32),
  EMPLOYEEFODCONTROL smallint,
  PASSWORDEXPIRATION timestamp,
  POAPPROVALLIMIT numeric(19,4),
  LOGINDISABLED boolean,
  LASTLOGINACTIVITYDATE timestamp,
  GROUPACCOUNT boolean,
  LASTREPORTEMAILADDRESS varchar(255),
  WINDOWSUSERNAME varchar(100),
  EMPLOYEESITEID varchar(40),
  EMPLOYEELOCALID varchar(16),
  DEFAULTLOCALE varchar(8),
  VENDORNUMBER varchar(16),
  EMPLOYEEACCESSLEVEL smallint,
  FINGERPRINTTEMPLATE bytea
);

CREATE TABLE EMPLOYEESECURITY (
  EMPLOYEESECURITYNO serial PRIMARY KEY,
  EMPLOYEEID varchar(16),
  SECURITYGRPID integer,
  SCOPETYPE smallint
);

CREATE TABLE EMPLOYEESECURITYEXT (
  EMPLOYEESECURITYEXTNO serial PRIMARY KEY,
  EMPLOYEEID varchar(16),
  FUNCTIONID integer,
  SECURITYTYPE smallint,
  SCOPETYPE smallint
);

CREATE TABLE EMPLOYEECRIB (
  EMPLOYEECRIBNO serial PRIMARY KEY,
  EMPLOYEEID varchar(16),
  CRIB smallint,
  CRIBACCESSOPTION smallint
);

CREATE TABLE EMPLOYEESITE (
  EMPLOYEESITENO serial PRIMARY KEY,
  EMPLOYEEID varchar(16),
  SITEID varchar(40),
  SITEACCESSOPTION smallint
);

CREATE TABLE EMPLOYEECRAFT (
  EMPLOYEECRAFTNO serial PRIMARY KEY,
  EMPLOYEEID varchar(16),
  CRAFTCODE varchar(16)
);

CREATE TABLE EMPLOYEEBUYERGROUP (
  EMPLOYEEBUYERGROUPNO serial PRIMARY KEY,
  EMPLOYEEID varchar(16),
  BUYERGROUPID varchar(16)
);

CREATE TABLE SECURITYGRP (
  SECURITYGRPID serial PRIMARY KEY,
  SECURITYGRPNAME varchar(32)
);

CREATE TABLE SECURITYGRPACCESS (
  SECURITYGRPACCESSNO serial PRIMARY KEY,
  SECURITYGRPID integer,
  FUNCTIONID integer
);

CREATE TABLE FUNCTIONNAMES (
  FUNCTIONID integer PRIMARY KEY,
  FUNCTIONGRPNAME varchar(32),
  FUNCTIONNAME varchar(64)
);

CREATE TABLE CRAFTCODE (
  CRAFTCODE varchar(16) PRIMARY KEY,
  CRAFTDESCRIPTION varchar(64),
  CRAFTHOURLYRATE numeric(19,4),
  CRAFTCODESITEID varchar(40)
);

CREATE TABLE BUYERGROUP (
  BUYERGROUPID varchar(16) PRIMARY KEY,
  BUYERGROUPDESC varchar(64)
);

CREATE TABLE LINKEDFILES (
  ID serial PRIMARY KEY,
  KEYNAME varchar(64),
  TABLETYPE integer,
  FILENAME varchar(255),
  DESCRIPTION varchar(255),
  PRINTCODES integer
);

CREATE TABLE LOGINHISTORY (
  LOGINHISTORYNO serial PRIMARY KEY,
  EMPLOYEEID varchar(16),
  LOGINDATE timestamp,
  LOGINEVENTTYPE smallint,
  LOGINMACHINE varchar(64)
);

CREATE TABLE TABLEAUDITHISTORY (
  AUDITNO serial PRIMARY KEY,
  TABLENAME varchar(64),
  KEYVALUE varchar(64),
  COLUMNNAME varchar(64),
  OLDVALUE varchar(255),
  NEWVALUE varchar(255),
  AUDITUID varchar(16),
  AUDITDATE timestamp
);

CREATE TABLE TABLEAUDIT (
  TABLENAME varchar(64) PRIMARY KEY,
  AUDITENABLED boolean,
  TABLEAUDITTYPE smallint
);

CREATE TABLE TOOLBAG (
  TOOLBAGNO serial PRIMARY KEY,
  EMPLOYEEID varchar(16),
  TOOLBAGDESCRIPTION varchar(64)
);

CREATE TABLE REPORTS (
  REPORTNO serial PRIMARY KEY,
  REPORTNAME varchar(64),
  REPORTFILENAME varchar(255),
  REPORTHEADER varchar(1024),
  REPORTFOOTER varchar(1024),
  RENDERCOUNT integer,
  REPORTSECTIONID integer,
  SENSITIVITY integer
);

CREATE TABLE REPORTSECURITY (
  REPORTSECURITYNO serial PRIMARY KEY,
  REPORTNO integer,
  FUNCTIONID integer
);

CREATE TABLE GLOBALSETTINGS (
  GLOBALSETTINGNO serial PRIMARY KEY,
  SECTIONNAME varchar(64),
  KEYNAME varchar(64),
  KEYVALUE varchar(2000)
);

CREATE TABLE BINARYIMAGE (
  BINARYIMAGENO serial PRIMARY KEY,
  IMAGESOURCETYPE integer,
  IMAGEDATA bytea,
  IMAGEDATACRC integer,
  EMPLOYEEID varchar(16),
  FILENAME varchar(255),
  DATECREATED timestamp,
  IMAGEDESCRIPTION varchar(255),
  FILEEXT varchar(16)
);

CREATE TABLE REPORTSCHEDULE (
  REPORTSCHEDULENO serial PRIMARY KEY,
  SCHEDULENAME varchar(64),
  BINARYIMAGENO integer
);

CREATE TABLE SECAUDITHISTORY (
  SECAUDITNO serial PRIMARY KEY,
  EMPLOYEEID varchar(16),
  SECAUDITDATE timestamp,
  SECAUDITUID varchar(16),
  SECAUDITDESCRIPTION varchar(255)
);

CREATE TABLE TOOLBAGDETAIL (
  TOOLBAGDETAILNO serial PRIMARY KEY,
  TOOLBAGNO integer,
  ITEMNUMBER varchar(32)
);

CREATE VIEW VSECAUDITHISTORY AS
  SELECT SECAUDITNO, EMPLOYEEID, SECAUDITDATE, SECAUDITUID, SECAUDITDESCRIPTION FROM SECAUDITHISTORY;

-- Sites an employee reaches through EMPLOYEESITE rows.
CREATE VIEW VEMPLOYEESITECRIB AS
  SELECT EMPLOYEEID, SITEID, SITEACCESSOPTION FROM EMPLOYEESITE;

-- Functions an employee holds, by scope: from security groups (a group row without a function
-- name stands for every function of its group) and from extended grants (SECURITYTYPE 2), less
-- extended denies (SECURITYTYPE 1).
CREATE VIEW VEMPLOYEEPERMISSIONS AS
  SELECT g.EMPLOYEEID, g.FUNCTIONID, f.FUNCTIONGRPNAME, f.FUNCTIONNAME, g.SCOPETYPE, e.EMPLOYEEACCESSLEVEL
  FROM (
    SELECT es.EMPLOYEEID, f2.FUNCTIONID, COALESCE(es.SCOPETYPE, 0) AS SCOPETYPE
      FROM EMPLOYEESECURITY es
      JOIN SECURITYGRPACCESS a ON a.SECURITYGRPID = es.SECURITYGRPID
      JOIN FUNCTIONNAMES f1 ON f1.FUNCTIONID = a.FUNCTIONID
      JOIN FUNCTIONNAMES f2 ON f2.FUNCTIONID = f1.FUNCTIONID
        OR (f1.FUNCTIONNAME IS NULL AND f2.FUNCTIONGRPNAME = f1.FUNCTIONGRPNAME AND f2.FUNCTIONNAME IS NOT NULL)
    UNION
    SELECT x.EMPLOYEEID, x.FUNCTIONID, COALESCE(x.SCOPETYPE, 0)
      FROM EMPLOYEESECURITYEXT x WHERE x.SECURITYTYPE = 2
  ) g
  JOIN FUNCTIONNAMES f ON f.FUNCTIONID = g.FUNCTIONID
  JOIN EMPLOYEE e ON e.ID = g.EMPLOYEEID
  WHERE NOT EXISTS (SELECT * FROM EMPLOYEESECURITYEXT d JOIN FUNCTIONNAMES df ON df.FUNCTIONID = d.FUNCTIONID
    WHERE d.EMPLOYEEID = g.EMPLOYEEID
    AND (d.FUNCTIONID = g.FUNCTIONID OR (df.FUNCTIONNAME IS NULL AND df.FUNCTIONGRPNAME = f.FUNCTIONGRPNAME))
    AND COALESCE(d.SCOPETYPE, 0) = g.SCOPETYPE AND d.SECURITYTYPE = 1);

-- Inventory: bins, items, transactions, serials, transfers, limits.
-- Inventory tables of ValviVik.PrireZa.Data. Names unquoted, so
-- PostgreSQL folds them to lower case and the given SQL (unquoted) matches.

CREATE TABLE STATION (
    CRIBBIN varchar(255) NOT NULL,
    CRIB smallint,
    BIN varchar(255),
    ITEM varchar(255),
    QUANTITY integer,
    BINQUANTITY integer,
    BINCAPACITY integer,
    BINTYPE smallint,
    COMMENTS varchar(255),
    CONSIGNMENT integer,
    CONSIGNMENTOPTION smallint,
    CONSIGNEDQUANTITY integer,
    COUNTTYPE integer,
    CRIBSPACEID integer,
    CRITICALPOINT integer,
    DATELASTCOUNT timestamp,
    DATELASTISSUE timestamp,
    DATELASTRECEIPT timestamp,
    EXCESSQUANTITY integer,
    EXCESSFLOOR integer,
    FIFOTRACKINGOPTION smallint,
    FORCEORDER integer,
    MAXIMUM integer,
    MINORDER integer,
    MONTHLYUSAGE integer,
    ONORDER integer,
    ORDERNOWQUANTITY integer,
    ORDERPOINT integer,
    ORDERQUANTITY integer,
    SAFETYSTOCK integer,
    AVGLEADTIME integer,
    OVERRIDEAVGLEADTIME integer,
    OVERRIDEDEFAULTQTY integer,
    OVERRIDEEXCESSFLOOR integer,
    OVERRIDEISSUEPRICE numeric(19,6),
    OVERRIDEMAXLEADTIME integer,
    OVERRIDEMONTHLYUSAGE integer,
    OVERRIDEORDERPOINT integer,
    OVERRIDEORDERQUANTITY integer,
    OVERRIDESAFETYSTOCK integer,
    OVRALTVENDORNO integer,
    OVRCYCLECOUNTCLASSNO integer,
    PENDINGREWORK integer,
    PRICETYPE smallint,
    PRIMARYCRIBBIN varchar(255),
    CINO integer,
    SERIALIZED integer,
    STATIONAUTOPURCHASE boolean,
    STATIONCHECKOUTTIMELIMIT smallint,
    STATIONLOTNO integer,
    STOCKFROMCRIBBIN varchar(255),
    STOPISSUE boolean,
    STOPORDERING boolean,
    STORAGESPACE smallint,
    USAGETHISMONTH integer,
    TRANSFERSIN integer,
    TRANSFERSOUT integer,
    RESERVATIONADDQTY integer,
    RESERVATIONMINQTY integer,
    AUTODELETE boolean,
    ISSURPLUS boolean,
    SENSORCAPACITY integer,
    APPROXIMATEQUANTITY integer,
    PRIMARY KEY (CRIBBIN)
);

CREATE TABLE INVENTRY (
    ITEMNUMBER varchar(255) NOT NULL,
    DESCRIPTION1 varchar(255),
    DESCRIPTION2 varchar(255),
    COMMENTS varchar(255),
    SHORTDESC varchar(255),
    SPECIAL varchar(255),
    ACCESSCODE varchar(255),
    ACCESSCODEEX varchar(255),
    ALTVENDORNO integer,
    AUTOSCRAPOPTION smallint,
    BUYERGROUPID integer,
    CERTIFIEDSYSTEM integer,
    CHECKOUTTIMELIMIT smallint,
    CINO integer,
    CINUMBER varchar(255),
    CRITICALITEMOPTION smallint,
    DEFAULTQTY integer,
    INACTIVEITEM boolean,
    INCLUDEREWORKED integer,
    ISSUEUNITOFMEASURE varchar(255),
    ITEMCLASS varchar(255),
    ITEMFODCONTROL smallint,
    ITEMSTATUSCODE varchar(255),
    ITEMSTOCKFROMCRIB smallint,
    ITEMTYPE smallint,
    LOCKED integer,
    MANUFACTURER varchar(255),
    MFRNUMBER varchar(255),
    MONTHTODATE numeric(19,6),
    WEEKTODATE numeric(19,6),
    YEARTODATE numeric(19,6),
    NOINTERSITETRANSFERS boolean,
    PRICE numeric(19,6),
    PRICETYPE smallint,
    RECEIVENEWASREWORK integer,
    REQUIRESINSPECTION smallint,
    REWORKEDITEMNUMBER varchar(255),
    SERIALIZED integer,
    TRACKLOTNUMBER boolean,
    UPCCODE varchar(255),
    USEINPLANTQUANTITY integer,
    VENDORNUMBER varchar(255),
    PRIMARY KEY (ITEMNUMBER)
);

CREATE TABLE TRANS (
    TRANSNUMBER serial NOT NULL,
    TRANSDATE timestamp,
    TYPE varchar(255),
    TYPEDESCRIPTION varchar(255),
    SUBTYPE integer,
    STATUS smallint,
    EMPLOYEE varchar(255),
    ISSUEDTO varchar(255),
    ITEM varchar(255),
    OLDITEM varchar(255),
    CRIB smallint,
    BIN varchar(255),
    CRIBBIN varchar(255),
    OTHERCRIBBIN varchar(255),
    OTHERSITENO integer,
    QUANTITY integer,
    BINQTY integer,
    COST numeric(19,6),
    NEWPRICE numeric(19,6),
    CONSIGNMENT integer,
    BATCHID integer,
    LOTNO integer,
    SERIALID varchar(255),
    RELATEDKEY varchar(255),
    ITEMCLASS varchar(255),
    EXPECTEDACCURACY integer,
    CYCLECOUNTCLASSNO integer,
    REPAIRCALCYCLE smallint,
    RESERVATIONNO integer,
    TRANSRFIDNO integer,
    TRANSUSAGE integer,
    USAGECRIBBIN varchar(255),
    USAGEITEMNUMBER varchar(255),
    USAGETYPE smallint,
    WONO integer,
    USER1 varchar(255),
    USER2 varchar(255),
    USER3 varchar(255),
    USER4 varchar(255),
    USER5 varchar(255),
    USER6 varchar(255),
    PRIMARY KEY (TRANSNUMBER)
);

CREATE TABLE CHECKOUT (
    ID serial NOT NULL,
    EMPLOYEE varchar(255),
    ITEM varchar(255),
    CRIBBIN varchar(255),
    SERIALID varchar(255),
    LOTNO integer,
    QUANTITY integer,
    COST numeric(19,6),
    CONSIGNMENT integer,
    DATEISSUED timestamp,
    DATEDUE timestamp,
    CHECKOUTRFIDNO integer,
    CHECKOUTFODCONTROL smallint,
    USER1 varchar(255),
    USER2 varchar(255),
    USER3 varchar(255),
    USER4 varchar(255),
    USER5 varchar(255),
    USER6 varchar(255),
    PRIMARY KEY (ID)
);

CREATE TABLE ITEMSERIAL (
    SERIALID varchar(255) NOT NULL,
    ITEMNUMBER varchar(255),
    CRIBBIN varchar(255),
    HOMECRIB integer,
    SERIALIDEMPLOYEE varchar(255),
    SERIALNUMBER varchar(255),
    ALTSCANCODE varchar(255),
    STATUS integer,
    STATUSDATE timestamp,
    STATUSREASONCODE varchar(255),
    ASSEMBLYSTATUS smallint,
    PARENTID varchar(255),
    SEQUENCE smallint,
    COMMENTS varchar(255),
    DATEINSERVICE timestamp,
    DATELASTCOUNT timestamp,
    DATELASTISSUE timestamp,
    EXPIRATIONDATE timestamp,
    ITEMSERIALCOST numeric(19,6),
    LOCKED integer,
    LOTNO integer,
    MANUFACTURER varchar(255),
    MFRNUMBER varchar(255),
    RETURNOPTION smallint,
    REPAIRCALCYCLE smallint,
    RUNUNITS integer,
    USAGESINCELASTCERTIFY integer,
    PRIMARY KEY (SERIALID)
);
-- The quantity-on-hand version a serial was written at (kit assembly stamps it), taken from the QUANTITYONHANDVERSION sequence.
ALTER TABLE ITEMSERIAL ADD COLUMN VERSION bigint;
CREATE SEQUENCE QUANTITYONHANDVERSION;

CREATE TABLE TRANSFERS (
    COUNTER serial NOT NULL,
    TRANSFERTYPE integer,
    TRANSFERSTATUS smallint,
    ITEMNUMBER varchar(255),
    ORIGINALITEMNUMBER varchar(255),
    CRIBFROM smallint,
    CRIBBINFROM varchar(255),
    CRIBTO smallint,
    CRIBBINTO varchar(255),
    TRACKINGCRIB smallint,
    TRACKINGCRIBBIN varchar(255),
    FROMSITENO smallint,
    TOSITENO smallint,
    QUANTITY integer,
    UNITCOST numeric(19,6),
    ORDERINGEMPLOYEE varchar(255),
    DATEORDERED timestamp,
    TIMEORDERED varchar(255),
    WHY varchar(255),
    SERIALID varchar(255),
    KITSERIALID varchar(255),
    LOTNO integer,
    CINO integer,
    SERIALIZED integer,
    PODETAILID integer,
    PENDINGORDERID integer,
    SAVEFORCEORDER integer,
    TRANSFERBATCHID integer,
    SITETRANSFERBATCHID integer,
    SITETRANSFERNO integer,
    SITETRANSFERSYNCTIME timestamp,
    SYNCGENERATION integer,
    LASTMODIFIEDTIME timestamp,
    USAGECRIBBIN varchar(255),
    USAGEITEMNUMBER varchar(255),
    USAGETYPE smallint,
    PRIMARY KEY (COUNTER)
);

CREATE TABLE ITEMLIMIT (
    ID serial NOT NULL,
    ITEMNUMBER varchar(255),
    CRAFTCODE varchar(255),
    ITEMLIMIT integer,
    ITEMLIMITINTERVAL integer,
    ITEMLIMITOPTION smallint,
    PRIMARY KEY (ID)
);

CREATE TABLE TRANSDETAIL (
    TRANSDETAILID serial NOT NULL,
    TRANSNO integer,
    TRANSREASONCODE varchar(255),
    TRANSCOMMENT varchar(255),
    TRANSDETAILDATE timestamp,
    TRANSDETAILEMPLOYEEID varchar(255),
    PRIMARY KEY (TRANSDETAILID)
);

CREATE TABLE LOTNUMBER (
    LOTNO serial NOT NULL,
    LOTNUMBER varchar(255),
    LOTITEMNUMBER varchar(255),
    LOTEXPIRATIONDATE timestamp,
    LOTINACTIVE boolean,
    LOTTOTALQUANTITY integer,
    PRIMARY KEY (LOTNO)
);

CREATE TABLE ITEMLIMITGRP (
    ITEMLIMITGRPNO serial NOT NULL,
    GRPNAME varchar(255),
    GRPDESCRIPTION varchar(255),
    GRPCOMMENTS varchar(255),
    GRPINACTIVE boolean,
    SITEID varchar(255),
    PRIMARY KEY (ITEMLIMITGRPNO)
);

CREATE TABLE ITEMLIMITGRPEXT (
    ID serial NOT NULL,
    ITEMLIMITGRPNO integer,
    ITEMNUMBER varchar(255),
    PRIMARY KEY (ID)
);

CREATE TABLE ITEMLIMITGRPLIMIT (
    ID serial NOT NULL,
    ITEMLIMITGRPNO integer,
    CRAFTCODE varchar(255),
    ITEMLIMIT integer,
    ITEMLIMITINTERVAL integer,
    PRIMARY KEY (ID)
);

CREATE TABLE ITEMCLASS (
    ITEMCLASS varchar(255) NOT NULL,
    DESCRIPTION varchar(255),
    ITEMRESTRICTIONOPTION smallint,
    PRIMARY KEY (ITEMCLASS)
);

CREATE TABLE KIT (
    ID serial NOT NULL,
    KITNUMBER varchar(255),
    ITEMNUMBER varchar(255),
    KITSEQUENCE integer,
    QUANTITY integer,
    SERIALIZED integer,
    KITDESCRIPTION varchar(255),
    PRIMARY KEY (ID)
);

CREATE TABLE CYCLECOUNTDETAIL (
    ID serial NOT NULL,
    CRIBBIN varchar(255),
    SERIALID varchar(255),
    DATECOUNTED timestamp,
    PRIMARY KEY (ID)
);

CREATE TABLE SERIALSTATUSHISTORY (
    ID serial NOT NULL,
    SERIALID varchar(255),
    STATUS integer,
    STATUSDATE timestamp,
    EMPLOYEEID varchar(255),
    CRIBBIN varchar(255),
    PARENTID varchar(255),
    SERIALIDEMPLOYEE varchar(255),
    STATUSREASONCODE varchar(255),
    PRIMARY KEY (ID)
);

CREATE TABLE INVENTRYGAUGE (
    ITEMNUMBER varchar(255) NOT NULL,
    MAXINACTIVEDAYS integer,
    REMINDERDAYS integer,
    PRIMARY KEY (ITEMNUMBER)
);

CREATE TABLE GAUGEMEASUREMENT (
    ID serial NOT NULL,
    SERIALID varchar(255),
    DESCRIPTION varchar(255),
    STANDARD numeric(19,6),
    TOLERANCE numeric(19,6),
    MINVALUE numeric(19,6),
    MAXVALUE numeric(19,6),
    UNITS varchar(255),
    PRIMARY KEY (ID)
);

CREATE TABLE ITEMINVENTORY (
    CRIBBIN varchar(255) NOT NULL,
    CRIB smallint,
    ITEMNUMBER varchar(255),
    BINCOUNT integer,
    BINQUANTITY integer,
    EXPECTEDCOUNT integer,
    CYCLECOUNTSETTINGSNO integer,
    DATEREQUESTED timestamp,
    DATEDUE timestamp,
    DATECOUNTED timestamp,
    DATELASTCOUNT timestamp,
    EMPLOYEENUMBER varchar(255),
    PRIMARY KEY (CRIBBIN)
);

CREATE TABLE ASNDETAIL (
    ID serial NOT NULL,
    COMMENTS varchar(255),
    CURRENTSTATUS smallint,
    PROCESSEDDATE timestamp,
    RECDQUANTITY integer,
    PRIMARY KEY (ID)
);

CREATE TABLE TRANSREASON (
    TRANSREASONCODE varchar(255) NOT NULL,
    TRANSREASONDESCRIPTION varchar(255),
    PRIMARY KEY (TRANSREASONCODE)
);

CREATE TABLE SITETRANSFERS (
    SITETRANSFERNO serial NOT NULL,
    SITETRANSFERBATCHID integer,
    RECORDTYPE smallint,
    ORIGINATINGSITENO integer,
    FROMSITENO integer,
    FROMCRIB integer,
    FROMCRIBBIN varchar(255),
    TOSITENO integer,
    TOCRIB integer,
    TOCRIBBIN varchar(255),
    CINO integer,
    SERIALID varchar(255),
    QTYREQUESTED integer,
    QTYACTUAL integer,
    QTYMINACCEPTED integer,
    REQUESTORID varchar(255),
    FROMSITETRANSFERSTATUS smallint,
    TOSITETRANSFERSTATUS smallint,
    FROMSITESYNCTIME timestamp,
    TOSITESYNCTIME timestamp,
    SYNCGENERATION integer,
    DATECREATED timestamp,
    DATEINITIATED timestamp,
    LASTMODIFIEDTIME timestamp,
    PRIMARY KEY (SITETRANSFERNO)
);

CREATE TABLE PENDINGPRICE (
    ID serial NOT NULL,
    CRIBBIN varchar(255),
    QUANTITY integer,
    ISSUEPRICE numeric(19,6),
    PRICETYPE smallint,
    CONSIGNMENT integer,
    DATECREATED timestamp,
    EMPLOYEEID varchar(255),
    PRIMARY KEY (ID)
);

CREATE TABLE CYCLECOUNTSETTINGS (
    CYCLECOUNTSETTINGSNO serial NOT NULL,
    CRIB smallint,
    CYCLEBEGINDATE timestamp,
    AUTOUPDATESERIALIDOPTION smallint,
    AUTOCOUNTSERIALIDBINOPTION smallint,
    AUTOSCHEDULEOPTION smallint,
    PRIMARY KEY (CYCLECOUNTSETTINGSNO),
  EXPECTEDACCURACY numeric(19,4),
  CYCLECOUNTCLASSNO integer NOT NULL DEFAULT 0
);

CREATE TABLE GAUGE (
    SERIALID varchar(255) NOT NULL,
    CERTIFYINTERVAL integer,
    CERTIFYINTERVALTYPE smallint,
    CERTIFYINTERVALBASEDATE timestamp,
    CERTIFYINTERVALMAXUSAGE integer,
    LASTCERTIFYDATE timestamp,
    NEXTCERTIFYDATE timestamp,
    SPECIALCERTIFYDATE timestamp,
    USAGESINCELASTCERTIFY integer,
    DATECLOCKSTART timestamp,
    DATECLOCKSTOP timestamp,
    DATEOUTOFSERVICE timestamp,
    INACTIVEDAYS integer,
    INSPECTEDTOOL boolean,
    OVRMAXINACTIVEDAYS integer,
    OVRREMINDERDAYS integer,
    PRIMARY KEY (SERIALID)
);

CREATE TABLE RFID (
    RFIDNO serial NOT NULL,
    RFID varchar(255),
    TAGTYPE smallint,
    STATUS smallint,
    CRIBBIN varchar(255),
    ITEMNUMBER varchar(255),
    SERIALID varchar(255),
    EMPLOYEEID varchar(255),
    LOTNO integer,
    LASTCRIB integer,
    LASTEMPLOYEE varchar(255),
    LASTTRANSACTION timestamp,
    OVERRIDECRIB integer,
    PRIMARY KEY (RFIDNO)
);

CREATE TABLE TRANSTYPE (
    TYPEDESCRIPTION varchar(255) NOT NULL,
    TRANSTYPE varchar(255),
    DESCRIPTION varchar(255),
    PRIMARY KEY (TYPEDESCRIPTION)
);

CREATE TABLE SERIALSTATUSTRANSITION (
    ID serial NOT NULL,
    FROMSTATUS integer,
    TOSTATUS integer,
    FLAGS bigint,
    ISPRIVILEGED boolean,
    PRIMARY KEY (ID)
);

-- The limits that item limit groups put on each of their items, per craft code.
CREATE VIEW VGRPITEMLIMIT AS
SELECT G.ITEMLIMITGRPNO, E.ITEMNUMBER, L.CRAFTCODE, L.ITEMLIMIT, L.ITEMLIMITINTERVAL
FROM ITEMLIMITGRP G
INNER JOIN ITEMLIMITGRPEXT E ON E.ITEMLIMITGRPNO = G.ITEMLIMITGRPNO
INNER JOIN ITEMLIMITGRPLIMIT L ON L.ITEMLIMITGRPNO = G.ITEMLIMITGRPNO
WHERE G.GRPINACTIVE IS NULL OR G.GRPINACTIVE = FALSE;

-- Site columns that the data warehouse entities (ValviVik.PrireZa.Data.DW.STATION/INVENTRY)
-- read from the same tables; a single site leaves them empty.
ALTER TABLE STATION ADD COLUMN SITENO integer, ADD COLUMN SITENAME varchar(255);
ALTER TABLE INVENTRY ADD COLUMN SITENO integer;

-- Sites, cribs, purchasing, work orders, reservations, user tables and the code lists.
-- Tables of the site, crib, purchasing, user-table and support entities (src/Sites). Names
-- unquoted, so PostgreSQL folds them to lower case.

CREATE TABLE CRIB (
  CRIB smallint PRIMARY KEY,
  NAME varchar(50),
  SITEID varchar(16),
  SITENO integer,
  CRIBAREA varchar(20),
  CRIBTYPE integer,
  DEVICECRIB integer,
  PRIMARYCRIB integer,
  CRIBORDERTYPE smallint,
  ITEMCENTRICOPTION smallint,
  CRIBFODOPTION smallint,
  CRIBSTOCKFROMCRIB smallint,
  RETURNTOCRIB integer,
  RESTRICTQTYCHANGETOATR boolean,
  REQUIREWOFORISSUE boolean,
  TRANSFERINPACKAGESIZE boolean,
  TRACKSPACEOPTION smallint,
  ENABLESITETRANSFERS smallint,
  CRIBVENDOROPTION smallint,
  CRIBVENDORNUMBER varchar(16),
  ORDERREVIEWOPTION smallint,
  LABELPRINTERNAME varchar(128),
  ATRALERTEMAILADDRESS varchar(255),
  COMMENTS varchar(255)
);
ALTER TABLE CRIB ADD COLUMN UDFMVTAGID varchar(50);

CREATE TABLE SITEPROFILE (
  SITEID varchar(16) PRIMARY KEY,
  SITENAME varchar(50),
  SITENO integer,
  SITEDESCRIPTION varchar(100),
  SITECOMPANYNAME varchar(100),
  SITEPHONE varchar(30),
  SITEFAXPHONE varchar(30),
  SITESHIPTO1 varchar(50),
  SITESHIPTO2 varchar(50),
  SITESHIPTO3 varchar(50),
  SITESHIPTO4 varchar(50),
  SITEBILLTO1 varchar(50),
  SITEBILLTO2 varchar(50),
  SITEBILLTO3 varchar(50),
  SITEBILLTO4 varchar(50),
  SITESHIPPING varchar(50),
  SITEPOCOMMENT varchar(255),
  SITEPOEMAILADDRESS varchar(255),
  SITEBUYERID varchar(16),
  SITEPOAPPROVERID varchar(16),
  SITEPOAPPROVALOPTION integer,
  SITEOVRAUTOPURCHASEDAYS integer,
  PARENTSITEID varchar(16),
  SITEGROUPID varchar(16),
  SITECRIBACCESSOPTION smallint,
  SITEINACTIVE boolean,
  SITEWEBLICENSECOUNT integer,
  RECOVERYVENDORNUMBER varchar(16),
  SITEDEFAULTLOCALE varchar(10),
  SITETIMEZONEID varchar(64),
  LATITUDE numeric(19,4),
  LONGITUDE numeric(19,4)
);

CREATE TABLE CRIBSPACE (
  CRIB integer PRIMARY KEY,
  CAPACITY integer,
  FREESPACE smallint,
  STOPORDERINGOPTION integer,
  AUTODELETEOPTION integer
);

CREATE TABLE VENDOR (
  VENDORNUMBER varchar(16) PRIMARY KEY,
  VENDORNAME varchar(50),
  PURCHASEADDRESS1 varchar(50),
  PURCHASEADDRESS2 varchar(50),
  PURCHASECITY varchar(30),
  PURCHASESTATE varchar(10),
  PURCHASEZIP varchar(15),
  PHONE varchar(30),
  FAXPHONE varchar(30),
  EDIPHONE varchar(30),
  EMAILADDRESS varchar(255),
  VENDORPO varchar(30),
  DATEREQUIRED varchar(20),
  SHIPPING varchar(50),
  TERMS varchar(50),
  POCOMMENT varchar(255),
  POPRINTERNAME varchar(128),
  PORELEASENUMBER integer,
  ORDERMETHOD integer,
  EDIFORMAT integer,
  OVERRIDERPTREXPO varchar(255),
  MINAMOUNT integer,
  OVRAUTOPURCHASEDAYS integer,
  VENDORINACTIVE boolean
);

CREATE TABLE PO (
  PONUMBER serial PRIMARY KEY,
  VENDOR varchar(16),
  VENDORPO varchar(30),
  PODATE timestamp,
  TYPE integer,
  POSTATUSNO smallint,
  POSTATUSDATE timestamp,
  PRINTCOUNT integer,
  SITEID varchar(16),
  BLANKETPO varchar(30),
  DATEREQUIRED varchar(20),
  ADDRESS1 varchar(50),
  ADDRESS2 varchar(50),
  ADDRESS3 varchar(50),
  ADDRESS4 varchar(50),
  SHIPTO1 varchar(50),
  SHIPTO2 varchar(50),
  SHIPTO3 varchar(50),
  SHIPTO4 varchar(50),
  BILLTO1 varchar(50),
  BILLTO2 varchar(50),
  BILLTO3 varchar(50),
  BILLTO4 varchar(50),
  PHONE varchar(30),
  FAXPHONE varchar(30),
  EDIPHONE varchar(30),
  EMAILADDRESS varchar(255),
  SHIPPING varchar(50),
  TERMS varchar(50),
  COMMENTS varchar(255),
  FREIGHT numeric(19,4),
  SALESTAXPERCENT numeric(19,4),
  POAPPROVERID varchar(16),
  POBUYERID varchar(16),
  POCREATEDBYID varchar(16),
  POREQUESTORID varchar(16)
);

CREATE TABLE PODETAIL (
  ID serial PRIMARY KEY,
  PONUMBER integer,
  TYPE integer,
  PODETAILSTATUS smallint,
  ITEM varchar(30),
  ITEMDESCRIPTION varchar(100),
  DESCRIPTION2 varchar(100),
  CRIB smallint,
  CRIBBIN varchar(30),
  QUANTITY integer,
  ORIGINALQUANTITY integer,
  ORIGINALSEQNO integer,
  ORIGINALPODETAIL integer,
  COST numeric(19,4),
  DISTCOST numeric(19,4),
  DATEORDERED timestamp,
  PROMISEDDATE timestamp,
  REQUIREDDATE timestamp,
  RECEIVED timestamp,
  RECEIVEDTIME varchar(20),
  TOINSPECTIONDATE timestamp,
  RETURNEDDATE timestamp,
  ALTRECEIVETOCRIBBIN varchar(30),
  RECEIVEDTOCRIBBIN varchar(30),
  ALTVENDORNO integer,
  BLANKETPO varchar(30),
  VENDORNUMBER varchar(16),
  VENDORNAME varchar(50),
  VENDORITEMNUMBER varchar(30),
  VENDORPONUMBER varchar(30),
  CONFIRMNUMBER varchar(30),
  SPECIAL varchar(255),
  COMMENTS varchar(255),
  REASONCODE varchar(16),
  UPCCODE varchar(30),
  REQUIRESINSPECTION smallint,
  SALESTAXABLE smallint,
  ITEMWITHORDER boolean,
  REQDETNO integer,
  WONO integer,
  USER1 varchar(20),
  USER2 varchar(20),
  USER3 varchar(20),
  USER4 varchar(20),
  USER5 varchar(20),
  USER6 varchar(20),
  PODETAILADDDATE timestamp,
  PODETAILADDUID varchar(16),
  PODETAILUPDATEDATE timestamp,
  PODETAILUPDATEUID varchar(16)
);

CREATE TABLE ALTVENDOR (
  RECNUMBER serial PRIMARY KEY,
  ITEMNUMBER varchar(30),
  VENDORNUMBER varchar(16),
  VENDORITEMNUMBER varchar(30),
  BLANKETPONO integer,
  COMMENTS varchar(255),
  MINORDER integer,
  CASESIZE integer,
  UNITOFMEASURE varchar(10),
  COST numeric(19,4),
  COST1 numeric(19,4),
  COST2 numeric(19,4),
  COST3 numeric(19,4),
  COST4 numeric(19,4),
  COST5 numeric(19,4),
  COST6 numeric(19,4),
  BREAKQUANTITY1 integer,
  BREAKQUANTITY2 integer,
  BREAKQUANTITY3 integer,
  BREAKQUANTITY4 integer,
  BREAKQUANTITY5 integer,
  BREAKQUANTITY6 integer,
  SALESTAXABLE smallint,
  AUTOPURCHASE smallint,
  DISTCOST numeric(19,4),
  PRICEEXPIRATION timestamp
);

CREATE TABLE BLANKETPO (
  BLANKETPONO serial PRIMARY KEY,
  VENDORNUMBER varchar(16),
  BLANKETNUMBER varchar(30),
  EXPIRATIONDATE timestamp
);

CREATE TABLE USER1 (
  ID varchar(20) PRIMARY KEY,
  NAME varchar(50),
  COMMENTS varchar(255),
  MONTHLYREDFLAG numeric(19,4),
  WEEKLYREDFLAG numeric(19,4),
  YEARLYREDFLAG numeric(19,4),
  WEEKTODATE numeric(19,4),
  MONTHTODATE numeric(19,4),
  YEARTODATE numeric(19,4),
  USERINACTIVE smallint,
  USERSITEID varchar(16),
  USERLOCALID varchar(20)
);

CREATE TABLE USER2 (
  ID varchar(20) PRIMARY KEY,
  NAME varchar(50),
  COMMENTS varchar(255),
  MONTHLYREDFLAG numeric(19,4),
  WEEKLYREDFLAG numeric(19,4),
  YEARLYREDFLAG numeric(19,4),
  WEEKTODATE numeric(19,4),
  MONTHTODATE numeric(19,4),
  YEARTODATE numeric(19,4),
  USERINACTIVE smallint,
  USERSITEID varchar(16),
  USERLOCALID varchar(20)
);

CREATE TABLE USER3 (
  ID varchar(20) PRIMARY KEY,
  NAME varchar(50),
  COMMENTS varchar(255),
  MONTHLYREDFLAG numeric(19,4),
  WEEKLYREDFLAG numeric(19,4),
  YEARLYREDFLAG numeric(19,4),
  WEEKTODATE numeric(19,4),
  MONTHTODATE numeric(19,4),
  YEARTODATE numeric(19,4),
  USERINACTIVE smallint,
  USERSITEID varchar(16),
  USERLOCALID varchar(20)
);

CREATE TABLE USER4 (
  ID varchar(20) PRIMARY KEY,
  NAME varchar(50),
  COMMENTS varchar(255),
  MONTHLYREDFLAG numeric(19,4),
  WEEKLYREDFLAG numeric(19,4),
  YEARLYREDFLAG numeric(19,4),
  WEEKTODATE numeric(19,4),
  MONTHTODATE numeric(19,4),
  YEARTODATE numeric(19,4),
  USERINACTIVE smallint,
  USERSITEID varchar(16),
  USERLOCALID varchar(20)
);

CREATE TABLE USER5 (
  ID varchar(20) PRIMARY KEY,
  NAME varchar(50),
  COMMENTS varchar(255),
  MONTHLYREDFLAG numeric(19,4),
  WEEKLYREDFLAG numeric(19,4),
  YEARLYREDFLAG numeric(19,4),
  WEEKTODATE numeric(19,4),
  MONTHTODATE numeric(19,4),
  YEARTODATE numeric(19,4),
  USERINACTIVE smallint,
  USERSITEID varchar(16),
  USERLOCALID varchar(20)
);

CREATE TABLE USER6 (
  ID varchar(20) PRIMARY KEY,
  NAME varchar(50),
  COMMENTS varchar(255),
  MONTHLYREDFLAG numeric(19,4),
  WEEKLYREDFLAG numeric(19,4),
  YEARLYREDFLAG numeric(19,4),
  WEEKTODATE numeric(19,4),
  MONTHTODATE numeric(19,4),
  YEARTODATE numeric(19,4),
  USERINACTIVE smallint,
  USERSITEID varchar(16),
  USERLOCALID varchar(20)
);

CREATE TABLE USERXREF (
  XREFNO serial PRIMARY KEY,
  FROMID varchar(20),
  FROMIDTYPE smallint,
  TOID varchar(20),
  TOIDTYPE smallint
);

CREATE TABLE SYSTEMVALUE (
  SYSTEMVALUENO serial PRIMARY KEY,
  LISTNAME varchar(50),
  VALUEKEY integer,
  VALUECODE varchar(20),
  VALUETEXT varchar(100)
);

CREATE TABLE PENDINGORDER (
  ID serial PRIMARY KEY,
  ITEMNUMBER varchar(30),
  DESCRIPTION1 varchar(100),
  DESCRIPTION2 varchar(100),
  CRIB smallint,
  CRIBBIN varchar(30),
  QUANTITY integer,
  NEEDQUANTITY integer,
  SUGGESTEDQUANTITY integer,
  MINORDERQUANTITY integer,
  COST numeric(19,4),
  DISTCOST numeric(19,4),
  COSTFLAG integer,
  ALTVENDORNO integer,
  VENDORNUMBER varchar(16),
  VENDORITEMNUMBER varchar(30),
  CONFIRMNUMBER varchar(30),
  SPECIAL varchar(255),
  COMMENTS varchar(255),
  DATEPROMISED timestamp,
  DATEREQUIRED timestamp,
  PENDINGORDERDATE timestamp,
  PENDINGORDERTYPE smallint,
  PENDINGORDERUPCCODE varchar(30),
  PENDINGORDERBATCHID integer,
  TYPE integer,
  ORIGINALPODETAIL integer,
  REQUIRESINSPECTION smallint,
  SALESTAXABLE smallint,
  REQDETNO integer,
  WONO integer,
  USER1 varchar(20),
  USER2 varchar(20),
  USER3 varchar(20),
  USER4 varchar(20),
  USER5 varchar(20),
  USER6 varchar(20)
);

CREATE TABLE WO (
  WONO serial PRIMARY KEY,
  WOID varchar(30),
  WODESCRIPTION varchar(100),
  WOTYPENO smallint,
  WOSTATUSNO smallint,
  WOSTATUSDATE timestamp,
  WODEFNO integer,
  ASSETNO integer,
  REASONCODE varchar(16),
  RESERVATIONNO integer,
  ASSIGNEDTOEMPLOYEE varchar(16),
  CREATEDBY varchar(16),
  DATECREATED timestamp,
  DATEASSIGNED timestamp,
  DATEDUE timestamp,
  DATECLOSED timestamp,
  REQUESTEDQUANTITY integer,
  WOCOST numeric(19,4),
  WOCOSTOVR numeric(19,4)
);

CREATE TABLE WODEF (
  WODEFNO serial PRIMARY KEY,
  WODEFDESCRIPTION varchar(100),
  WOTYPENO smallint,
  WOSTATUSNO smallint,
  WODEFOWNER varchar(16)
);
ALTER TABLE WODEF ADD COLUMN WODEFINACTIVE boolean;

CREATE TABLE WOTASKITEM (
  WOTASKITEMNO serial PRIMARY KEY,
  WONO integer,
  TASKITEMNO integer,
  ITEMNUMBER varchar(30),
  TASKQUANTITY integer,
  ACTUALQUANTITY integer,
  WOTICOMPLETE boolean,
  WOTISTATUSDATE timestamp
);

CREATE TABLE RESERVATION (
  RESERVATIONNO serial PRIMARY KEY,
  RESERVEDFOREMPLOYEE varchar(16),
  RESERVATIONTYPE smallint,
  RESERVATIONSTATUS smallint,
  RESERVATIONWONO integer,
  RESERVATIONSPECIALINSTRUCTIONS varchar(255),
  RESERVATIONDATE timestamp
);
ALTER TABLE RESERVATION ADD COLUMN RESERVATIONWODEFSCHEDULENO integer;

CREATE TABLE RESERVATIONDETAIL (
  RESERVATIONDETAILNO serial PRIMARY KEY,
  RESERVATIONNO integer,
  RESERVATIONCRIB integer,
  RESERVATIONCRIBBIN varchar(30),
  RESERVATIONITEMNUMBER varchar(30),
  ORIGINALITEMNUMBER varchar(30),
  RESERVATIONSERIALID varchar(30),
  RESERVATIONQUANTITY integer,
  RESERVATIONACTUALQUANTITY integer,
  RESERVATIONDETAILSTATUS smallint,
  RESERVATIONCOMMENTS varchar(255),
  RESERVATIONSPECIALINSTRUCTIONS varchar(255),
  USAGETYPE smallint,
  USAGECRIBBIN varchar(30),
  USAGEITEMNUMBER varchar(30)
);
-- Open reservation lines whose item is in stock in the line's crib; EXCESSAVAILABLEQTY is the
-- stock left after filling the line (negative: only part of the line can be filled).
CREATE VIEW VRESERVFILLABLEBYAREA AS
  SELECT L.RESERVATIONNO, L.RESERVATIONTYPE, L.RESERVATIONSTATUS, L.RESERVATIONDETAILNO,
         L.RESERVATIONITEMNUMBER, L.RESERVATIONCRIB, L.AVAILABLEQTY - L.OPENQTY AS EXCESSAVAILABLEQTY
  FROM (SELECT RESERVATION.RESERVATIONNO, RESERVATION.RESERVATIONTYPE, RESERVATION.RESERVATIONSTATUS,
               RESERVATIONDETAIL.RESERVATIONDETAILNO, RESERVATIONDETAIL.RESERVATIONITEMNUMBER,
               RESERVATIONDETAIL.RESERVATIONCRIB,
               RESERVATIONDETAIL.RESERVATIONQUANTITY - RESERVATIONDETAIL.RESERVATIONACTUALQUANTITY AS OPENQTY,
               COALESCE((SELECT SUM(STATION.BINQUANTITY) FROM STATION
                         WHERE STATION.ITEM = RESERVATIONDETAIL.RESERVATIONITEMNUMBER
                           AND STATION.CRIB = RESERVATIONDETAIL.RESERVATIONCRIB), 0) AS AVAILABLEQTY
        FROM RESERVATION
        JOIN RESERVATIONDETAIL ON RESERVATIONDETAIL.RESERVATIONNO = RESERVATION.RESERVATIONNO
        WHERE RESERVATIONDETAIL.RESERVATIONACTUALQUANTITY < RESERVATIONDETAIL.RESERVATIONQUANTITY
          AND (RESERVATION.RESERVATIONSTATUS IS NULL OR RESERVATION.RESERVATIONSTATUS IN (0, 1))) L
  WHERE L.AVAILABLEQTY > 0;

CREATE TABLE ASSET (
  ASSETNO serial PRIMARY KEY,
  ASSETID varchar(30),
  ASSETDESCRIPTION varchar(100),
  ASSETLOCATION varchar(50)
);
ALTER TABLE ASSET ADD COLUMN UDFMVTAGID varchar(50);
ALTER TABLE ASSET ADD COLUMN ASSETINACTIVE boolean;

CREATE TABLE BATCHLOG (
  BATCHLOGNO serial PRIMARY KEY,
  BATCHLOGBATCHID integer,
  BATCHDEVICEID varchar(50),
  BATCHSEQUENCENO integer,
  BATCHTRANSDATE timestamp,
  BATCHEMPLOYEE varchar(16),
  BATCHISSUEDTO varchar(16),
  BATCHMODE varchar(6),
  BATCHCRIB smallint,
  BATCHHOMECRIB smallint,
  BATCHITEMQUALIFIER varchar(50),
  BATCHQUANTITY integer,
  BATCHREASONCODE varchar(16),
  BATCHTRANSFERID varchar(30),
  BATCHWOID varchar(30),
  BATCHRFIDNO integer,
  BATCHUSER1 varchar(20),
  BATCHUSER2 varchar(20),
  BATCHUSER3 varchar(20),
  BATCHUSER4 varchar(20),
  BATCHUSER5 varchar(20),
  BATCHUSER6 varchar(20),
  BATCHSTATUSCODE integer,
  BATCHSTATUSDATE timestamp,
  BATCHLOGMSG varchar(255)
);

CREATE TABLE LICENSE (
  ID serial PRIMARY KEY,
  LICENSETYPE smallint,
  MACHINEID varchar(64),
  LICENSESITEID varchar(16),
  EXPIRATION timestamp,
  CHECKINTIME timestamp,
  REFRESHTIME timestamp,
  REMAININGTIME integer,
  LICENSEFLAG integer,
  KEYGUARD integer
);

CREATE TABLE DATADICTIONARY (
  DATADICTIONARYNO serial PRIMARY KEY,
  BASETABLE varchar(64),
  COLUMNNAME varchar(64),
  COLUMNLABEL varchar(100),
  DATATYPE smallint,
  DATASRCTABLE varchar(64),
  DATASRCFIELD varchar(64),
  FIELDSECENFORCED boolean,
  JOINEDTABLE varchar(255)
);

CREATE TABLE TABLEAUDITFIELD (
  TABLEAUDITFIELDNO serial PRIMARY KEY,
  TABLENAME varchar(64),
  FIELDNAME varchar(64),
  FIELDAUDITTYPE smallint
);

CREATE TABLE CUSTOMDATERANGE (
  CUSTOMDATERANGENO serial PRIMARY KEY,
  RANGETYPE integer,
  BEGINDATE timestamp,
  ENDDATE timestamp
);

CREATE TABLE REQUESTDETAIL (
  REQDETNO serial PRIMARY KEY,
  REQNO integer,
  REQDETSTATUSNO smallint,
  ITEMNUMBER varchar(30),
  DESCRIPTION varchar(100),
  QUANTITY integer
);

CREATE TABLE REQUESTSTATUSHISTORY (
  REQSTATHISTORYNO serial PRIMARY KEY,
  REQNO integer,
  REQDETNO integer,
  REQSTATUSNO smallint,
  REQDETSTATUSNO smallint,
  REQSTATUSDATE timestamp,
  REQSTATEMPLOYEEID varchar(16),
  REQSTATASSIGNEDTOID varchar(16)
);

CREATE TABLE EXTENDUSERDATA (
  EXTENDUSERDATANO serial PRIMARY KEY,
  TABLETYPE smallint,
  UDKEY1 varchar(30),
  UDKEY2 varchar(30)
);

CREATE TABLE BUDGETDETAIL (
  TRANSNUMBER integer PRIMARY KEY,
  BUDGETTRANSNUMBER integer
);

CREATE VIEW VALTVENDORWITHBLANKETPO AS
  SELECT ALTVENDOR.*, BLANKETPO.BLANKETNUMBER, BLANKETPO.EXPIRATIONDATE
  FROM ALTVENDOR LEFT JOIN BLANKETPO ON BLANKETPO.BLANKETPONO = ALTVENDOR.BLANKETPONO;

CREATE VIEW VPENDINGWITHALTVENDOR AS
  SELECT PENDINGORDER.*,
         ALTVENDOR.MINORDER AS AVMINORDER, ALTVENDOR.MINORDER, ALTVENDOR.CASESIZE, BLANKETPO.BLANKETNUMBER,
         STATION.BINCAPACITY, STATION.COMMENTS AS BINCOMMENT, STATION.QUANTITY AS STATIONQUANTITY,
         STATION.STATIONAUTOPURCHASE, STATION.CONSIGNMENT, STATION.AVGLEADTIME, STATION.OVERRIDEAVGLEADTIME,
         STATION.MONTHLYUSAGE, STATION.OVERRIDEMONTHLYUSAGE, STATION.USAGETHISMONTH,
         INVENTRY.ITEMTYPE, INVENTRY.COMMENTS AS INVENTRYCOMMENT, INVENTRY.BUYERGROUPID
  FROM PENDINGORDER
  LEFT JOIN ALTVENDOR ON ALTVENDOR.RECNUMBER = PENDINGORDER.ALTVENDORNO
  LEFT JOIN BLANKETPO ON BLANKETPO.BLANKETPONO = ALTVENDOR.BLANKETPONO
  LEFT JOIN STATION ON STATION.CRIBBIN = PENDINGORDER.CRIBBIN
  LEFT JOIN INVENTRY ON INVENTRY.ITEMNUMBER = PENDINGORDER.ITEMNUMBER;

CREATE VIEW VCRIBITEMSUMMARY AS
  SELECT CAST(STATION.CRIB AS varchar) || ':' || STATION.ITEM AS SUMMARYKEY,
         STATION.CRIB, STATION.ITEM, CRIB.SITEID, SITEPROFILE.SITENO, CRIB.ENABLESITETRANSFERS,
         SUM(STATION.BINQUANTITY) AS SUMBINQUANTITY, SUM(STATION.QUANTITY) AS SUMQUANTITY
  FROM STATION
  JOIN CRIB ON CRIB.CRIB = STATION.CRIB
  LEFT JOIN SITEPROFILE ON SITEPROFILE.SITEID = CRIB.SITEID
  GROUP BY STATION.CRIB, STATION.ITEM, CRIB.SITEID, SITEPROFILE.SITENO, CRIB.ENABLESITETRANSFERS;

-- Item relationships (substitutes etc.), read by the two substitution views; its entity
-- (ItemRelationship) is not in the data layer, so the table is made here if it is not there yet.
CREATE TABLE IF NOT EXISTS ITEMRELATIONSHIP (
  ITEMRELATIONSHIPNO serial PRIMARY KEY,
  ITEMNUMBER varchar(30),
  RELATEDITEMNUMBER varchar(30),
  RELATIONSHIPTYPEID integer,
  USAGETYPE smallint
);
CREATE VIEW VITEMWITHRELATEDCRIBBIN AS
  SELECT ITEMRELATIONSHIP.ITEMNUMBER || ':' || STATION.CRIBBIN AS ROWKEY,
         ITEMRELATIONSHIP.ITEMNUMBER, ITEMRELATIONSHIP.RELATEDITEMNUMBER, ITEMRELATIONSHIP.RELATIONSHIPTYPEID,
         STATION.CRIB, STATION.CRIBBIN, STATION.BINQUANTITY
  FROM ITEMRELATIONSHIP
  JOIN STATION ON STATION.ITEM = ITEMRELATIONSHIP.RELATEDITEMNUMBER;

CREATE VIEW VCRIBRELATEDITEMSUMMARY AS
  SELECT ITEMRELATIONSHIP.ITEMNUMBER || ':' || ITEMRELATIONSHIP.RELATEDITEMNUMBER || ':' || CAST(STATION.CRIB AS varchar) AS ROWKEY,
         ITEMRELATIONSHIP.ITEMNUMBER, ITEMRELATIONSHIP.RELATEDITEMNUMBER, ITEMRELATIONSHIP.RELATIONSHIPTYPEID,
         STATION.CRIB, SUM(STATION.BINQUANTITY) AS SUMBINQUANTITY
  FROM ITEMRELATIONSHIP
  JOIN STATION ON STATION.ITEM = ITEMRELATIONSHIP.RELATEDITEMNUMBER
  GROUP BY ITEMRELATIONSHIP.ITEMNUMBER, ITEMRELATIONSHIP.RELATEDITEMNUMBER, ITEMRELATIONSHIP.RELATIONSHIPTYPEID, STATION.CRIB;

-- Code lists read by ValviVik.PrireZa.Data.NameValueLists (one row per value, in code order).
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemType', 0, 'Stock');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemType', 1, 'Expendable');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemType', 2, 'Tool');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemType', 3, 'Kit');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemType', 4, 'Assembly');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemType', 5, 'Gauge');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemType', 6, 'Asset');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemType', 7, 'Serialized');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemType', 8, 'Reworked');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemType', 9, 'Reworkable');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemType', 10, 'In-plant Inventory');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 0, 'Empty');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 1, 'New');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 2, 'Available');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 3, 'Checked Out');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 4, 'In Service');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 5, 'Calibration');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 6, 'Calibration Pending');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 7, 'Repair');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 8, 'Repair Pending');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 9, 'Maintenance Pending');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 10, 'Out for Service');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 11, 'Inactive');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 12, 'Missing');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 13, 'Scrapped');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 14, 'In Kit');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 15, 'Returned to Kit');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 16, 'On Hold');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 17, 'Reject');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 18, 'Rework');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 19, 'Master');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 20, 'Periodic Use');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 21, 'Returned Use');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 22, 'Selected for Crib');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 23, 'Secure');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 24, 'Used');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 25, 'Unknown');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 26, 'Certified');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('SerialStatus', 27, 'Active');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('AssemblyStatus', 0, 'Not Started');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('AssemblyStatus', 1, 'In Progress');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('AssemblyStatus', 2, 'Incomplete');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('AssemblyStatus', 3, 'Complete');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 0, 'Open');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 1, 'In Progress');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 2, 'Pending');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 3, 'Restock');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 4, 'Completed');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 5, 'Deleted');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 6, '(unused)');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 7, '(unused)');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 8, '(unused)');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 9, '(unused)');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 10, 'System Pending');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 11, 'System Transfer Pending');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 12, 'System Shipping');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 13, 'System Received to Stock');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 14, 'System Offsite Completed');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('TransferStatus', 15, 'System Deleted');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POStatus', 0, 'Open');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POStatus', 1, 'Ordered');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POStatus', 2, 'Printed');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POStatus', 3, 'Received');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POStatus', 4, 'In Process');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POStatus', 5, 'On Request');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POStatus', 6, 'Pending Approval');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POStatus', 7, 'Approved');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POStatus', 8, 'Rejected');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POStatus', 9, 'Quote');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POStatus', 10, 'Released');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POType', 0, 'Purchase');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POType', 1, 'Stock');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POType', 2, 'Consignment');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POType', 3, 'Return');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POType', 4, 'Rework');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POType', 5, 'Warranty');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POType', 6, 'Breach');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POType', 7, 'Work Order');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POType', 8, 'Request');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POType', 9, 'Authorize');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('POType', 10, 'All Authorize');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ReservationType', 0, 'Standard');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ReservationType', 1, 'Consignment Control');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ReservationStatus', 0, 'Reserved');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ReservationStatus', 1, 'Partially Filled');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ReservationStatus', 2, 'Filled');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ReservationStatus', 3, 'Cancelled');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RelationshipType', 1, 'Substitute');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RelationshipType', 2, 'Alternate');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RelationshipType', 3, 'Accessory');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RelationshipType', 4, 'Replacement');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestStatus', 0, 'Open');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestStatus', 1, 'Released');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestStatus', 2, 'Partially Complete');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestStatus', 3, 'Complete');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestStatus', 4, 'Closed');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestStatus', 5, 'Rejected');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestStatus', 6, 'Deferred');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestDetailStatus', 0, 'Open');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestDetailStatus', 1, 'Released');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestDetailStatus', 2, 'Partially Complete');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestDetailStatus', 3, 'Complete');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestDetailStatus', 4, 'Closed');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestDetailStatus', 5, 'Rejected');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestDetailStatus', 6, 'Deferred');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestDetailStatus', 8, 'Purchase Order');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RequestDetailStatus', 7, 'Unresolved Rejected');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WOStatus', 0, 'Open');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WOStatus', 1, 'Assigned');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WOStatus', 2, 'In Progress');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WOStatus', 3, 'Closed');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WOType', 0, 'Standard');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WOType', 1, 'Create');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WOType', 2, 'Pull');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WOType', 3, 'Ownership');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WOType', 4, 'Add Item');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('EmployeeFODControl', 0, 'None');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('EmployeeFODControl', 1, 'FOD');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('EmployeeFODControl', 2, 'FOD Restricted');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('EmployeeAccessLevel', 0, 'Restricted');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('EmployeeAccessLevel', 1, 'Limited');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('EmployeeAccessLevel', 2, 'General');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('EmployeeAccessLevel', 3, 'Global');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('PriceType', 0, 'Standard Cost');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('PriceType', 1, 'Replacement Cost');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('PriceType', 2, 'Plant Maintained');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('PriceType', 3, 'FIFO');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinType', 0, 'Undefined');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinType', 1, 'Standard');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinType', 2, 'Primary Bin');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinType', 3, 'Alternate Bin');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinType', 4, 'Tracking Crib Bin');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinType', 5, 'Temporary Bin');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinType', 6, 'Truck Primary Bin');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinType', 7, 'Truck Bin');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinType', 8, 'Rework Stock Item');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinType', 9, 'In Process');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinType', 10, 'Disassembly Bin');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RecoveryBillStatus', 0, 'Pending');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RecoveryBillStatus', 1, 'Working Draft');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RecoveryBillStatus', 2, 'Working Final');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('RecoveryBillStatus', 3, 'Final');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('CribType', 0, 'Standard');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('CribType', 1, 'Key Suite');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('CribType', 2, 'Mini');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('CribType', 3, 'VTT');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('CribType', 4, 'Dispensable Inventory');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('CribType', 5, 'Consumables');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('CribType', 6, 'Weigh Station');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('CribType', 7, 'Weigh Inventory');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('CribType', 8, 'Cassettes');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BatchStatusCode', 0, 'Pending');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BatchStatusCode', 1, 'Processed');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BatchStatusCode', 2, 'Failed');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BatchStatusCode', 3, 'Failed (no retry)');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('LicenseType', 0, 'Unspecified');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('LicenseType', 1, 'PrireZa');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('LicenseType', 2, 'Admin');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('LicenseType', 3, 'Web');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('LicenseType', 4, 'Remote');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('LicenseType', 5, 'CMVend');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('LicenseType', 6, 'Server');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('LoginEventType', 0, 'Login');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('LoginEventType', 1, 'Logout');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('LoginEventType', 2, 'Failed Login');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('LoginEventType', 3, 'Locked Out');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('IntervalType', 0, 'Days');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('IntervalType', 1, 'Months');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('IntervalType', 2, 'Years');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('IntervalType', 3, 'Calendar');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('IntervalType', 4, 'Clock');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('IntervalType', 5, 'Usage');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('IntervalType', 6, 'Exact Days');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WODefSchedulePriority', 0, 'Low');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WODefSchedulePriority', 1, 'Normal');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WODefSchedulePriority', 2, 'High');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WODefSchedulePriority', 3, 'Urgent');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('UsageType', 0, 'None');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('UsageType', 1, 'Normal');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('UsageType', 2, 'Crib Bin');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('UsageType', 3, 'Job');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ActionCodeIssueOption', 0, 'None');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ActionCodeIssueOption', 1, 'Issue');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ActionCodeIssueOption', 2, 'Return');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ActionCodeIssueOption', 3, 'Issue and Return');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ReservationOrderOption', 0, 'None');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ReservationOrderOption', 1, 'Order');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ReservationOrderOption', 2, 'Reserve');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ReservationOrderOption', 3, 'Order and Reserve');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinFIFOType', 0, 'Receipt');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinFIFOType', 1, 'Issue');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinFIFOType', 2, 'Return');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinFIFOType', 3, 'Adjustment');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('BinFIFOType', 4, 'Transfer');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('EventLogType', 0, 'Information');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('EventLogType', 1, 'Warning');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('EventLogType', 2, 'Error');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemStatus', 0, 'Active');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemStatus', 1, 'Inactive');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemStatus', 2, 'Obsolete');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('ItemStatus', 3, 'Pending');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WOReasonCodeStatus', 0, 'Running');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WOReasonCodeStatus', 1, 'Down');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('WOReasonCodeStatus', 2, 'Idle');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUECODE, VALUETEXT) VALUES ('BatchTransCode', 'COUNT', 'Count');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUECODE, VALUETEXT) VALUES ('BatchTransCode', 'BULK', 'Bulk Issue');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUECODE, VALUETEXT) VALUES ('BatchTransCode', 'ISSUE', 'Issue');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUECODE, VALUETEXT) VALUES ('BatchTransCode', 'RETRE', 'Return to Rework');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUECODE, VALUETEXT) VALUES ('BatchTransCode', 'RETSC', 'Return to Scrap');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUECODE, VALUETEXT) VALUES ('BatchTransCode', 'RETCA', 'Return to Calibration');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUECODE, VALUETEXT) VALUES ('BatchTransCode', 'RETUN', 'Return Unused');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUECODE, VALUETEXT) VALUES ('BatchTransCode', 'RETUR', 'Return');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUECODE, VALUETEXT) VALUES ('BatchTransCode', 'RETNE', 'Return New');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUECODE, VALUETEXT) VALUES ('BatchTransCode', 'TRACK', 'Tracking Transfer');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUECODE, VALUETEXT) VALUES ('BatchTransCode', 'TRANS', 'Transfer');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUECODE, VALUETEXT) VALUES ('BatchTransCode', 'STOCK', 'Stock');

CREATE TABLE EVENTLOG (
  LOGNO serial PRIMARY KEY,
  EVENTLOGDATE timestamp,
  EVENTLOGTYPE integer,
  EVENTLOGMESSAGE varchar(1024),
  EVENTLOGCOMPUTERNAME varchar(64),
  EVENTLOGKEY varchar(64),
  EVENTLOGPROGRAMNAME varchar(64),
  EVENTLOGACTION varchar(64),
  EVENTLOGUSERID varchar(32)
);
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('EventLogType', 3, 'Message');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('EventLogType', 4, 'Batch Information');
INSERT INTO SYSTEMVALUE (LISTNAME, VALUEKEY, VALUETEXT) VALUES ('EventLogType', 5, 'Batch Error');

CREATE TABLE CHECKLIST (
  CHECKLISTNO serial PRIMARY KEY,
  ITEMNUMBER varchar(50),
  CHECKLISTPROCESS integer,
  CHECKLISTSEQUENCE integer,
  CHECKLISTTEXT varchar(1024)
);

CREATE TABLE CRIBGROUPCRIBJUNCTION (
  JUNCTIONID serial PRIMARY KEY,
  GROUPID integer,
  CRIBID integer
);

CREATE TABLE CRIBGROUPEMPLOYEEJUNCTION (
  JUNCTIONID serial PRIMARY KEY,
  GROUPID integer,
  EMPLOYEEID varchar(16)
);

-- Next keys of the entities whose text keys the program makes (Csla.WORMapper.KeyGenerator).
CREATE TABLE WORMAPPERKEYS (
  KEYNAME varchar(128) PRIMARY KEY,
  NEXTKEY varchar(128)
);

-- The installation's base site (SiteProfile.DefaultSiteProfile): the company name and address the reports print.
INSERT INTO SITEPROFILE (SITEID, SITENAME, SITECOMPANYNAME) VALUES ('DEFAULT', 'Default', 'Default');

-- The stored password holds a plain password of up to 50 characters or its hash (44 characters).
ALTER TABLE EMPLOYEE ALTER COLUMN EMPLOYEEPASSWORD TYPE varchar(50);
-- Item access codes (CMDATA.ACCESSCODE): the codes items carry and employees may be given.
CREATE TABLE ACCESSCODE (
  ACCESSCODE varchar(16) PRIMARY KEY,
  DESCRIPTION varchar(64)
);

-- Label runs for the label reports (BinLabel): one row a label, UNIQUELABELRUN the run.
CREATE TABLE BINLABEL (
  BINLABELNO serial PRIMARY KEY,
  UNIQUELABELRUN integer,
  LABELSEQUENCE integer,
  EMPLOYEEID varchar(16)
);

-- Whether a report keeps its own order (its criteria page offers no sort sequence).
ALTER TABLE REPORTS ADD COLUMN REPORTDISABLESORT boolean;
-- Custom fields of the Solvelin integration: the bin's customer part number, VMI flag, item
-- group and Solvelin location id; the item's item code.
ALTER TABLE STATION ADD COLUMN UDFCPN varchar(50);
ALTER TABLE STATION ADD COLUMN UDFISVMI varchar(10);
ALTER TABLE STATION ADD COLUMN UDFITEMGROUP varchar(50);
ALTER TABLE STATION ADD COLUMN UDFVL_ID varchar(50);
ALTER TABLE INVENTRY ADD COLUMN UDFITEMCODE varchar(50);
INSERT INTO DATADICTIONARY (BASETABLE, COLUMNNAME, COLUMNLABEL) VALUES ('STATION', 'UDFCPN', 'Customer Part Number');
INSERT INTO DATADICTIONARY (BASETABLE, COLUMNNAME, COLUMNLABEL) VALUES ('STATION', 'UDFIsVMI', 'VMI');
INSERT INTO DATADICTIONARY (BASETABLE, COLUMNNAME, COLUMNLABEL) VALUES ('STATION', 'UDFItemGroup', 'Item Group');
INSERT INTO DATADICTIONARY (BASETABLE, COLUMNNAME, COLUMNLABEL) VALUES ('STATION', 'UDFvl_id', 'Location ID');
INSERT INTO DATADICTIONARY (BASETABLE, COLUMNNAME, COLUMNLABEL) VALUES ('INVENTRY', 'UDFItemCode', 'Item Code');

-- Function names that the REST service checks: the sign-in's required permissions
-- (ApiSessionManager.RequiredPermissions, "one of") and the permissions its employee lists report.
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9101, 'Transaction', 'Issue Items');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9102, 'Transaction', 'Stock Adjustments');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9103, 'Purchasing', 'Receive Inventory');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9104, 'Transaction', 'Return Items');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9105, 'Purchasing', 'Create Purchase Orders');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9106, 'Purchasing', 'Edit Purchase Orders');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9107, 'Cycle Counting', 'Adjust Bins');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9108, 'Cycle Counting', 'Count Bins');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9109, 'Transaction', 'Transfer Items');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9110, 'Misc', 'ATR Options');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9111, 'Touchscreen', 'Return All Items');
-- Function names that the web site's pages, the data layer's PermissionAttributes (employees,
-- craft codes, user tables 1-6), the managers and the options check.
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9112, 'Employee', 'View Employee');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9113, 'Employee', 'Edit Employee');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9114, 'Employee', 'Add Employee');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9115, 'Employee', 'Delete Employee');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9116, 'Employee', 'Change Password');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9117, 'Employee', 'Employee Access');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9118, 'Employee', 'Edit');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9119, 'Misc', 'Security');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9120, 'User1', 'View');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9121, 'User1', 'Edit');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9122, 'User1', 'Add');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9123, 'User1', 'Delete');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9124, 'User2', 'View');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9125, 'User2', 'Edit');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9126, 'User2', 'Add');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9127, 'User2', 'Delete');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9128, 'User3', 'View');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9129, 'User3', 'Edit');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9130, 'User3', 'Add');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9131, 'User3', 'Delete');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9132, 'User4', 'View');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9133, 'User4', 'Edit');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9134, 'User4', 'Add');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9135, 'User4', 'Delete');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9136, 'User5', 'View');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9137, 'User5', 'Edit');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9138, 'User5', 'Add');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9139, 'User5', 'Delete');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9140, 'User6', 'View');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9141, 'User6', 'Edit');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9142, 'User6', 'Add');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9143, 'User6', 'Delete');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9144, 'Purchasing', 'Authorize Requirements');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9145, 'Purchasing', 'Inspect Purchased Items');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9146, 'Purchasing', 'Return Purchased Items');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9147, 'Transfers', 'Complete Transfers');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9148, 'Transfers', 'Transfer Items');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9149, 'Transfers', 'Create Transfers');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9150, 'Transfers', 'Inter-Crib Transfers');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9151, 'Transaction', 'Override Limits');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9152, 'Transaction', 'Rework Items');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9153, 'Transaction', 'Reverse Issue');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9154, 'Transaction', 'Return Items from Rework');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9155, 'Transaction', 'Scrap Items');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9156, 'Transaction', 'Scrap FOD Items');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9157, 'Crib', 'Edit');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9158, 'Inventory', 'Cost Information');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9159, 'Database Utilities', 'Protected Options');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9160, 'Gauge', 'Edit Gauge');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9161, 'Gauge', 'Edit Calibration Schedule');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9162, 'Tool', 'Edit Tool');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9163, 'Work Order', 'Edit');
INSERT INTO FUNCTIONNAMES (FUNCTIONID, FUNCTIONGRPNAME, FUNCTIONNAME) VALUES (9164, 'WO Schedule', 'Edit');

-- VEMPLOYEESITECRIB with the cribs: the employee's EMPLOYEECRIB rows for cribs of each of his
-- sites (CRIB and CRIBACCESSOPTION, null for a site with none); crib filters read these columns.
CREATE OR REPLACE VIEW VEMPLOYEESITECRIB AS
  SELECT es.EMPLOYEEID, es.SITEID, es.SITEACCESSOPTION, ec.CRIB, ec.CRIBACCESSOPTION
  FROM EMPLOYEESITE es
  LEFT JOIN (EMPLOYEECRIB ec JOIN CRIB c ON c.CRIB = ec.CRIB) ON ec.EMPLOYEEID = es.EMPLOYEEID AND c.SITEID = es.SITEID;

-- The crib a user-table row belongs to: the REST count of user-table rows filters on CRIB.
ALTER TABLE USER1 ADD COLUMN CRIB smallint;
ALTER TABLE USER2 ADD COLUMN CRIB smallint;
ALTER TABLE USER3 ADD COLUMN CRIB smallint;
ALTER TABLE USER4 ADD COLUMN CRIB smallint;
ALTER TABLE USER5 ADD COLUMN CRIB smallint;
ALTER TABLE USER6 ADD COLUMN CRIB smallint;

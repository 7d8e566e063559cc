-- Inventory tables of ValviVik.PrireZa.Data (fragment for prireza.sql). Names unquoted, so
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
    PRIMARY KEY (CYCLECOUNTSETTINGSNO)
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

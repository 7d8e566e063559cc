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

-- One entry of the event log: when, what type, the action and key it concerns, its message, and the computer, program and user that wrote it.
CREATE TABLE EVENTLOG (
  LOGNO serial PRIMARY KEY,
  EVENTLOGDATE timestamp,
  EVENTLOGTYPE integer,
  EVENTLOGACTION varchar(64),
  EVENTLOGKEY varchar(128),
  EVENTLOGMESSAGE varchar(2000),
  EVENTLOGCOMPUTERNAME varchar(64),
  EVENTLOGPROGRAMNAME varchar(64),
  EVENTLOGUSERID varchar(16)
);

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

-- The company's time and expense tickets (050's TicketDLO, TimeTicketDLO and ExpenseTicketDLO read
-- and write this table; 050's ticket list views join it with lineitem, customers, employee, vendors,
-- jobs, phase and costcode). Part of the company schema: it belongs at the end of company.sql.
CREATE TABLE ticket (
  guid bytea DEFAULT '\x00000000000000000000000000000000' UNIQUE,
  ticketnumber varchar DEFAULT '',
  period integer NOT NULL DEFAULT 0,
  tickettype integer NOT NULL DEFAULT 0,
  ticketdate date,
  empvendsel integer NOT NULL DEFAULT 0,
  empvendrecordnumber integer NOT NULL DEFAULT 0,
  actlineitemident integer NOT NULL DEFAULT 0,
  custjobadmsel integer NOT NULL DEFAULT 0,
  customerrecordnumber integer NOT NULL DEFAULT 0,
  projectrecordnumber integer NOT NULL DEFAULT 0,
  phaserecordnumber integer NOT NULL DEFAULT 0,
  costrecordnumber integer NOT NULL DEFAULT 0,
  paylevel integer NOT NULL DEFAULT 0,
  durationunitqty numeric NOT NULL DEFAULT 0,
  billtype integer NOT NULL DEFAULT 0,
  billrateunitprice numeric NOT NULL DEFAULT 0,
  billstatus integer NOT NULL DEFAULT 0,
  billamount numeric NOT NULL DEFAULT 0,
  charmemo varchar DEFAULT '',
  empreimbursable smallint NOT NULL DEFAULT 0,
  alreadyusedinpayroll smallint NOT NULL DEFAULT 0,
  alreadyusedinsales integer NOT NULL DEFAULT 0,
  internalmemo varchar DEFAULT '',
  timedduration smallint NOT NULL DEFAULT 0,
  start_hour smallint NOT NULL DEFAULT 0,
  start_minute smallint NOT NULL DEFAULT 0,
  start_second smallint NOT NULL DEFAULT 0,
  start_ampm smallint NOT NULL DEFAULT 0,
  end_hour smallint NOT NULL DEFAULT 0,
  end_minute smallint NOT NULL DEFAULT 0,
  end_second smallint NOT NULL DEFAULT 0,
  end_ampm smallint NOT NULL DEFAULT 0,
  break_duration_hrs smallint NOT NULL DEFAULT 0,
  break_duration_mins smallint NOT NULL DEFAULT 0,
  break_duration_secs smallint NOT NULL DEFAULT 0,
  duration_hours smallint NOT NULL DEFAULT 0,
  duration_minutes smallint NOT NULL DEFAULT 0,
  duration_seconds smallint NOT NULL DEFAULT 0,
  lastupdatecounter bigint NOT NULL DEFAULT 0
);

-- A new time ticket, its values in the order TicketDLO and TimeTicketDLO hand them over.
CREATE OR REPLACE FUNCTION timeticketinsert(a text[]) RETURNS void LANGUAGE sql AS $$
  INSERT INTO ticket (ticketnumber, period, tickettype, ticketdate, empvendsel, empvendrecordnumber, actlineitemident, custjobadmsel, customerrecordnumber, projectrecordnumber, phaserecordnumber, costrecordnumber, guid, paylevel, durationunitqty, billtype, billrateunitprice, billstatus, billamount, charmemo, empreimbursable, alreadyusedinpayroll, alreadyusedinsales, internalmemo, lastupdatecounter, timedduration, start_hour, start_minute, start_second, start_ampm, end_hour, end_minute, end_second, end_ampm, break_duration_hrs, break_duration_mins, break_duration_secs, duration_hours, duration_minutes, duration_seconds)
  VALUES (a[1]::varchar, a[2]::integer, a[3]::integer, a[4]::date, a[5]::integer, a[6]::integer, a[7]::integer, a[8]::integer, a[9]::integer, a[10]::integer, a[11]::integer, a[12]::integer, a[13]::bytea, a[14]::integer, a[15]::numeric, a[16]::integer, a[17]::numeric, a[18]::integer, a[19]::numeric, a[20]::varchar, a[21]::smallint, a[22]::smallint, a[23]::integer, a[24]::varchar, a[25]::bigint, a[26]::smallint, a[27]::smallint, a[28]::smallint, a[29]::smallint, a[30]::smallint, a[31]::smallint, a[32]::smallint, a[33]::smallint, a[34]::smallint, a[35]::smallint, a[36]::smallint, a[37]::smallint, a[38]::smallint, a[39]::smallint, a[40]::smallint)
$$;

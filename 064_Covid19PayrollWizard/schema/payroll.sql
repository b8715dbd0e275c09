-- The payroll layout the adapter (src/Covid19PayrollWizard/Sage50Adapter/Company.cs) reads that 050's company
-- script (050_SageZenvatoDataAccess/schema/company.sql) does not hold yet: the pay types of a 2021.1 or later
-- company and the employee of each payroll journal row. Run it after company.sql on the same database.
ALTER TABLE jrnlrow ADD COLUMN emprecordnumber bigint NOT NULL DEFAULT 0;

CREATE TABLE paytypes (
  ratenumber integer NOT NULL DEFAULT 0,
  name varchar DEFAULT '',
  accountrecordnumber bigint NOT NULL DEFAULT 0,
  wagetype integer NOT NULL DEFAULT 0,
  rateordernumber integer NOT NULL DEFAULT 0
);

-- BratalinData.sqlite, the plain (unencrypted) data file that Box12MappingDialog reads beside the
-- program for filing years other than 2010: "SELECT active, category, subcategory, name, w2Name
-- FROM TaxTable<year> WHERE category = 'W2' AND subcategory = 'Box12' AND active != 0".
-- The columns are those that TaxTypes (088) reads from the encrypted BratalinData.asd. Only the
-- W-2 box 12 codes are shipped, for filing year 2024; the dialog shows the text after the second
-- '-' of name and stores w2Name as the code. The product's tax type numbers are not known, so
-- taxType is left empty.
-- Rebuild: rm -f BratalinData.sqlite && sqlite3 BratalinData.sqlite < BratalinData.sql
CREATE TABLE TaxTable2024 (
    taxType     TEXT    NOT NULL DEFAULT '',
    active      INTEGER NOT NULL DEFAULT 1,
    category    TEXT    NOT NULL,
    subcategory TEXT    NOT NULL,
    state       TEXT    NOT NULL DEFAULT '',
    name        TEXT    NOT NULL,
    w2Name      TEXT    NOT NULL
);
INSERT INTO TaxTable2024 (category, subcategory, name, w2Name) VALUES
 ('W2', 'Box12', 'W2-Box12-Uncollected social security or RRTA tax on tips', 'A'),
 ('W2', 'Box12', 'W2-Box12-Uncollected Medicare tax on tips', 'B'),
 ('W2', 'Box12', 'W2-Box12-Taxable cost of group-term life insurance over $50,000', 'C'),
 ('W2', 'Box12', 'W2-Box12-Elective deferrals to a section 401(k) cash or deferred arrangement', 'D'),
 ('W2', 'Box12', 'W2-Box12-Elective deferrals under a section 403(b) salary reduction agreement', 'E'),
 ('W2', 'Box12', 'W2-Box12-Elective deferrals under a section 408(k)(6) salary reduction SEP', 'F'),
 ('W2', 'Box12', 'W2-Box12-Elective deferrals and employer contributions to a section 457(b) plan', 'G'),
 ('W2', 'Box12', 'W2-Box12-Elective deferrals to a section 501(c)(18)(D) tax-exempt organization plan', 'H'),
 ('W2', 'Box12', 'W2-Box12-Nontaxable sick pay', 'J'),
 ('W2', 'Box12', 'W2-Box12-20% excise tax on excess golden parachute payments', 'K'),
 ('W2', 'Box12', 'W2-Box12-Substantiated employee business expense reimbursements', 'L'),
 ('W2', 'Box12', 'W2-Box12-Uncollected social security or RRTA tax on group-term life insurance over $50,000', 'M'),
 ('W2', 'Box12', 'W2-Box12-Uncollected Medicare tax on group-term life insurance over $50,000', 'N'),
 ('W2', 'Box12', 'W2-Box12-Excludable moving expense reimbursements paid to a member of the Armed Forces', 'P'),
 ('W2', 'Box12', 'W2-Box12-Nontaxable combat pay', 'Q'),
 ('W2', 'Box12', 'W2-Box12-Employer contributions to an Archer MSA', 'R'),
 ('W2', 'Box12', 'W2-Box12-Employee salary reduction contributions under a section 408(p) SIMPLE plan', 'S'),
 ('W2', 'Box12', 'W2-Box12-Adoption benefits', 'T'),
 ('W2', 'Box12', 'W2-Box12-Income from exercise of nonstatutory stock option(s)', 'V'),
 ('W2', 'Box12', 'W2-Box12-Employer contributions to a health savings account', 'W'),
 ('W2', 'Box12', 'W2-Box12-Deferrals under a section 409A nonqualified deferred compensation plan', 'Y'),
 ('W2', 'Box12', 'W2-Box12-Income under a nonqualified deferred compensation plan that fails section 409A', 'Z'),
 ('W2', 'Box12', 'W2-Box12-Designated Roth contributions under a section 401(k) plan', 'AA'),
 ('W2', 'Box12', 'W2-Box12-Designated Roth contributions under a section 403(b) plan', 'BB'),
 ('W2', 'Box12', 'W2-Box12-Cost of employer-sponsored health coverage', 'DD'),
 ('W2', 'Box12', 'W2-Box12-Designated Roth contributions under a governmental section 457(b) plan', 'EE'),
 ('W2', 'Box12', 'W2-Box12-Permitted benefits under a qualified small employer health reimbursement arrangement', 'FF'),
 ('W2', 'Box12', 'W2-Box12-Income from qualified equity grants under section 83(i)', 'GG'),
 ('W2', 'Box12', 'W2-Box12-Aggregate deferrals under section 83(i) elections', 'HH'),
 ('W2', 'Box12', 'W2-Box12-Medicaid waiver payments excluded from gross income', 'II');

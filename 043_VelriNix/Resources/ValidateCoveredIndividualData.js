// Covered individual rules: Run(company, employee, coveredIndividual). An SSN, when given, must be
// valid; without one the date of birth is required.
var ValidateCoveredIndividualData = {
    Run: function (company, employee, ci) {
        var findings = new Findings(false);
        findings.check(isBlank(ci.LastName), "P", "LastName", "The covered individual's last name is required.");
        findings.check(!isBlank(ci.Ssn) && !isValidSsn(ci.Ssn), "P", "Ssn", "The covered individual's SSN is not a valid Social Security number.");
        findings.check(isBlank(ci.Ssn) && isBlank(ci.Dob), "P", "Dob", "A date of birth is required when there is no SSN.");
        return findings.result();
    }
};

// Employee rules: Run(company, employee, monthValues), RunSpecific(property, company, employee, monthValues).
var ValidateEmployeeData = {
    check: function (findings, employee) {
        findings.check(isBlank(employee.LastName), "P", "LastName", "The employee's last name is required.");
        findings.check(isBlank(employee.FirstName), "P", "FirstName", "The employee's first name is required.");
        findings.check(!isValidSsn(employee.Ssn), "P", "Ssn", "The employee's SSN is not a valid Social Security number.");
        return findings.result();
    },
    Run: function (company, employee, monthValues) {
        return ValidateEmployeeData.check(new Findings(false), employee);
    },
    RunSpecific: function (property, company, employee, monthValues) {
        return ValidateEmployeeData.check(new Findings(true, property), employee);
    }
};

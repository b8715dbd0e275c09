// Company rules: Run(company, monthValues).
var ValidateCompanyData = {
    Run: function (company, monthValues) {
        var findings = new Findings(false);
        findings.check(isBlank(company.CompanyName), "P", "CompanyName", "The company name is required.");
        findings.check(!isValidEin(company.Ein), "P", "Ein", "The company EIN must have nine digits.");
        return findings.result();
    }
};

// Other coverage provider rules (1095-B Part III): Run(coverageProvider).
var ValidateCoverageProviderData = {
    Run: function (provider) {
        var findings = new Findings(false);
        findings.check(!isBlank(provider.Ein) && !isValidEin(provider.Ein), "S", "Ein", "The coverage provider EIN must have nine digits.");
        return findings.result();
    }
};

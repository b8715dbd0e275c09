// ALE member rules: Run(company, aleMember).
var ValidateAleMemberData = {
    Run: function (company, aleMember) {
        var findings = new Findings(false);
        findings.check(!isValidEin(aleMember.Ein), "P", "Ein", "The ALE member EIN must have nine digits.");
        return findings.result();
    }
};

// State ALE member rules: Run(company, monthValues, info); the info comes last when given.
var ValidateStateAleMemberInfoData = {
    Run: function (company, monthValues, info) {
        var findings = new Findings(false);
        if (info) findings.check(isBlank(info.StateCode), "P", "StateCode", "The state code is required.");
        return findings.result();
    }
};

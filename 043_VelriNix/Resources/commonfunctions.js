// Helpers shared by the validation scripts (loaded first, ahead of every Validate* script).
// A validator's Run returns its findings as "mode|property|message" records joined by ";", where
// mode is P (shown at the property) or S (summary list); RunSpecific prefixes each record with
// "a|" (add) or "r|" (remove) for the one property being edited.

var isBlank = function (value) {
    return value === null || value === undefined || String(value).trim() === "";
};

// Nine digits, dashes allowed; no all-zero group, and an area number other than 000, 666 or 9xx.
var isValidSsn = function (ssn) {
    if (isBlank(ssn)) return false;
    var digits = String(ssn).replace(/-/g, "").trim();
    if (!/^[0-9]{9}$/.test(digits)) return false;
    var area = digits.substr(0, 3), group = digits.substr(3, 2), serial = digits.substr(5, 4);
    return area !== "000" && area !== "666" && area.charAt(0) !== "9" && group !== "00" && serial !== "0000";
};

var isValidEin = function (ein) {
    return !isBlank(ein) && /^[0-9]{9}$/.test(String(ein).replace(/-/g, "").trim());
};

// Collects the records of one run; check(failed, property, message) adds one when failed.
var Findings = function (specific, property) {
    var records = [];
    this.check = function (failed, mode, name, message) {
        if (specific) {
            if (name !== property) return;
            records.push((failed ? "a|" : "r|") + mode + "|" + name + "|" + message);
        }
        else if (failed) {
            records.push(mode + "|" + name + "|" + message);
        }
    };
    this.result = function () { return records.join(";"); };
};

// 1095-C (2020), Federal copy: which template field (page 1 "1095-C_FORM", page 2
// "1095-C_PAGE_2") gets which value. OBJECT is the exporter's view-model member, PROPERTY the
// value read from it, TRANSLATE an optional function below. "##" is the row of a covered
// individual on page 2 (1 to 12).
/*
PAGE FIELD                  OBJECT                   PROPERTY               TRANSLATE
---- ---------------------- ------------------------ ---------------------- ------------
1    EmployeeFirstName      CurrentEmployee          FirstName
1    EmployeeMiddleName     CurrentEmployee          MiddleName
1    EmployeeLastName       CurrentEmployee          LastName
1    EmployeeSsn            CurrentEmployee          Ssn                    FormatSsn
1    EmployeeAddress        CurrentEmployee          AddressLine1
1    EmployeeCity           CurrentEmployee          City
1    EmployeeState          CurrentEmployee          State
1    EmployeeZip            CurrentEmployee          Zip
1    EmployeeAge            CurrentEmployee          EmployeeAge
1    PlanStartMonth         CurrentEmployee          PlanStartMonth
1    EmployerName           Company                  CompanyName
1    EmployerEin            Company                  Ein                    FormatEin
1    EmployerAddress        Company                  AddressLine1
1    EmployerCity           Company                  City
1    EmployerState          Company                  State
1    EmployerZip            Company                  Zip
1    Line14_AllYear         CurrentEmployee          AllYearOffer
1    Line14_Jan             CurrentEmployee          JanOffer
1    Line14_Feb             CurrentEmployee          FebOffer
1    Line14_Mar             CurrentEmployee          MarOffer
1    Line14_Apr             CurrentEmployee          AprOffer
1    Line14_May             CurrentEmployee          MayOffer
1    Line14_Jun             CurrentEmployee          JunOffer
1    Line14_Jul             CurrentEmployee          JulOffer
1    Line14_Aug             CurrentEmployee          AugOffer
1    Line14_Sep             CurrentEmployee          SepOffer
1    Line14_Oct             CurrentEmployee          OctOffer
1    Line14_Nov             CurrentEmployee          NovOffer
1    Line14_Dec             CurrentEmployee          DecOffer
1    Line15_AllYear         CurrentEmployee          AllYearEmpShare
1    Line15_Jan             CurrentEmployee          JanEmpShare
1    Line15_Feb             CurrentEmployee          FebEmpShare
1    Line15_Mar             CurrentEmployee          MarEmpShare
1    Line15_Apr             CurrentEmployee          AprEmpShare
1    Line15_May             CurrentEmployee          MayEmpShare
1    Line15_Jun             CurrentEmployee          JunEmpShare
1    Line15_Jul             CurrentEmployee          JulEmpShare
1    Line15_Aug             CurrentEmployee          AugEmpShare
1    Line15_Sep             CurrentEmployee          SepEmpShare
1    Line15_Oct             CurrentEmployee          OctEmpShare
1    Line15_Nov             CurrentEmployee          NovEmpShare
1    Line15_Dec             CurrentEmployee          DecEmpShare
1    Line16_AllYear         CurrentEmployee          AllYearSafeHarbor
1    Line16_Jan             CurrentEmployee          JanSafeHarbor
1    Line16_Feb             CurrentEmployee          FebSafeHarbor
1    Line16_Mar             CurrentEmployee          MarSafeHarbor
1    Line16_Apr             CurrentEmployee          AprSafeHarbor
1    Line16_May             CurrentEmployee          MaySafeHarbor
1    Line16_Jun             CurrentEmployee          JunSafeHarbor
1    Line16_Jul             CurrentEmployee          JulSafeHarbor
1    Line16_Aug             CurrentEmployee          AugSafeHarbor
1    Line16_Sep             CurrentEmployee          SepSafeHarbor
1    Line16_Oct             CurrentEmployee          OctSafeHarbor
1    Line16_Nov             CurrentEmployee          NovSafeHarbor
1    Line16_Dec             CurrentEmployee          DecSafeHarbor
1    Line17_AllYear         CurrentEmployee          AllYearZipCode
1    Line17_Jan             CurrentEmployee          JanZipCode
1    Line17_Feb             CurrentEmployee          FebZipCode
1    Line17_Mar             CurrentEmployee          MarZipCode
1    Line17_Apr             CurrentEmployee          AprZipCode
1    Line17_May             CurrentEmployee          MayZipCode
1    Line17_Jun             CurrentEmployee          JunZipCode
1    Line17_Jul             CurrentEmployee          JulZipCode
1    Line17_Aug             CurrentEmployee          AugZipCode
1    Line17_Sep             CurrentEmployee          SepZipCode
1    Line17_Oct             CurrentEmployee          OctZipCode
1    Line17_Nov             CurrentEmployee          NovZipCode
1    Line17_Dec             CurrentEmployee          DecZipCode
2    CI##_FirstName         CurrentCoveredIndividual FirstName
2    CI##_MiddleName        CurrentCoveredIndividual MiddleName
2    CI##_LastName          CurrentCoveredIndividual LastName
2    CI##_Ssn               CurrentCoveredIndividual Ssn                    FormatSsn
2    CI##_Dob               CurrentCoveredIndividual Dob
2    CI##_AllYear           CurrentCoveredIndividual AllYearCoverage        CheckMark
2    CI##_Jan               CurrentCoveredIndividual JanCoverage            CheckMark
2    CI##_Feb               CurrentCoveredIndividual FebCoverage            CheckMark
2    CI##_Mar               CurrentCoveredIndividual MarCoverage            CheckMark
2    CI##_Apr               CurrentCoveredIndividual AprCoverage            CheckMark
2    CI##_May               CurrentCoveredIndividual MayCoverage            CheckMark
2    CI##_Jun               CurrentCoveredIndividual JunCoverage            CheckMark
2    CI##_Jul               CurrentCoveredIndividual JulCoverage            CheckMark
2    CI##_Aug               CurrentCoveredIndividual AugCoverage            CheckMark
2    CI##_Sep               CurrentCoveredIndividual SepCoverage            CheckMark
2    CI##_Oct               CurrentCoveredIndividual OctCoverage            CheckMark
2    CI##_Nov               CurrentCoveredIndividual NovCoverage            CheckMark
2    CI##_Dec               CurrentCoveredIndividual DecCoverage            CheckMark
*/

// [JsInteropMethod TranslateParam="SingleProperty"]
var FormatSsn = function (value) {
    var digits = String(value === null || value === undefined ? "" : value).replace(/-/g, "");
    return digits.length === 9 ? digits.substr(0, 3) + "-" + digits.substr(3, 2) + "-" + digits.substr(5) : digits;
};

// [JsInteropMethod TranslateParam="SingleProperty"]
var FormatEin = function (value) {
    var digits = String(value === null || value === undefined ? "" : value).replace(/-/g, "");
    return digits.length === 9 ? digits.substr(0, 2) + "-" + digits.substr(2) : digits;
};

// [JsInteropMethod TranslateParam="SingleProperty"]
var CheckMark = function (value) {
    return value === true || String(value).toLowerCase() === "true" ? "X" : "";
};

/*
 * Data holders for tiering: MeteredCompany is one company's tracked access state, and its backing
 * setting record is kept out of JSON. MeteredCompanyJsonData groups companies by Guid together
 * with the tiering plan.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.CompanyTiering.BusinessLogic
{
    public class MeteredCompany
    {
        public Guid      ID         { get; set; }
        public string    Path       { get; set; }
        public string    Name       { get; set; }
        public DateTime  LastAccess { get; set; }
        public AccessLevel Status     { get; set; }

        [JsonIgnore]
        internal EnvironmentSetting Record { get; set; }
    }

    public class MeteredCompanyJsonData
    {
        public Dictionary< Guid, MeteredCompany > Companies { get; set; }

        public TieringPlan Plan { get; set; }
    }
}

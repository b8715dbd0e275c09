/*
 * Holds one state tax line of a payee, with its state code and ID, wages and withheld amount;
 * StateItems collects them on a payee.
 */
using System.Collections.Generic;

namespace Bratalin.NuForms.Payees.W2US
{
    public class StateItem
    {
        public string StateCode { get; set; }
        public string StateId { get; set; }
        public decimal Wages { get; set; }
        public decimal Withheld { get; set; }

        public override string ToString()
        {
            return string.Format("StateCode = {0}, StateId = {1}, Wages = {2}, Withheld = {3}", StateCode, StateId, Wages, Withheld);
        }
    }


    public class StateItems : List<StateItem>
    {
    }
}

/*
 * Holds one state's code, ID, wages and withheld amount; StateItems is a List of them with no
 * added members.
 */
namespace Bratalin.NuForms.Payees.T99Misc
{
    public class StateItem
    {
        public string StateCode { get; set; }
        public string StateId { get; set; }
        public decimal Wages { get; set; }
        public decimal Withheld { get; set; }

        /// <summary>
        /// Renders all four values as name = value pairs, e.g. "StateCode = IL, StateId = 123,
        /// Wages = 100, Withheld = 5".
        /// </summary>
        public override string ToString()
        {
            return string.Format("StateCode = {0}, StateId = {1}, Wages = {2}, Withheld = {3}", StateCode, StateId, Wages, Withheld);
        }
    }

    public class StateItems : System.Collections.Generic.List<StateItem>
    {
    }
}

namespace Bratalin.NuForms.Payees.T99K
{
    /// <summary>
    /// One state's identifier, amount and withholding for a 1099-K payee.
    /// </summary>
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

    public class StateItems : System.Collections.Generic.List<StateItem>
    {
    }
}

namespace Bratalin.NuForms.AufInterop
{
    /// <summary>
    /// All of the different binding types between payees and the AUF.
    /// Note that this only pertains to payees or PIMs, as the binding
    /// directions of those elements to the AUF are all the same, going
    /// from payees to the AUF.
    /// </summary>
    public enum PayeeToAufBindingType
    { 
        /// <summary>
        /// This indicates a one-to-one relation between a payee or PIM and 
        /// a specific line in the AUF.
        /// </summary>
        Property,
        /// <summary>
        /// This indicates a many-to-one relation between multiple payee or PIM
        /// properties and a single line in the AUF, which uses text splitting to
        /// perform data mapping.
        /// </summary>
        Calculation
    }
}

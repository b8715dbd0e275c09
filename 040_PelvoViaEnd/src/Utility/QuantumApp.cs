namespace PelvoVia.End.Utility
{
    /// <summary>
    /// Quantum trial edition, selected when VERSION is "PTXT", with case ignored.
    /// </summary>
    class QuantumApp : ZenvatoApp
    {
        
        /// <summary>
        /// The hardcoded flavor of this derived class.
        /// </summary>
        public override string Flavor
        {
            get { return ZenvatoApp.QUANTUM_TRIAL;  }
        }

        public override string HTMLFilename
        {
            get { return "QuantumTrial_ProductEnd.html"; }
        }
    }
}

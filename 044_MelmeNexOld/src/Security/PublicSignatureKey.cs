namespace MelmeNex.Old.Security {
    /// <summary>
    /// This class maintains the public signature key.
    /// </summary>
    public sealed class PublicSignatureKey {
        /// <summary>
        /// Signing public key generation counter.
        /// </summary>
        public static int Counter = 300;

        /// <summary>
        /// Signing public key G component.
        /// </summary>
        public static byte[] G = new byte[128];

        /// <summary>
        /// Signing public key J component.
        /// </summary>
        public static byte[] J = new byte[108];

        /// <summary>
        /// Signing public key P component.
        /// </summary>
        public static byte[] P = new byte[128];

        /// <summary>
        /// Signing public key Q component.
        /// </summary>
        public static byte[] Q = new byte[20];

        /// <summary>
        /// Signing public key seed.
        /// </summary>
        public static byte[] Seed = new byte[20];

        /// <summary>
        /// Signing public key Y component.
        /// </summary>
        public static byte[] Y = new byte[128];
    }
}

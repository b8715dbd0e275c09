namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Representation of [Error] Model
    /// </summary>
    public class ErrorDetail
    {
        /// <summary>
        /// The associated entity field.
        /// <example>Name</example>
        /// </summary>
        public string Field { get; set; }

        /// <summary>
        /// Machine readable code describing the error.
        /// <example>conflict</example>
        /// </summary>
        public string Code { get; set; }
    }
}

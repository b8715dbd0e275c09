namespace MelmeNex.Services
{
    /// <summary>
    /// Finds message content (the bubbles' HTML) by the path a rule names. Composed through MEF
    /// from the MessageProviderFilePath setting (default MelmeNex.MessageProviders.dll).
    /// </summary>
    public interface IMessageProvider
    {
        /// <summary>
        /// The resource at path from the given source ("FileSystem") in the given form
        /// ("String": the absolute path of the file).
        /// </summary>
        object GetResource(string path, string source, string resultType);
    }
}

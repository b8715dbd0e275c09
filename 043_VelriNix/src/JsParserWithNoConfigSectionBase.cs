using System.Collections.Generic;

namespace VelriNix
{
    /// <summary>
    /// Provides a JS parser that does not read a configuration setting.
    /// </summary>
    public abstract class JsParserWithNoConfigSectionBase : JsParserBase<VoidConfig>
    {
        /// <summary>
        /// Lines pass through unchanged, since there is no config section to read from them.
        /// </summary>
        protected override List<string> LoadConfigs(List<string> lines) => lines;
    }
}

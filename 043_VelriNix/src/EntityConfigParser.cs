/*
 * Provides a parser with no configuration section of its own.
 */
namespace VelriNix
{   
    public class EntityConfigParser : JsParserWithNoConfigSectionBase
    {   
        public EntityConfigParser() : base()
        {
        }
    }
}

/*
 * Two enums with three members each; nothing shown here says how they are used.
 */
namespace VelriNix
{
    public enum FilingFormType
    {
        Federal,

        Employee,
        Employer
    }
    
    public enum FormType
    {
        Recipient,
        Summary,
        Notice
    }
}

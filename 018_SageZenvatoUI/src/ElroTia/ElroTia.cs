/*
 * Two enumerations listing window signal kinds and private message kinds; PrivateMessages.None is
 * zero.
 */
namespace ElroTia
{
    public enum WindowSignalTypes {
        EntityPostLoad,
        EntityPostSage
    }

    public enum PrivateMessages {
        None,
        DestroySubclass,
        MultiUseWindowInfo,
        HandlesAdvisorCOMInterface,
        AdvisorCOMInterface
    }
}

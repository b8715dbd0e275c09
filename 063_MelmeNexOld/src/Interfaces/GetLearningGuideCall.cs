namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Handler to get LG
    /// </summary>
    public delegate ILearningGuideUi GetLearningGuideCall(ITopLevelWindowIdentification windowIdentification);
}

/*
 * Lets callers replace the id generation settings or ask for the default ones.
 */
namespace MelmeNex.ResourceIdentityProvider
{
    public interface IWinIdGeneratorSettingsInterface
    {
        void SetIdGenerationSettings(IdGenerationSettings settings);

        IdGenerationSettings GetDefaultIdGenerationSettings();
    }
}

/*
 * Types for a swipe device: its kind, the outcome of a swipe, and an interface that takes
 * characters one at a time.
 */
namespace Sage.Framework.EFT.Interfaces
{
    public enum MSRDeviceTypes
    {
        /// <summary>
        /// USB, Wedge and Keyboard all equal 0, so they cannot be told apart at run time; only
        /// Other differs.
        /// </summary>
        USB = 0x00,
        Wedge = 0x00,
        Keyboard = 0x00,
        Other = 0x01
    }

    public enum SwipeResults
    {
        TrackDataComplete = 0x00,
        TrackDataNone = 0x01,
        TrackDataIncomplete = 0x02,
        TrackDataStateError = 0x03,
        TrackDataCanceled = 0x04
    }

    public interface IMSRDevice
    {
        MSRDeviceTypes MSRDeviceType
        {
            get;
        }

        string TrackData
        {
            get;
        }

        SwipeResults SwipeResult
        {
            get;
        }

        char ErrorCharacter
        {
            get;
        }

        bool ProcessKeyboardData(char c);
        bool Run();
        void Reset();
    }
}

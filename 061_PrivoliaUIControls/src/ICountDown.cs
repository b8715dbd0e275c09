/*
 * Lets an implementer receive a count-down message string.
 */
namespace Privolia.UI.Controls
{
    public interface ICountDown
    {
        void SetCountDownMsg(string msg);
    }
}

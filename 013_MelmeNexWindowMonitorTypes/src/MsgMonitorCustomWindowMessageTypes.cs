/*
 * Provides one registered window message number, which is registered on first request and cached
 * in a static field, plus an enum of message request types.
 */
using MelmeNex.Shared;

namespace MelmeNex.WindowMonitor.Types
{
    public struct MsgMonitorCustomWindowMessageTypes
    {
        private const string GeneralRegisteredWindowMessageString = "MelmeNex.GeneralRegisteredMsg$*#@2012-09*$-1";

        private static uint _registeredWindowMessage;

    	public static uint GetRegisteredWindowMessage()
        {
            // RegisterWindowMessage returns zero on failure. Zero is never treated as a cached
            // value, so a failed registration is tried again on the next call.
            if (_registeredWindowMessage == 0)
            {
                _registeredWindowMessage = (uint)(int)Win32Internal.RegisterWindowMessageW(GeneralRegisteredWindowMessageString);
            }
            return _registeredWindowMessage;
        }

        public enum MessageRequestTypes
        {
            None = 0,
            StringBufferNbrCharacterNeeded = 1,
            WindowIdentification = 2
        }
    }
}

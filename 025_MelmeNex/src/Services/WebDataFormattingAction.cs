/*
 * Serializable action data carrying a web endpoint, request type, variable name, data name and
 * data to send.
 */
using System;
using MelmeNex.Core;

namespace MelmeNex.Services
{
    [Serializable]
    public class WebDataFormattingAction : ServiceData_Base
    {
        public string UriEndPoint = null;
        public string WebRequestType = null;
        public string VariableName = null;
        public string DataName = null;
        public string SendData = null;
    }
}

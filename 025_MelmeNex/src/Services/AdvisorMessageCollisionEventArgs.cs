namespace MelmeNex.Services
{
    using System;
    using MelmeNex.Core;
    using MelmeNex.Core.MsgMonitorTypes;
    using System.Windows.Forms;

    /// <summary />
    public class AdvisorMessageCollisionEventArgs : EventArgs
    {
        /// <summary />
        public Boolean Cancel { get; set; }

        /// <summary />
        public ActionDataContainer Action { get; set; }

        /// <summary />
        public IWin32Window LastBubbleWindow { get; set; }

        /// <summary />
        public AdvisorMessageCollisionEventArgs()
        {
        }
    }
}

/*
 * Stands for a WPF window. It has an empty key and no top-window lookup, and its IsTopWindow is
 * never set.
 */
using System;

namespace MelmeNex.ResourceIdentityProvider
{
    public class WinEntityWpf : WinEntity
    {
        public override Techkind WindowTechnology
        {
            get { return Techkind.Wpf; }
        }

        public override string Key
        {
            get { return string.Empty; }
        }

        public override WinEntity GetTopWindowEntity()
        {
            throw new NotSupportedException("Wpf not supported.");
        }
    }
}

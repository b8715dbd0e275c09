/*
 * Defines a memberless class; the hook controller creates one instance and hands it to each
 * top-level window subclass it initializes.
 */
using System.Windows.Forms;

using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Common;
using MelmeNex.Old.Utilities;
using Sage.Zenvato.Advisor.Hook.HookThreading;

namespace Sage.Zenvato.Advisor.Hook
{
    public class FocusThread
    {
        public FocusThread()
        {
        }
    }
}

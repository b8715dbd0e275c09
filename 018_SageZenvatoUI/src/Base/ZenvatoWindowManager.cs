using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// Opens the program's windows by DialogID. A window class registers itself with
    /// [Dialog(DialogID.X)] (the attribute's ID); the manager finds the class among the loaded
    /// assemblies, then those of the program's folder, creates it with the constructor that takes the given arguments (a window that
    /// needs initializing initializes itself there) and shows it owned by the main window: modeless (a window of that id that is still open is
    /// brought to the front instead) or modal (the closed form is returned to the caller, who
    /// disposes it).
    /// </summary>
    public static class ZenvatoWindowManager
    {
        private static readonly Dictionary<DialogID, Type> s_registered = new Dictionary<DialogID, Type>();
        private static readonly HashSet<Assembly> s_scanned = new HashSet<Assembly>();
        private static readonly Dictionary<DialogID, Form> s_open = new Dictionary<DialogID, Form>();

        /// <summary>Opens the window modal or modeless (090 names the mode: false, modeless); no constructor arguments.</summary>
        public static Form LaunchWindow(DialogID id, bool modal)
        {
            return modal ? LaunchWindowModal(id) : LaunchWindow(id);
        }

        public static Form LaunchWindow(DialogID id, params object[] args)
        {
            Form open;
            if (s_open.TryGetValue(id, out open) && !open.IsDisposed)
            {
                if (open.WindowState == FormWindowState.Minimized)
                    open.WindowState = FormWindowState.Normal;
                open.Activate();
                return open;
            }

            Form form = CreateWindow(id, args);
            s_open[id] = form;
            form.FormClosed += (s, e) =>
            {
                Form current;
                if (s_open.TryGetValue(id, out current) && current == form)
                    s_open.Remove(id);
            };
            if (ApplicationSession.MainWindow != null)
                form.Show(ApplicationSession.MainWindow);
            else
                form.Show();
            return form;
        }

        public static Form LaunchWindowModal(DialogID id, params object[] args)
        {
            Form form = CreateWindow(id, args);
            form.ShowDialog(ApplicationSession.MainWindow);
            return form;
        }

        /// <summary>The window class registered for the id, or null.</summary>
        public static Type FindWindowType(DialogID id)
        {
            lock (s_registered)
            {
                Type type;
                if (!s_registered.TryGetValue(id, out type))
                {
                    foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                        Register(assembly);
                    // A window of a part that nothing has loaded yet: every part lies in the program's folder.
                    if (!s_registered.ContainsKey(id))
                        foreach (string file in System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                        {
                            try { Register(Assembly.LoadFrom(file)); }
                            catch (Exception) { }
                        }
                    s_registered.TryGetValue(id, out type);
                }
                return type;
            }
        }

        private static Form CreateWindow(DialogID id, object[] args)
        {
            Type type = FindWindowType(id);
            if (type == null)
                throw new ArgumentException("No window is registered for " + id + ".", "id");

            Form form;
            try
            {
                form = (Form)Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
                                                      null, args ?? new object[0], null);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            return form;
        }

        private static void Register(Assembly assembly)
        {
            if (assembly.IsDynamic || !s_scanned.Add(assembly))
                return;
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            foreach (Type type in types)
            {
                if (type == null || type.IsAbstract)
                    continue;
                object[] attributes;
                try
                {
                    // A type whose fields can't load here (another part's platform-only types) is no window of ours.
                    if (!typeof(Form).IsAssignableFrom(type))
                        continue;
                    attributes = type.GetCustomAttributes(typeof(DialogAttribute), false);
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (DialogAttribute attribute in attributes)
                {
                    if (!s_registered.ContainsKey(attribute.ID))
                        s_registered[attribute.ID] = type;
                }
            }
        }
    }
}

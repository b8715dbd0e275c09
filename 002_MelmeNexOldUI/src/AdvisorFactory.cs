/*
 * Keeps one lazily created registry that maps simple type names to advisor UI types, starting with
 * BubbleMessage; callers add types that implement IAdvisorUI, list the registered names, or remove
 * entries by name.
 */
namespace MelmeNex.Old.UI
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using MelmeNex.Old.Interfaces;

    public class AdvisorFactory
    {
        // Functions
        private AdvisorFactory()
        {
            //ctor
            this.UITypesList = new System.Collections.Generic.Dictionary<string, Type>();
            this.UITypesList.Add("BubbleMessage", typeof(BubbleMessage));
        }

        /// <summary>
        /// Instance is static and creates the factory on first use. It is not
        /// thread-safe.
        /// </summary>
        public static AdvisorFactory Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new AdvisorFactory();
                }
                return m_instance;
            }
        }

        private static AdvisorFactory m_instance;

        // Properties
        private System.Collections.Generic.Dictionary<string, Type> UITypesList { get; set;}
        public System.Collections.Generic.IEnumerable<string> UITypes
        {
            get
            {
                // Yields only the keys, lazily, so enumerating later also shows registrations made
                // after this call.
                return UITypesList.Select((pair) => pair.Key);
            }
        }

        // Functions
        public string RegisterUIType(Type type)
        {
            // The interface is matched by name alone, so any interface called IAdvisorUI passes
            // this check.
            if (type.GetInterface("IAdvisorUI") == null)
            {
                throw new InvalidOperationException("Type does not implement IAdvisorUI");
            }

            // Keys are simple names, so registering BubbleMessage again, or another type with the
            // same Name, makes Add throw ArgumentException.
            this.UITypesList.Add(type.Name, type);
            return type.Name;
        }

        public bool UnRegisterUIType(Type type)
        {
            // Matches by Name only and returns false when nothing was removed.
            return UITypesList.Remove(type.Name);
        }
    }
}

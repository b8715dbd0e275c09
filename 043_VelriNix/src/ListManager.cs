/*
 * Loads list-producing script functions from a resource and pairs each with the list config named
 * by its "ForList" declaration. The computed lists are kept as observable collections keyed by
 * list name. CalculateLists runs either the entity-free handlers or those whose TriggerEntity
 * matches a given entity, and merges each result into the stored collection in place, so bound
 * views see inserts and removals rather than a new object. SubscribeToEvents recomputes an
 * entity's lists whenever one of their trigger properties changes. ClrPluggableMethod wraps a
 * static CLR method as a pluggable method that takes an argument array.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Reflection;

namespace VelriNix
{
    public class ListManager
    {
        private static ListManager m_listManager;
        private List<ListHandler> m_listHandlers;

        /// <summary>
        /// Read only when Instance first creates the shared manager; changing this or RunAsYear
        /// afterwards does not reload the handlers.
        /// </summary>
        public static string MonikerFormName { get; set; }

        public static int RunAsYear { get; set; }

        public static ListManager Instance
        {
            get
            {
                if (m_listManager == null)
                {
                    m_listManager = new ListManager(new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "listfunctions", ListManager.MonikerFormName, RunAsYear));
                }

                return m_listManager;
            }
        }

        public Dictionary<string, ObservableCollection<string>> Lists;

        public ListManager(ResourceOrigin listHandlerResource)
        {
            Logger.Log("Loading list handlers for resource {0}...", listHandlerResource);

            var jsFunctions = JsParserBase<List>.ReadJsFileResource(listHandlerResource);
            var parseResult = new ListConfigParser().ProcessJsFile(jsFunctions);
            m_listHandlers = new JsHandlerCreator<ListHandler>().GenerateHandlers(
                jsFunctions, parseResult.FunctionInfos,
                (engine, functionName, jsInteropDecls) =>
                {
                    // The factory returns null for a function whose ForList names no parsed list.
                    var listConfig = parseResult.Configs.Where(s => s.ListName == jsInteropDecls["ForList"]).SingleOrDefault();

                    if (listConfig == null) return null;

                    Logger.Log("Found list handler for list \"{0}\"...", listConfig.ListName);

                    return new ListHandler(listConfig, new JsPluggableMethod(functionName, engine));
                }
            );

            Logger.Log("List handlers loaded.");
            // Lists starts empty, and nothing is computed until CalculateLists or a subscribed
            // property change runs a handler.
            Lists = new Dictionary<string, ObservableCollection<string>>();
        }

        /// <summary>
        /// The global flag only changes log text. Which handlers run depends solely on whether
        /// entity is null.
        /// </summary>
        public void CalculateLists(dynamic entity, bool global = true)
        {
            if (entity == null)
                Logger.Log("Calculating " + (global ? "global" : "yearly") + " lists" + (global ? "" : " for " + GetType().FullName) + "...");
            else
                Logger.Log("Calculating entity lists...");

            List<ListHandler> toDo = null;
            if (entity == null)
                toDo = m_listHandlers.Where(l => l.List.TriggerEntity == null).ToList<ListHandler>();
            else
                toDo = m_listHandlers.Where(l => l.List.TriggerEntity == entity.EntityName).ToList<ListHandler>();

            foreach (var l in toDo)
            {
                List<string> list = l.Run(entity);

                if (Lists.ContainsKey(l.List.ListName))
                {
                    // If we already have an existing list, adjust it to have any new members...
                    var existingList = Lists[l.List.ListName];

                    // Members already present keep their position, and only missing ones are
                    // inserted at the new list's index. The result holds exactly the new members
                    // but can keep the old order: existing [A,C,D] with new [C,A] ends as [A,C].
                    for (int i = 0; i < list.Count; i++)
                    {
                        var newMember = list[i];

                        if (!existingList.Contains(newMember))
                        {
                            existingList.Insert(i, newMember);
                        }
                    }

                    // ...as well as remove the members that are no longer valid
                    foreach (var toRemove in existingList.Where(i => !list.Contains(i)).ToList())
                    {
                        existingList.Remove(toRemove);
                    }
                }
                else
                {
                    // Otherwise, just start a new one from scratch
                    Lists[l.List.ListName] = new ObservableCollection<string>(list);
                }
            }

            if (entity == null)
                Logger.Log((global ? "Global" : "Yearly") + " lists calculated.");
            else
                Logger.Log("Entity lists calculated.");
        }

        /// <summary>
        /// Matching handlers are fixed when this is called, and an entity with none gets no event
        /// handler. The entity must implement INotifyPropertyChanged, or the cast throws.
        /// </summary>
        public void SubscribeToEvents(Entity entity)
        {
            var entityListHandlers = m_listHandlers.Where(l => l.List.TriggerEntity == entity.EntityName).ToList();

            if (entityListHandlers.Count == 0) return;

            ((INotifyPropertyChanged)entity).PropertyChanged += (s, e) =>
            {
                // TriggerProperties is not null here, because the parser always gives a list that
                // has a TriggerEntity a property list.
                foreach (var handler in entityListHandlers.Where(l => l.List.TriggerProperties.Contains(e.PropertyName)).ToList())
                {
                    List<string> list = handler.Run(entity);

                    if (Lists.ContainsKey(handler.List.ListName))
                    {
                        // If we already have an existing list, adjust it to have any new members...
                        var existingList = Lists[handler.List.ListName];

                        for (int i = 0; i < list.Count; i++)
                        {
                            var newMember = list[i];

                            // Unlike CalculateLists, this makes every position match the new list
                            // and then trims the tail, so the new order is kept. Example: existing
                            // [A,B] with new [B,A] becomes [B,A,B] after inserting B at 0, then
                            // [B,A] after trimming.
                            if (existingList.IndexOf(newMember) != i)
                            {
                                existingList.Insert(i, newMember);
                            }
                        }

                        // ...as well as remove the members that are no longer valid
                        while (existingList.Count > list.Count)
                        {
                            existingList.RemoveAt(list.Count);
                        }
                    }
                    else
                    {
                        // Otherwise, just start a new one from scratch
                        Lists[handler.List.ListName] = new ObservableCollection<string>(list);
                    }
                }
            };
        }
    }

    /// <summary>
    /// Invoke is called with a null target, so MethodInfo must describe a static method. Arrays of
    /// up to three arguments are passed through, and four or more throw NotImplementedException.
    /// </summary>
    public class ClrPluggableMethod : IPluggableMethod
    {
        public MethodInfo MethodInfo { get; set; }

        /// <summary>
        /// This is the bare method name with no type prefix, so FormExporter's stripMethodScope
        /// leaves it unchanged.
        /// </summary>
        public string MethodName { get { return MethodInfo.Name; } }

        public Func<object[], object> Delegate { get; set; }

        public ClrPluggableMethod(MethodInfo methodInfo)
        {
            MethodInfo = methodInfo;

            Delegate = (args) =>
            {
                Logger.LogWithClassName(nameof(ClrPluggableMethod), "Preparing to run CLR function {0}({1})...", MethodName, CommatizeObjectArray.Run(args));

                switch (args.Length)
                {
                    case 0: return MethodInfo.Invoke(null, null);
                    case 1: return MethodInfo.Invoke(null, args);
                    case 2: return MethodInfo.Invoke(null, args);
                    case 3: return MethodInfo.Invoke(null, args);
                }

                throw new NotImplementedException();
            };
        }
    }
}

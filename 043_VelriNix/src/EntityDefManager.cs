/*
 * Loads entity handlers from embedded script resources and from static methods on CLR entity
 * classes, then dispatches them when entity properties change. Each handler is keyed by an entity
 * name, and on-changed and fix-value handlers also by a property name. The constructor builds one
 * shared handler list. SubscribeToEvents wires an entity's change events to RunOnChangedHandlers
 * and RunFixValueHandler. RunSyncretizeHandlers is called directly with an entity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.ClearScript.V8;
using System.Reflection;

namespace VelriNix
{
    public class EntityDefManager
    {
        /// <summary>
        /// Read only when Instance is first built, so it and RunAsYear must be set before that
        /// first access; later changes do not reach the cached manager.
        /// </summary>
        public static string MonikerFormName { get; set; }
        public static int RunAsYear { get; set; }
        private static EntityDefManager m_singleton;
        public static EntityDefManager Instance
        {
            get
            {
                if (m_singleton == null)
                {
                    // Lazily creates the manager once from five embedded script configs. Each
                    // dictionary key becomes the entity name of every handler generated from that
                    // resource.
                    m_singleton = new EntityDefManager(new Dictionary<string, ResourceOrigin>() {
                        { "AleMember", new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "alememberconfig", EntityDefManager.MonikerFormName, RunAsYear) },
                        { "Company", new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "companyconfig", EntityDefManager.MonikerFormName, RunAsYear) },
                        { "CoveredIndividual", new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "coveredindividualconfig", EntityDefManager.MonikerFormName, RunAsYear) },
                        { "Employee", new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "employeeconfig", EntityDefManager.MonikerFormName, RunAsYear) },
                        { "StateAleMemberInfo", new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "statealememberinfoconfig", EntityDefManager.MonikerFormName, RunAsYear) }
                    });
                }

                return m_singleton;
            }
        }

        /// <summary>
        /// Script handlers come first, in resource order, and CLR-discovered handlers are appended
        /// after them.
        /// </summary>
        public List<EntityHandler> EntityHandlers;

        public EntityDefManager(Dictionary<string, ResourceOrigin> entityHandlerResources)
        {
            Logger.Log("Loading entity handlers...");

            this.EntityHandlers = new List<EntityHandler>();

            foreach (KeyValuePair<string, ResourceOrigin> kv in entityHandlerResources)
            {
                var parser = new EntityConfigParser();
                var fileStr = JsParserBase<EntityHandler>.ReadJsFileResource(kv.Value);
                // The raw script text and the parsed function list are both taken from the same
                // resource origin and handed together to GenerateHandlers.
                var parseResult = parser.ProcessJsFile(kv.Value);

                var entityHandlers = new JsHandlerCreator<EntityHandler>().GenerateHandlers(fileStr, parseResult.FunctionInfos, (engine, functionName, jsInteropDecls) =>
                {
                    // The script's HandlerType declaration picks the concrete handler class.
                    // On-changed and fix-value handlers also need the ForProperty declaration to
                    // bind them to one property.
                    var type = EntityHandlerTypes.Instance[jsInteropDecls["HandlerType"]];

                    if (type == typeof(EntityHandler.OnChangedHandler) || type == typeof(EntityHandler.FixValueHandler))
                    {
                        // On changed handlers and fix field value handlers are used for specific fields.
                        return (EntityHandler) Activator.CreateInstance(type, kv.Key, jsInteropDecls["ForProperty"], new JsPluggableMethod(functionName, engine));
                    }
                    else
                    {
                        return (EntityHandler)Activator.CreateInstance(type, kv.Key, new JsPluggableMethod(functionName, engine));
                    }                    
                });

                EntityHandlers.AddRange(entityHandlers);                
            }

            // Find entity handlers implemented in CLR.
            EntityHandlers.AddRange(findClrEntityHandlers());

            Logger.Log("Loaded entity handlers.");
        }

        List<EntityHandler> findClrEntityHandlers()
        {
            var result = new List<EntityHandler>();
            // Only types whose direct base type is Entity are scanned, so classes deriving from an
            // Entity subclass are not searched.
            var types = TypeSupport.GetTypesSafely(Assembly.GetExecutingAssembly()).Where((t) => t.BaseType == typeof(Entity)).ToList();

            foreach (var type in types)
            {
                // Only public static methods carrying EntityHandlerAttribute become handlers, and
                // the CLR type name serves as the entity name.
                foreach (var mi in type.GetMethods(BindingFlags.Static | BindingFlags.Public))
                {
                    var attr = mi.GetCustomAttribute<EntityHandlerAttribute>();
                    if (attr != null)
                    {
                        var handlerType = EntityHandlerTypes.Instance[attr.HandlerType];

                        Logger.Log("Found CLR entity handler {0}.{1}...", type.Name, mi.Name);

                        if (handlerType == typeof(EntityHandler.OnChangedHandler) || handlerType == typeof(EntityHandler.FixValueHandler))
                        {
                            result.Add((EntityHandler) Activator.CreateInstance(handlerType, type.Name, attr.ForProperty, new ClrPluggableMethod(mi)));
                        }
                        else
                        {
                            result.Add((EntityHandler)Activator.CreateInstance(handlerType, type.Name, new ClrPluggableMethod(mi)));
                        }                        
                    }
                }
            }

            return result;
        }

        public void SubscribeToEvents(dynamic entity)
        {
            // Establish subscriptions to on changed events.
            ((INotifyPropertyChanged)entity).PropertyChanged += (s, e) =>
            {
                // Assumes every PropertyChanged raised by the entity carries
                // AfterPropertyChangedEventArgs, because old and new values are needed. On-changed
                // handlers run before the fix-value handler.
                var eArgs = (Entity.AfterPropertyChangedEventArgs)e;
                RunOnChangedHandlers(entity, e.PropertyName, eArgs.OldValue, eArgs.NewValue);
                RunFixValueHandler(entity, e.PropertyName, eArgs.NewValue);

                // After handlers run, summary validation errors for this entity id are re-pointed
                // to the entity's current VisualId. ToList snapshots the matches before they are
                // mutated.
                foreach (var err in AggregatedSummaryValidationErrors.Instance.Where(err => err.EntityId == entity.EntityId && err.VisualId != entity.VisualId).ToList())
                {
                    err.VisualId = entity.VisualId;
                }
            };

            ((Entity)entity).ForcePropertyChanged += (s, e) =>
            {
                var fEArgs = (Entity.ForcePropertyChangedEventArgs)e;
                RunFixValueHandler(entity, e.PropertyName, fEArgs.NewValue);
            };
        }

        public void RunOnChangedHandlers(dynamic entity, string propertyName, object oldValue, object newValue)
        {
            // Handlers run only on a real change. Old 5 and new 5 return early, but old null and
            // new "" still run handlers.
            if (oldValue == null && newValue == null)
            {
                return;
            }

            if (oldValue != null && newValue != null && oldValue.Equals(newValue))
            {
                return;
            }

            var handlers = EntityHandlers.OfType<EntityHandler.OnChangedHandler>().Where(h => h.EntityName == entity.EntityName && h.PropertyName == propertyName).ToList();
            var eventArgs = new Entity.AfterPropertyChangedEventArgs(propertyName, oldValue, newValue);

            foreach (var handler in handlers)
            {
                handler.Run(entity, eventArgs);
            }
        }

        public object RunFixValueHandler(dynamic entity, string propertyName, object value)
        {
            // Null and empty strings pass through unchanged without looking up any handler.
            if (value == null || (value.GetType() == typeof(string) && (string)value == ""))
            {
                return value;
            }

            string entityName = "";
            bool fromString = false;

            // The entity may be given either as a bare entity name string or as an entity object.
            // fromString is set only in the object case.
            if (entity is string)
            {
                entityName = (string)entity;
            }
            else
            {
                entityName = (string)entity.EntityName;
                fromString = true;
            }

            var handlers = EntityHandlers.OfType<EntityHandler.FixValueHandler>().Where(h => h.EntityName == entityName && h.PropertyName == propertyName).ToList();

            if (handlers.Count == 0)
            {
                return value;
            }

            // Only the first matching handler is applied, even if several match the entity and
            // property.
            value = handlers[0].Run(value);

            if (fromString)
            {
                // When an entity object was passed, the fixed value is written back to it with
                // Set, and it is also returned.
                entity.Set(propertyName, value);
            }

            return value;
        }

        public void RunSyncretizeHandlers(dynamic entity)
        {
            // Runs every syncretize handler registered for the entity's name in list order, so
            // script handlers run before CLR ones.
            var handlers = EntityHandlers.OfType<EntityHandler.SyncretizeHandler>().Where(h => h.EntityName == entity.EntityName) .ToList();

            foreach (var handler in handlers)
            {
                handler.Run(entity);
            }
        }
    }
}

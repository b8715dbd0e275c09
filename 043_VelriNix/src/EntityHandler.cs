/*
 * Pairs an entity name with a pluggable method and wraps the pair in three handler kinds, each
 * packing its arguments into an object array for Method.Delegate. The sync handler passes the
 * entity, the change handler passes the entity and the event args, and the fix-value handler
 * passes a value.
 */
using System;

namespace VelriNix {
	public class EntityHandler {
		public string EntityName { get; set; }
		public IPluggableMethod Method { get; set; }

		public EntityHandler(string entityName, IPluggableMethod method) {
			this.EntityName = entityName;
			this.Method = method;
		}

		public class SyncretizeHandler: EntityHandler {
			public SyncretizeHandler(string entityName, IPluggableMethod method): base(entityName, method) {
			}

			public void Run(object entity) {
				Method.Delegate(new object[] { entity });
			}
		}

		public class OnChangedHandler: EntityHandler {
			public string PropertyName { get; set; }

			public OnChangedHandler(string entityName, string propertyName, IPluggableMethod method): base(entityName, method) {
				this.PropertyName = propertyName;
			}

			public void Run(object entity, Entity.AfterPropertyChangedEventArgs e) {
				Method.Delegate(new object[] { entity, e });
			}
		}

		public class FixValueHandler: EntityHandler {
			public string PropertyName { get; set; }

			public FixValueHandler(string entityName, string propertyName, IPluggableMethod method): base(entityName, method) {
				this.PropertyName = propertyName;
			}

			public string Run(object value) {
				// The delegate must return a string or null; any other result type makes this cast
				// throw InvalidCastException.
				return (string)Method.Delegate(new object[] { value });
			}
		}
	}
}

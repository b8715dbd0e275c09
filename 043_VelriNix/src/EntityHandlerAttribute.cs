/*
 * Defines an attribute that tags entity handlers, plus a lazily created shared map from handler
 * type keys to the nested EntityHandler classes.
 */
using System;
using System.Collections.Generic;

namespace VelriNix {
	public class EntityHandlerAttribute: Attribute {
		public string HandlerType { get; set; }
		public string ForProperty { get; set; }

		public EntityHandlerAttribute() {
		}
	}

	public class EntityHandlerTypes: Dictionary<string, Type> {
		private static EntityHandlerTypes m_instance;
		public static EntityHandlerTypes Instance {
			get {
				if (m_instance == null) {
					m_instance = new EntityHandlerTypes();
				}
				return m_instance;
			}
		}

		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so each key registered here must be unique.
		/// </summary>
		public EntityHandlerTypes() {
			this.Add("EntitySyncretize", typeof(EntityHandler.SyncretizeHandler));
			this.Add("PropertyChanged", typeof(EntityHandler.OnChangedHandler));
			this.Add("PropertyFixValue", typeof(EntityHandler.FixValueHandler));
		}
	}
}

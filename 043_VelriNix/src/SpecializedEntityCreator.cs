/*
 * Creates entity instances from specialized types that are resolved on first use. The first Create
 * call builds a map from each base type in VelriNix.Prototypes to the type found for
 * MonikerFormName and RunAsYear. Those two properties must therefore be set before that call, and
 * later changes don't rebuild the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelriNix {
	public static class SpecializedEntityCreator {
		public static string MonikerFormName { get; set; }
		public static int RunAsYear { get; set; }
		private static Dictionary<Type, Type> m_specializedTypes { get; set; }

		public static T Create<T>() {
			if (m_specializedTypes == null) {
				loadSpecializedTypes();
			}

			return (T)Activator.CreateInstance(m_specializedTypes[typeof(T)]);
		}

		public static Entity Create(string entityName) {
			if (m_specializedTypes == null) {
				loadSpecializedTypes();
			}

			// Matches on the base type's simple name, such as "Employee"; Single throws if no
			// entry or more than one entry matches.
			Type type = m_specializedTypes.Where(kv => kv.Key.Name == entityName).Select(kv => kv.Value).Single();
			return (Entity)Activator.CreateInstance(type);
		}

		private static void loadSpecializedTypes() {
			string[] entityTypeNames = { "Company", "AleMember", "StateAleMemberInfo", "Employee", "CoveredIndividual" };

			m_specializedTypes = new Dictionary<Type, Type>();
			foreach (string entityTypeName in entityTypeNames) {
				Type baseType = TypeSupport.FindSpecializedType(entityTypeName, "VelriNix.Prototypes");
				m_specializedTypes.Add(baseType, findType(entityTypeName));
			}
		}

		private static Type findType(string typeName) {
			return TypeSupport.FindSpecializedType(typeName, MonikerFormName, RunAsYear);
		}
	}
}

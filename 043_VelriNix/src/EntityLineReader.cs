using System;
using System.Linq;
using System.Reflection;

namespace VelriNix
{
    /// <summary>
    /// Shared work of the per-year Employee and 1095-B CoveredIndividual entities: reading one
    /// tab-separated AUF/ECF line into the entity's properties, and clearing or copying those
    /// properties. Line layout: type marker, key, then the entity's columns in order.
    /// </summary>
    internal static class EntityLineReader
    {
        /// <summary>
        /// Checks the type marker and key cells and sets each further cell on the entity under the
        /// column name at its position (an empty name skips the cell). Returns the key. Cells past
        /// the columns are ignored; a short line leaves the rest at their cleared values.
        /// </summary>
        public static string Read(string line, int lineNumber, string lineType, Entity entity, string[] columns)
        {
            var cells = line.Split(new string[] { "\t" }, StringSplitOptions.None).Select(s => s.Trim()).ToList();
            if (cells[0] != lineType)
                throw new AcaParserUnknownLineTypeException(lineNumber);

            var key = cells.Count > 1 ? cells[1] : "";
            if (string.IsNullOrEmpty(key))
                throw new AcaParserEmptyKeyException(lineNumber, cells[0].Length + 2);

            for (var i = 2; i < cells.Count && i - 2 < columns.Length; i++)
            {
                if (columns[i - 2] != "")
                    entity.Set(columns[i - 2], cells[i]);
            }
            return key;
        }

        /// <summary>Sets every string property declared on the type to "" and every bool to false.</summary>
        public static void Clear(Entity entity, Type declaringType)
        {
            foreach (var p in declaredProperties(declaringType))
            {
                if (p.PropertyType == typeof(string)) p.SetValue(entity, "");
                else if (p.PropertyType == typeof(bool)) p.SetValue(entity, false);
            }
        }

        /// <summary>Copies EntityId and every property declared on the type from original.</summary>
        public static void Copy(Entity original, Entity target, Type declaringType)
        {
            target.EntityId = original.EntityId;
            foreach (var p in declaredProperties(declaringType))
                p.SetValue(target, p.GetValue(original));
        }

        private static PropertyInfo[] declaredProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
                .Where(p => p.CanWrite && p.CanRead).ToArray();
        }
    }
}

/*
 * Keeps a CollectionBase list of RequiredMapField entries, each wrapping one field name. The typed
 * Add, Insert, Remove and IndexOf pass straight to the inner list, while Contains matches entries
 * by field name through CompareTo rather than by object identity.
 */
using System;
using System.Collections;


namespace Sage.Zenvato.Common
{

    public class RequiredMapField : IComparable
    {
        private string m_fieldName = string.Empty;

        public RequiredMapField() { }

        public RequiredMapField(string fieldName)
            : this()
        {
            this.m_fieldName = fieldName;
        }

        public string FieldName
        {
            get
            {
                return m_fieldName;
            }
            set
            {
                m_fieldName = value;
            }
        }

        #region IComparable Members

        /// <summary>
        /// Orders by string comparison of the two field names, so 0 means the names are equal; obj
        /// must be a RequiredMapField.
        /// </summary>
        public int CompareTo(object obj)
        {
            return (obj as RequiredMapField).FieldName.CompareTo(FieldName);
        }

        #endregion
    }

    public class RequiredMapperFields : CollectionBase
    {
        #region Constructors
        public RequiredMapperFields() { }
        #endregion

        #region CollectionBase

        public int Add(RequiredMapField field)
        {
            return List.Add(field);
        }

        public int IndexOf(RequiredMapField field)
        {
            return List.IndexOf(field);
        }

        public void Insert(int index, RequiredMapField field)
        {
            List.Insert(index, field);
        }

        public void Remove(RequiredMapField field)
        {
            List.Remove(field);
        }

        /// <summary>
        /// Scans the list in order and stops at the first entry with an equal name, so a different
        /// instance with the same name counts; IndexOf and Remove use the list's own equality
        /// instead.
        /// </summary>
        public bool Contains(RequiredMapField field)
        {
            bool contains = false;

            foreach (RequiredMapField map in List)
            {
                if (0 == map.CompareTo(field))
                {
                    contains = true;
                    break;
                }
            }

            return contains;
        }
        #endregion
    }
}

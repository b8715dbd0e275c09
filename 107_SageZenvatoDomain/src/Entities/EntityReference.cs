/*
 * Identifies one domain entity of type ENTITY_TYPE by a set of keys, with at most one key per
 * concrete KeyInfo type. A Guid key is also cached in m_guid. When a caller asks for a key type
 * that is not held, the reference translates a held key into that type. It does this by calling
 * the generic TranslateKeyTo method of the framework class named in the entity type's
 * RelatedFrameworkTypes attribute, and it caches the reflected methods in static caches on the
 * base EntityReference. Load resolves the entity's factory from a CompanyContext and hands this
 * reference to it.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;


using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Exceptions;
using System.Reflection;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Sealed generic reference; equality and hashing both go through the Guid, and the debugger
    /// shows the entity type name and the cached Guid.
    /// </summary>
    [DebuggerDisplay("EntityReference<{SpecializedType.Name}>{m_guid}")]
    public sealed class EntityReference<ENTITY_TYPE> : EntityReference
        where ENTITY_TYPE : BaseDomainEntity
    {
        #region private members...
        /// <summary>
        /// Becomes true once any key with an assigned value is added; IsEmpty is its negation.
        /// </summary>
        private bool         KeyHasBeenAssigned { get; set; }
        /// <summary>
        /// Stays Guid.Empty until a Guid key is added or is found by the Guid getter.
        /// </summary>
        private Guid         m_guid             = Guid.Empty;
        /// <summary>
        /// Keyed by each key's exact runtime type. AddKey uses Dictionary.Add, so a second key of
        /// the same type throws.
        /// </summary>
        private Dictionary<Type, KeyInfoBase> m_keyBag = new Dictionary<Type, KeyInfoBase>();
        #endregion

        #region constructors...
        /// <summary>
        /// A key whose value has not been assigned is ignored, which leaves the reference empty.
        /// </summary>
        internal EntityReference(KeyInfoBase key)
        {
            AddKey(key);
        }

        internal EntityReference(List<KeyInfoBase> keyCollection)
        {
            ReplaceKeys(keyCollection);
        }
        #endregion


        public override Type SpecializedType
        {
            get { return typeof(ENTITY_TYPE); }
        }

        /// <summary>
        /// When no Guid is cached but other keys exist, asks GetKey for a Guid key, which may
        /// translate one and add it to the bag. If no Guid key results, this getter returns
        /// Guid.Empty and tries again on the next read.
        /// </summary>
        public override Guid Guid
        {
            get
            {
                if (m_guid.Equals(Guid.Empty) && KeyHasBeenAssigned)
                {
                    KeyInfo<Guid> guidKey = GetKey<KeyInfo<Guid>>();

                    if (guidKey != null)
                        m_guid = guidKey.Key;
                }

                return m_guid;
            }
        }

        internal override KeyInfoBase AnyKey
        {
            get { return GetGuidKeyOrFirstKey(); }
        }

        /// <summary>
        /// Throws InvalidOperationException when the company has no factory for ENTITY_TYPE;
        /// otherwise returns whatever the factory's Load gives for this reference.
        /// </summary>
        protected override BaseDomainEntity LoadEntity(CompanyContext fromCompany)
        {
            ENTITY_TYPE loadedEntity = null;


            EntityFactoryBase<ENTITY_TYPE> theFactory = fromCompany.GetEntityFactory<ENTITY_TYPE>();
            if (theFactory != null)
            {
                loadedEntity = theFactory.Load(this);
            }
            else
            {
                throw new InvalidOperationException("Unable to locate the factory for this EntityReference type");
            }
                

            return loadedEntity;
        }

        /// <summary>
        /// Typed wrapper over LoadEntity. The cast succeeds because the factory is typed for
        /// ENTITY_TYPE.
        /// </summary>
        public ENTITY_TYPE Load(CompanyContext fromCompany)
        {
            return (ENTITY_TYPE)LoadEntity(fromCompany);
        }


        #region overloaded operators...
        /// <summary>
        /// Null or anything other than an EntityReference gives false before any key is compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            EntityReference eRef = obj as EntityReference;
            if (eRef == null)
                return false;

            return Equals(eRef);
        }

        /// <summary>
        /// Uses the Guid property, so computing a hash can trigger a key translation and cache a
        /// Guid.
        /// </summary>
        public override int GetHashCode()
        {
            return Guid.GetHashCode();
        }

        /// <summary>
        /// The casts to object test for null without recursing into this operator. Two nulls are
        /// equal, exactly one null is unequal, and otherwise Equals decides.
        /// </summary>
        public static bool operator ==(EntityReference<ENTITY_TYPE> ef1, EntityReference<ENTITY_TYPE> ef2)
        {
            bool isNull1 = ((object)ef1 == null);
            bool isNull2 = ((object)ef2 == null);


            if (!isNull1 && !isNull2)
            {
                return ef1.Equals(ef2);
            }
            else if (isNull1 && isNull2)
            {
                return true;
            }

            return false;
        }

        public static bool operator !=(EntityReference<ENTITY_TYPE> ef1, EntityReference<ENTITY_TYPE> ef2)
        {
            return !(ef1 == ef2);
        }
        #endregion



        /// <summary>
        /// Returns the held key of type KEY_INFO_T, or creates one by translation and stores it.
        /// Returns null when the reference is empty, when no translator method can be found, or
        /// when translation throws or yields nothing.
        /// </summary>
        private KEY_INFO_T AddTranslatedKey<KEY_INFO_T>()
            where KEY_INFO_T : KeyInfoBase
        {
            KeyInfoBase wantedKey = null;

            Type keyType = typeof(KEY_INFO_T);

            // Not interested in storing a key that we already have.
            if (!m_keyBag.TryGetValue(keyType, out wantedKey))
            {
                if (KeyHasBeenAssigned)
                {

                    Type entityType = typeof(ENTITY_TYPE);
                    KeyValuePair<Type, Type> tKey = new KeyValuePair<Type, Type>(entityType, keyType);
                    MethodInfo mi;

                    // Closed generic methods are cached per entity type and key type pair, and
                    // open methods per entity type, so reflection runs only on the first request
                    // for each.
                    if (!EntityReference.SpecializedTranslateCache.TryGetValue(tKey, out mi))
                    {
                        MethodInfo baseMethodInfo;
                        if (!EntityReference.TranslateMethodCache.TryGetValue(entityType, out baseMethodInfo))
                        {
                            // Generate the MethodInfo for the appropriate FrameworkTiered framework type translator.

                            object[] retVal = entityType.GetCustomAttributes(typeof(RelatedFrameworkTypesAttribute), false);
                            Type translatorType = null;

                            // The first attribute marked WrappedClass names the framework class
                            // that holds TranslateKeyTo.
                            foreach (RelatedFrameworkTypesAttribute rfta in retVal)
                            {
                                if (rfta.Relation == RelatedFrameworkTypesAttribute.Category.WrappedClass)
                                {
                                    translatorType = rfta.RelatedClass;
                                    break;
                                }
                            }
                            // With no ReferencesFrameworkTable attribute, baseMethodInfo stays
                            // null and no key can be translated.
                            if (null != translatorType)
                            {
                                baseMethodInfo = translatorType.GetMethod("TranslateKeyTo");

                                // Returns without caching, so a missing TranslateKeyTo is looked
                                // up again on later requests.
                                if (null == baseMethodInfo)
                                    return null;
                                EntityReference.TranslateMethodCache.Add(entityType, baseMethodInfo);
                            }

                        }

                        // Also reached when no WrappedClass attribute exists; nothing is cached
                        // then either.
                        if (null == baseMethodInfo)
                            return null;
                        // Closes TranslateKeyTo over the requested key type, for example
                        // KeyInfo<Guid>.
                        mi = baseMethodInfo.MakeGenericMethod(new Type[] { keyType });
                        EntityReference.SpecializedTranslateCache.Add(tKey, mi);
                    }

                    // The key to translate is the cached Guid when there is one, otherwise any key
                    // in the bag.
                    KeyInfoBase anyKey = GetGuidKeyOrFirstKey();


                    // Attempt to ask the Domain Entity to convert the key that we currently have into the key type requested.
                    try
                    {
                        // Invoked as a static method with one argument. Any exception, including a
                        // failed cast of the result, leaves wantedKey null, and only a non-null
                        // result is stored.
                        wantedKey = (KEY_INFO_T)mi.Invoke(null, new object[] { anyKey });

                        if (wantedKey != null)
                            AddKey(wantedKey);
                    }
                    catch
                    {
                        wantedKey = null; // Did not succeeded
                    }
                }
            }


            return (KEY_INFO_T)wantedKey;
        }

        /// <summary>
        /// An empty reference yields the shared empty Guid key, and a cached Guid yields a new Guid
        /// key. Otherwise it yields the first key the dictionary enumerates, and Dictionary does
        /// not promise any order. Once a key has been assigned, the bag always holds at least one
        /// key, so this never returns null.
        /// </summary>
        internal KeyInfoBase GetGuidKeyOrFirstKey()
        {
            KeyInfoBase anyKey = null;
            
            if (IsEmpty)
            {
                return KeyInfo<Guid>.EmptyKey;
            }
            else if (m_guid != Guid.Empty)
            {
                return new KeyInfo<Guid>(m_guid);
            }
            else
            {
                // Pick any key
                foreach (KeyInfoBase key in m_keyBag.Values)
                {
                    anyKey = key;
                    break;
                }
            }

            return anyKey;
        }

        public override bool IsEmpty
        {
            get { return !KeyHasBeenAssigned; }
        }

        /// <summary>
        /// Built on every call from Guid.Empty rather than stored.
        /// </summary>
        public static EntityReference<ENTITY_TYPE> Empty
        { 
            get { return EntityReference.Create<ENTITY_TYPE>(Guid.Empty); }
        }

        #region intialization (Private) helpers...
        /// <summary>
        /// Only the first Guid key sets m_guid, and only when its type is exactly
        /// KeyInfo&lt;Guid&gt;. A key of the same runtime type as one already stored makes
        /// Dictionary.Add throw.
        /// </summary>
        private void AddKey(KeyInfoBase key)
        {
            if (key.HasBeenAssigned)
            {
                KeyHasBeenAssigned = true;
                m_keyBag.Add(key.GetType(), key);
                if (m_guid.Equals(Guid.Empty) && key.GetType().Equals(typeof(KeyInfo<Guid>)))
                    m_guid = ((KeyInfo<Guid>)key).Key;
            }
        }

        /// <summary>
        /// Resets the bag, the Guid and the assigned flag before re-adding, so keys missing from
        /// the new list are dropped. If the list holds two keys of one type, the second throws
        /// partway through and the earlier keys stay added.
        /// </summary>
        internal override void ReplaceKeys(List<KeyInfoBase> keyCollection)
        {
            m_keyBag.Clear();
            m_guid                      = Guid.Empty;
            KeyHasBeenAssigned          = false;


            foreach (KeyInfoBase key in keyCollection)
                AddKey(key);
        }
        #endregion






        /// <summary>
        /// An empty reference returns a fresh, unassigned KEY_INFO_T instead of null. A held key is
        /// returned directly. Any other key is translated and may come back null.
        /// </summary>
        internal override KEY_INFO_T GetKey<KEY_INFO_T>()
        {
            KEY_INFO_T returnKey = null;

            // If the key has never been assigned, just return an empty do not return null. This is to preserve the behavior we previously had for guid behivor.
            if (KeyHasBeenAssigned)
            {
                Type keyType = typeof(KEY_INFO_T);

                if (m_keyBag.ContainsKey(keyType))
                    returnKey = (KEY_INFO_T) m_keyBag[keyType];
                else
                    returnKey = AddTranslatedKey<KEY_INFO_T>();
            }
            else
            {
                return new KEY_INFO_T();
            }


            return returnKey;
        }

        /// <summary>
        /// Shows the cached Guid, or, when keys exist without a Guid, the text of the first key.
        /// </summary>
        public override string ToString()
        {

            string keyValue = m_guid.ToString();


            if (KeyHasBeenAssigned && m_guid.Equals(Guid.Empty))
                keyValue = GetGuidKeyOrFirstKey().ToString();


            return string.Format("EntityReference<{0}>:{1}", SpecializedType.Name, keyValue);
        }
    }
}

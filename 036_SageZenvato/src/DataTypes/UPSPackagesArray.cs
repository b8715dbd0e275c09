/*
 * Wraps an array of UPSPackageData so that each element is exposed as a UPSPackage that reports
 * changes to a parent. The raw array is held directly, and the wrapper array starts empty with the
 * same length. The base class creates wrappers on demand through CreateWrapperForItemAt, and the
 * indexer setter keeps both arrays in step between the change hooks.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;


namespace Sage.Zenvato.DataTypes
{
    public class UPSPackagesArray: WrappedArray
    {
        public UPSPackagesArray(ITracksChanges parent, string propertyName, UPSPackageData[] array): base(parent, propertyName)
        {
            m_array = array;
            m_wrapperArray = new UPSPackage[array.Length];
        }

        protected override Array ArrayData
        {
            get { return m_array; }
        }

        protected override Array WrapperArray
        {
            get { return m_wrapperArray; }
        }

        public UPSPackage this[int index]
        {
            get { return (UPSPackage)GetValue(index); }
            set
            {
                // Assigning a package whose data already sits in that slot does nothing, and the
                // value must not be null because its Data is read.
                if(m_array[index] != value.Data)
                {
                    value.SetParentInfo(this, "Item");
                    PreItemSet(index, value);
                    m_wrapperArray[index] = value;
                    m_array[index] = value.Data;
                    PostItemSet(index, value);
                }
            }
        }

        public UPSPackageData[] Data
        {
            get { return m_array; }
        }

        protected override object CreateWrapperForItemAt(int index)
        {
            return new UPSPackage(this, "Item", m_array[index]);
        }

        public override object Clone()
        {
            // The data array is copied with the helper, and the new instance builds its own empty
            // wrapper array under the same parent and property name.
            UPSPackageData[] array = Helpers.DeepCopyArrayUsingClone<UPSPackageData>(m_array);
            return new UPSPackagesArray(Parent, ParentPropertyName, array);
        }

        private UPSPackageData[] m_array;
        private UPSPackage[] m_wrapperArray;
    }
}

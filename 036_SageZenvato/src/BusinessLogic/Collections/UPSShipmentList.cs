/*
 * Typed, bindable list of UPSShipment entities layered on the framework's entity list, whose rows
 * come from a DHO data source. The base list calls TransformDHO to wrap each loaded data holder in
 * a UPSShipment. The typed Add, Remove, Insert, indexer and lookup members forward to the base
 * list interfaces and cast to UPSShipment. The two signup overrides keep this list subscribed to
 * the static saved and deleted events only while the matching reload flags are set, so the list
 * can refresh its keys when shipments are saved or deleted.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    [ BindableEntityList(typeof(UPSShipment)) ]
    public class UPSShipmentList: ZenvatoEntityList
    {
        public UPSShipmentList(): this(new EntityDHOList(new UPSShipmentDHODataSource())) {}

        public UPSShipmentList(EntityDHOList dhos): base(dhos) {}

        /// <summary>
        /// The async flag goes to the new data source and wantsPages goes to the base list, whereas
        /// the parameterless and DHO-list constructors call the base constructor without a paging
        /// flag.
        /// </summary>
        public UPSShipmentList(bool wantsPages, bool async): this(new UPSShipmentDHODataSource(async), wantsPages) {}

        public UPSShipmentList(UPSShipmentDHODataSource dataSource, bool wantsPages): base(new EntityDHOList(dataSource), wantsPages) {}

        protected override Enum EnumFromPropertyName(string propertyName)
        {
             return UPSShipment.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            // The data source supplies UPSShipmentDHO instances, so the cast is expected to hold,
            // and any other DHO type throws InvalidCastException.
            DataAccess.UPSShipmentDHO specificDHO = (DataAccess.UPSShipmentDHO)dho;
            return new UPSShipment(this, "Data", specificDHO);
        }

        public new int Add(UPSShipment uPSShipment)
        {
            return base.ListInterface.Add(uPSShipment);
        }

        public new void Remove(UPSShipment uPSShipment)
        {
            base.ListInterface.Remove(uPSShipment);
        }

        public void Insert(int index, UPSShipment uPSShipment)
        {
            base.ListInterface.Insert(index, uPSShipment);
        }

        public new int IndexOf(UPSShipment uPSShipment)
        {
            return base.IndexOf(uPSShipment);
        }

        public new bool Contains(UPSShipment uPSShipment)
        {
            return base.Contains(uPSShipment);
        }

        public void CopyTo(UPSShipment[] array, int startIndex)
        {
            base.ListInterface.CopyTo(array, startIndex);
        }

        protected override void SignupForEntitySavedEvent()
        {
            // Either reload flag needs the saved event. The registered flag prevents subscribing
            // twice, and unsubscribing when both flags are off stops the static event from holding
            // a reference to this list.
            if(ReloadKeysOnInsertedEvent || ReloadKeysOnUpdatedEvent)
            {
                if(!RegisteredForEntitySavedEvent)
                {
                    UPSShipment.UPSShipmentSaved += new SavedEventHandler(EntitySavedHandler);
                    RegisteredForEntitySavedEvent = true;
                }
            }
            else
            {
                if(RegisteredForEntitySavedEvent)
                {
                    // Removing with a newly built delegate works because delegates compare equal
                    // when their target and method match.
                    UPSShipment.UPSShipmentSaved -= new SavedEventHandler(EntitySavedHandler);
                    RegisteredForEntitySavedEvent = false;
                }
            }
        }

        protected override void SignupForEntityDeletedEvent()
        {
            if(ReloadKeysOnDeletedEvent)
            {
                if(!RegisteredForEntityDeletedEvent)
                {
                    UPSShipment.UPSShipmentDeleted += new DeletedEventHandler(EntityDeletedHandler);
                    RegisteredForEntityDeletedEvent = true;
                }
            }
            else
            {
                if(RegisteredForEntityDeletedEvent)
                {
                    UPSShipment.UPSShipmentDeleted -= new DeletedEventHandler(EntityDeletedHandler);
                    RegisteredForEntityDeletedEvent = false;
                }
            }
        }

        public UPSShipment GetByKey(System.Guid gUID)
        {
            // Lookup goes through the keyed interface, using the Guid wrapped in a KeyInfo.
            return (UPSShipment)KeyedDataListInterface[ new KeyInfo<System.Guid>(gUID) ];
        }

        public new UPSShipment this[int index]
        {
            get { return (UPSShipment)base.ListInterface[index]; }
            set { base.ListInterface[index] = value; }
        }

        protected override EntityDLO DLO
        {
            get { return UPSShipmentDLO.Instance; }
        }
    }
}

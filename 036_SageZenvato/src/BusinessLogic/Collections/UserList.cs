using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;
using UserProperty = Sage.Zenvato.DataTypes.PropertyEnums.UserProperty;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// Bindable list of the company's users.
    /// </summary>
    [BindableEntityList(typeof(User))]
    public class UserList : ZenvatoEntityList
    {
        public UserList() : this(new EntityDHOList(new UserDHODataSource())) { }

        public UserList(EntityDHOList dhos) : base(dhos) { }

        /// <summary>
        /// The filter that keeps the interactive users (people), leaving out the records of
        /// programs that log in (non-interactive users).
        /// </summary>
        public static PropertyFilterGroup ComposeNonInteractiveUserFilterGroup()
        {
            PropertyFilterGroup group = new PropertyFilterGroup();
            group.Combination = PropertyFilterGroup.CombinationOperator.And;
            group.Operands.Add(new PropertyFilter(UserProperty.IsNonInteractiveUser, PropertyFilter.ComparisonOperator.EqualTo, false));
            return group;
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return User.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new User(this, "Data", (UserDHO)dho);
        }

        public new User this[int index]
        {
            get { return (User)base.ListInterface[index]; }
            set { base.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
            if (ReloadKeysOnInsertedEvent || ReloadKeysOnUpdatedEvent)
            {
                if (!RegisteredForEntitySavedEvent)
                {
                    User.UserSaved += new SavedEventHandler(EntitySavedHandler);
                    RegisteredForEntitySavedEvent = true;
                }
            }
            else if (RegisteredForEntitySavedEvent)
            {
                User.UserSaved -= new SavedEventHandler(EntitySavedHandler);
                RegisteredForEntitySavedEvent = false;
            }
        }

        protected override void SignupForEntityDeletedEvent()
        {
            if (ReloadKeysOnDeletedEvent)
            {
                if (!RegisteredForEntityDeletedEvent)
                {
                    User.UserDeleted += new DeletedEventHandler(EntityDeletedHandler);
                    RegisteredForEntityDeletedEvent = true;
                }
            }
            else if (RegisteredForEntityDeletedEvent)
            {
                User.UserDeleted -= new DeletedEventHandler(EntityDeletedHandler);
                RegisteredForEntityDeletedEvent = false;
            }
        }

        protected override EntityDLO DLO
        {
            get { return UserDLO.Instance; }
        }
    }
}

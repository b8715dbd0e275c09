/*
 * Contract for change tracking across a tree of objects. Each tracker knows its parent and the
 * property name it sits under, and reports its own modified state and changes per property.
 * Children notify it when their properties are changing or have changed. Its property-set hooks
 * receive the property name together with the current, new or changed value.
 */
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public interface    ITracksChanges
    {
        bool            TrackChanges       { get; set; }
        bool            IsModified         { get; }
        ITracksChanges  Parent             { get; }
        string          ParentPropertyName { get; }

        void    ClearChangeList();
        void    CopyChangeListFrom                      (ITracksChanges source);
        bool    HasPropertyChanged                      (string propertyName);
        void    ChildPropertyIsChanging                 (string propertyName, ITracksChanges child);
        void    ChildPropertyChanged                    (string propertyName, ITracksChanges child);
        void    SetParentInfo                           (ITracksChanges parent, string parentPropertyName);
        void    MarkAsDirty();
        void    PrePropertySet          (string propertyName, object currentValue, object value);
        void    PostPropertySet         (string propertyName, object changedValue);
        void    ValidateForPropertySet  (string propertyName, object value);
    }
}

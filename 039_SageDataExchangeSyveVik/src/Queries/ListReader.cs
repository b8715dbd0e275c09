using System.Collections.Generic;

namespace Sage.Data.Exchange.SyveVik.Queries
{
    /// <summary>
    /// Reads a preloaded list row by row and records the newest delta value read as the next sync
    /// state.
    /// </summary>
    public abstract class ListReader<ListType, ObjectType> : EntityReader<ObjectType>
        where ListType : System.Collections.Generic.IList<ObjectType>
    {

        #region Construction
        public ListReader(DescribedQuery owner, ListType list, QueryDeltaState stateBefore) : base(owner)
        {
            List = list;
            Position = -1;
            DeltaKeyIndex = GetSchema().GetDeltaKeyIndex();
            StateBefore = stateBefore;
            // Delta state is tracked only when the schema names a delta property; otherwise
            // GetState returns null.
            if (DeltaKeyIndex != -1)
            {
                if (StateBefore != null)
                {
                    // With no rows read, the previous state is returned unchanged so the next sync
                    // starts from the same point.
                    StateAfter = StateBefore;
                }
                else
                {
                    StateAfter = new QueryDeltaState();
                }
            }
        }
        #endregion

        #region Query Result State

        public override QueryDeltaState GetState()
        {
            return StateAfter;
        }

        #endregion

        #region Reader Members

        public override object[] GetValues()
        {
            object[] values = GetValuesFor(List[Position]);
            if (DeltaKeyIndex != -1)
            {
                // The newest delta value of the rows read becomes the new state at the last row, in
                // whatever order the rows come (the queries list each partner's rows by date).
                if (NewestDelta == null || System.Collections.Comparer.Default.Compare(values[DeltaKeyIndex], NewestDelta) > 0)
                {
                    NewestDelta = values[DeltaKeyIndex];
                }
                if (Position == List.Count - 1)
                {
                    StateAfter = new QueryDeltaState { TypeValue = NewestDelta.GetType().FullName, Value = NewestDelta.ToString() };
                }
            }
            return values;
        }

        /// <summary>
        /// Position starts at -1, so the first Read moves to row 0; an empty list returns false at
        /// once.
        /// </summary>
        public override bool Read()
        {
            return ++Position < List.Count;
        }

        #endregion

        #region Positioning / State Properties

        private ListType List { get; set; }
        private int Position { get; set; }
        private int DeltaKeyIndex { get; set; }
        private object NewestDelta { get; set; }

        private QueryDeltaState StateBefore { get; set; }
        private QueryDeltaState StateAfter { get; set; }

        #endregion
    }
}

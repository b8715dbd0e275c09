using System;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
    /// <summary>
    /// Provides methods that are used in the merge task where
    /// two records are merged.
    /// </summary>
    public class MergeHelper
    {
        /// <summary>
        /// Method provides the decision on whether we need to change
        /// the value as we did not change the own one and we can
        /// accept the value from the database.
        /// </summary>
        /// <param name="fieldChanged">Was the  field on the modified entity changed</param>
        /// <param name="originalValue">what value did the field on the modified entity have prior to the modification?</param>
        /// <param name="diskValue">what is the value in the DLO currently?</param>
        /// <param name="myValue">what is the value of the field in the disconnected entity</param>
        /// <returns>The merge action for this field: none, pull the value from the entity in the DLO, or fail</returns>
        public static MergeAction Merge(bool fieldChanged, object originalValue, object diskValue, object myValue)
        {
            MergeAction mergeDescision = MergeAction.None;

            // When this field was left unchanged, the local value takes the place of the original,
            // so the comparison below checks whether the stored value differs from what is held
            // locally.
            if (!fieldChanged)
                originalValue = myValue;

            // if the field wasnt changed in the modified object, then replace the original
            // with the modified one. Therefore, we now need to see if the original is different
            // to the current disk value.
            // if so, we cant do a merge, as both sides have changed
            if (!object.Equals(originalValue, diskValue))
            {
                // If the stored value differs after this field was changed locally, both sides
                // have changed and the merge fails. If it was left unchanged, the stored value is
                // pulled in. Equal values give None. For example, unchanged local 5 against stored
                // 7 gives PullValue, while changed local with original 5 against stored 7 gives
                // Fail. object.Equals compares boxed values by their own Equals, so an int 1 and a
                // long 1 differ.
                if (fieldChanged)
                {
                    mergeDescision = MergeAction.Fail;
                }
                else
                {
                    mergeDescision = MergeAction.PullValue;
                }
            }

            return mergeDescision;
        }

        public static MergeAction Merge(bool fieldChanged, object originalValue, object diskValue, object myValue,bool failIfMergeRequired)
        {
            MergeAction mergeDescision = Merge(fieldChanged,originalValue,diskValue,myValue);

            // When failIfMergeRequired is set, any value that would be pulled becomes a failure
            // instead, while None and Fail pass through unchanged.
            if (mergeDescision == MergeAction.PullValue & failIfMergeRequired)
            {
                mergeDescision = MergeAction.Fail;
            }

            return mergeDescision;
        }
    }
}

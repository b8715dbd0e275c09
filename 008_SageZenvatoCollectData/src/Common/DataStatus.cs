namespace Sage.Zenvato.CollectData.DataValidation
{
    /// <summary>
    /// Upload state of a stored usage record; the numbers match SanMeterDataModel.DataStatusType
    /// (Active = 0, ReadyToUpload = 1), into which they are converted.
    /// </summary>
    public enum DataStatus
    {
        UNKNOWN = 0,
        READY_TO_UPLOAD = 1
    }
}

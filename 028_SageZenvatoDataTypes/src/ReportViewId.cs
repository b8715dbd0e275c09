/*
 * Report view IDs numbered by position from NoReportViewId = 0; only the last member has an
 * explicit value. Inserting or removing a member anywhere shifts every value after it, so new
 * members belong at the end. Placeholders such as unused30 keep their slots. The number in a name
 * does not give its order or value.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum ReportViewId
    {
        NoReportViewId = 0,

        ARVIEW1,
        ARVIEW2,
        ARVIEW3,
        ARVIEW4,
        ARVIEW5,
        ARVIEW6,

        APVIEW1,
        APVIEW2,
        APVIEW3,
        APVIEW4,

        PRVIEW1,
        PRVIEW2,
        PRVIEW3,
        PRVIEW4,
        PRVIEW5,
        PRVIEW6,

        GLVIEW1,
        GLVIEW2,
        GLVIEW3,

        IVVIEW1,
        IVVIEW2,
        IVVIEW3,

        JCVIEW1,
        JCVIEW2,
        JCVIEW3,

        BRVIEW1,
        BRVIEW2,

        AFPCA,
        AFQUICKEN,

        /// <summary>
        /// unused30 and unused31 are 30 and 31, keeping AFPCA at 28 and AFQUICKEN at 29.
        /// </summary>
        unused30,
        unused31,

        PRVIEW7,
        unused33,
        JCVIEW4,

        /// <summary>
        /// AFTIMESLIPS still holds 35.
        /// </summary>
        AFTIMESLIPS,    // not used

        JCVIEW5,
        APVIEW5,
        JCVIEW6,
        ARVIEW7,        // new report views
        IVVIEW4,
        ARVIEW8,
        APVIEW6,
        ARVIEW9,
        ECKVIEW1,       // not used
        ECKVIEW2,       // not used

        TEVIEW1,
        TEVIEW2,
        TEVIEW3,
        ATVIEW1,
        TEVIEW4,

        IVVIEW5,
        APVIEW7,

        BRVIEW3,
        ARVIEW10,
        APVIEW8,
        ARVIEW11,
        IVVIEW6,

        ATVIEW2,
        ATVIEW3,
        ATVIEW4,
        GLVIEW4,
        IVVIEW7,

        ARVIEW12,
        ARVIEW13,
        ARVIEW14,

        PRVIEW8,
        ATVIEW5,
        PRVIEW9,
        PRVIEW10,

        GLVIEW5,
        ATVIEW6,
        ATVIEW7,
        ATVIEW8,
        ATVIEW9,

        GLVIEW6,

        BRVIEW4,

        IVVIEW8,
        IVVIEW9,
        IVVIEW10,

        MMVIEW1,
        MMVIEW2,
        MMVIEW3,

        APVIEW9,
        IVVIEW11,

        /// <summary>
        /// unused34 is 85, not 34.
        /// </summary>
        unused34,
        ARVIEW15,
        APVIEW10,
        FTVIEW1,
        IVVIEW13,
        APVIEW11,
        APVIEW12,

        /* added with Dashboard */

        DMVIEW000,
        /// <summary>
        /// DMVIEW000 is 92, so this member is 93 and DMVIEW015 is 107.
        /// </summary>
        DMVIEW001,
        DMVIEW002,
        DMVIEW003,
        DMVIEW004,
        DMVIEW005,
        DMVIEW006,
        DMVIEW007,
        DMVIEW008,
        DMVIEW009,
        DMVIEW010,
        DMVIEW011,
        DMVIEW012,
        DMVIEW013,
        DMVIEW014,
        DMVIEW015,

        JCVIEW8,
        JCVIEW9,

        /// <summary>
        /// JCVIEW7 is 110, after JCVIEW8 (108) and JCVIEW9 (109).
        /// </summary>
        JCVIEW7,

        APVIEW13,

        GLVIEW7,
        GLVIEW8,
        GLVIEW9,

        /* added with external PowerBook integration */
        ARVIEW16,

        TSVIEW1,

        ARVIEW17,

        /// <summary>
        /// CTVIEW000 is 118, the last positional value, so the explicit 119 comes right after it.
        /// </summary>
        CTVIEW000,

        // Members the callers in 036 use; their values follow the highest above.
        IVView12 = 119,
    }
}

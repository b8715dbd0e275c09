using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.UI.Controls.RalnefenGridView;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Summary description for ZenvatoIntegerEdit.
    /// TEAM: UIDEV
    /// LAYER: Presentation - Custom Control
    /// 
    /// </summary>

    /// <summary>
    /// Summary description for ZenvatoInt16Edit.
    /// </summary>
    [DesignTimeVisible(true)]
    [Description("Zenvato specific version of SageInt16Edit")]
    public class ZenvatoInt16Edit : SageInt16Edit
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ZenvatoInt16Edit()
        {

        }
    }

    /// <summary>
    /// Summary description for ZenvatoInt32Edit.
    /// </summary>
    [DesignTimeVisible(true)]
    [Description("Zenvato specific version of SageInt32Edit")]
    public class ZenvatoInt32Edit : SageInt32Edit
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ZenvatoInt32Edit()
        {

        }
    }

    /// <summary>
    /// Summary description for ZenvatoInt64Edit.
    /// </summary>
    [DesignTimeVisible(true)]
    [Description("Zenvato specific version of SageInt64Edit")]
    public class ZenvatoInt64Edit : SageInt64Edit
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ZenvatoInt64Edit()
        {

        }
    }

    /// <summary>
    /// Summary description for ZenvatoUInt16Edit.
    /// </summary>
    [DesignTimeVisible(true)]
    [Description("Zenvato specific version of SageUInt16Edit")]
    public class ZenvatoUInt16Edit : SageUInt16Edit
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ZenvatoUInt16Edit()
        {

        }
    }

    /// <summary>
    /// Summary description for ZenvatoUInt32Edit.
    /// </summary>
    [DesignTimeVisible(true)]
    [Description("Zenvato specific version of SageUInt32Edit")]
    public class ZenvatoUInt32Edit : SageUInt32Edit
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ZenvatoUInt32Edit()
        {

        }
    }

    /// <summary>
    /// Summary description for ZenvatoUInt64Edit.
    /// </summary>
    [DesignTimeVisible(true)]
    [Description("Zenvato specific version of SageUInt64Edit")]
    public class ZenvatoUInt64Edit : SageUInt64Edit
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ZenvatoUInt64Edit()
        {

        }
    }
}

/*
 * Exposes one process-wide, settable changeset recorder through a static property, which is null
 * until a caller assigns it.
 */
using System.Data.Common;
using System.Data.SqlClient;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Collaboration.Common;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess
{
	public class DbInstances
	{
		public static IChangesetRecorder ChangesetRecorder { get; set; }
	}
}

using System;

using System.Data;

namespace Sage.Collaboration
{
    /// <summary>
    /// Mean to hold a IDbDataParamater's results so they can be shared with 
    /// the objects that will apply it's results to a Provider.
    /// 
    /// The difference between a IDbDataParamater and this is that
    /// we have to resolve the exact type of the Value before it is assigned to 
    /// this parameter for serialization.
    /// 
    /// For example, we have to know if the parameter type is Binary, and convert the byte[] to a string
    /// before serialization so that the serialization will preserve the binary data.
    /// </summary>
    public class CollaborationSqlParameter
    {
        /// <summary>
        /// See IDbDataParameter.DbType
        /// </summary>
        public DbType ParamType { get; set; }
        
        /// <summary>
        /// See IDbDataParameter.Direction
        /// </summary>
        public ParameterDirection Direction { get; set; }

        /// <summary>
        /// See IDbDataParameter.ParameterName
        /// </summary>
        public string ParameterName { get; set; }

        /// <summary>
        /// See IDbDataParameter.Value
        /// </summary>
        public object Value { get; set; }

        public CollaborationSqlParameter()
        {
        }

        /// <summary>
        /// Binary values are stored as Base64 text so serialization keeps the bytes; the value must
        /// be a byte array or the cast throws, and null stays null.
        /// </summary>
        public CollaborationSqlParameter(DbType type, ParameterDirection direction, string parameterName, object value)
        {
            ParamType = type;
            Direction = direction;
            ParameterName = parameterName;

            // ApplyToIDbCommand reverses this conversion for Binary parameters only; other types
            // are stored as they are.
            if(type == DbType.Binary && value != null && value != DBNull.Value){
                Value = Convert.ToBase64String((byte[])value);
            }
            else{
                Value = value;
            }
        }

    }
}

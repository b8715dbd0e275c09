using System;
using System.Collections.Generic;
using System.Data;

namespace Sage.Collaboration
{
    /// <summary>
    /// A class that holds the result of a IDbCommand.
    /// </summary>
    /// <remarks>The intended use of thsi object is for the Action that
    /// executes the IDbCommand to pass the payload of result values to the 
    /// Action that applies the changes to a Provider.</remarks>
    public class CollaborationSqlPayload
    {

        /// <summary>
        /// Text and type are copied as they stand, so replaying them runs the same statement the
        /// source command ran.
        /// </summary>
        public string CommandText{get; set;}
        public CommandType CommandType{get; set;}

        public List<CollaborationSqlParameter> Parameters{get; set;}

        public CollaborationSqlPayload()
        {
            
        }

        /// <summary>
        /// Copies text, type and every parameter so the command can be rebuilt later on another
        /// connection; binary values arrive here already converted to Base64 text by
        /// CollaborationSqlParameter.
        /// </summary>
        public CollaborationSqlPayload(IDbCommand sqlStatement)
        {
            CommandText = sqlStatement.CommandText;
            CommandType = sqlStatement.CommandType;
            Parameters = new List<CollaborationSqlParameter>();
            foreach (IDbDataParameter param in sqlStatement.Parameters)
            {
                Parameters.Add(new CollaborationSqlParameter(param.DbType, param.Direction, param.ParameterName, param.Value));
            }
        }

        /// <summary>
        /// Adds parameters to whatever cmd already holds, so applying the same payload twice to one
        /// command leaves duplicate parameters.
        /// </summary>
        public void ApplyToIDbCommand(IDbCommand cmd)
        {
            cmd.CommandText = CommandText;
            cmd.CommandType = CommandType;

            foreach (CollaborationSqlParameter collabParam in Parameters)
            {
                IDbDataParameter param = cmd.CreateParameter();
                param.DbType = collabParam.ParamType;
                param.Direction = collabParam.Direction;
                param.ParameterName = collabParam.ParameterName;

                // Binary values were stored as Base64 text when captured; this turns them back
                // into a byte array; a null Binary value stays null.
                if (collabParam.ParamType == DbType.Binary && collabParam.Value != null && collabParam.Value != DBNull.Value)
                {
                    param.Value = Convert.FromBase64String((string)collabParam.Value);
                }
                else
                {
                    param.Value = collabParam.Value;
                }

                cmd.Parameters.Add(param);
            }
        }


    }
}

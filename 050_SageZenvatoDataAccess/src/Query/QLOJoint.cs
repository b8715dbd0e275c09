/*
 * Describes a join from a master query object to a slave one. It holds a list that maps master
 * properties to slave properties, and an optional prefix and suffix that give the slave table its
 * own alias. AppendStdJoinClause writes the SQL join text by filling a caller-supplied format
 * string with the slave table, its alias and the column names on both sides. The master column can
 * come from the master object itself, from an earlier joint whose slave serves as master (a
 * chain), or from literal text. FullColumnNameFromEnum accepts either kind of enum, translates
 * master properties through the list, and rewrites the slave's table prefix to the joint's alias.
 */
using System;
using System.Text;
using System.Collections.Generic;

using Sage.Zenvato.Common.Query;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    internal class QLOJoint
    {
        /// <summary>
        /// Pairs one master property with the slave property it stands for. The translate methods
        /// search these pairs in both directions.
        /// </summary>
        internal struct PropertyTranslation
        {
            internal Enum masterProperty;
            internal Enum slaveProperty;

            internal PropertyTranslation(Enum masterProperty, Enum slaveProperty)
            {
                this.masterProperty = masterProperty;
                this.slaveProperty = slaveProperty;
            }
        }

        BaseQLO m_masterQLO;
        BaseQLO m_slaveQLO;
        List<PropertyTranslation> m_propertyTranslationList;
        /// <summary>
        /// A prefix and suffix put around the slave's result table name to form its alias in this
        /// join. Either may be null, in which case it is skipped.
        /// </summary>
        string m_slaveTableAliasPrefix;
        string m_slaveTableAliasSuffix;

        internal QLOJoint(BaseQLO masterQLO,
                            BaseQLO slaveQLO,
                            List<PropertyTranslation> propertyTranslationList,
                            string slaveTableAliasPrefix,
                            string slaveTableAliasSuffix)
        {
            this.m_masterQLO = masterQLO;
            this.m_slaveQLO = slaveQLO;
            this.m_propertyTranslationList = propertyTranslationList;
            this.m_slaveTableAliasPrefix = slaveTableAliasPrefix;
            this.m_slaveTableAliasSuffix = slaveTableAliasSuffix;
        }

        internal BaseQLO MasterQLO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return  m_masterQLO; }
        }

        internal BaseQLO SlaveQLO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_slaveQLO; }
        }

        internal List<PropertyTranslation> PropertyTranslationList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_propertyTranslationList; }
        }

        internal String SlaveTableAliasPrefix
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_slaveTableAliasPrefix; }
        }

        internal String SlaveTableAliasSuffix
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_slaveTableAliasSuffix; }
        }

        internal virtual void AppendStdJoinClause(StringBuilder sql, Sage.Zenvato.Common.Query.QuerySpecification settings,
                                                                Enum masterColumn, Enum slaveColumn, string joinFormatStr,
                                                                Object masterColumnOrQLOJoint, string additionalJoinConditions)
        {
            string fullMasterColumnName = null;
            string result;

            // A null argument uses the master object's own table and column. A QLOJoint argument
            // uses that joint's slave alias and column, which chains joints together. Any other
            // object is used through ToString as literal column text. The test is for the exact
            // type, so a subclass of QLOJoint falls into the ToString branch.
            if (masterColumnOrQLOJoint == null)
            {
                fullMasterColumnName = this.MasterQLO.BuildColumnName(this.MasterQLO.ResultTableName,
                    this.MasterQLO.ColumnNameFromEnum(masterColumn));
            }
            else
                if (masterColumnOrQLOJoint.GetType() == typeof(QLOJoint))
                {
                    QLOJoint masterQLOJoint = masterColumnOrQLOJoint as QLOJoint;
                    fullMasterColumnName = this.SlaveQLO.BuildColumnName(
                            masterQLOJoint.SlaveResulTableName, masterQLOJoint.SlaveColumnNameFromEnum(masterColumn));
                }
                else
                    fullMasterColumnName = masterColumnOrQLOJoint.ToString();

            // The placeholders are {0} for the slave table name, {1} for the slave alias, {2} for
            // the master column and {3} for the slave column. The additional conditions are
            // appended verbatim, so they must carry their own leading keyword and spacing.
            result = string.Format(joinFormatStr, this.SlaveQLO.TableName, this.SlaveResulTableName,
                fullMasterColumnName, this.SlaveQLO.BuildColumnName(this.SlaveResulTableName, this.SlaveQLO.ColumnNameFromEnum(slaveColumn)));
            if (additionalJoinConditions != null)
            {
                result += additionalJoinConditions;
            }
            sql.Append(result);

        }


        internal virtual Enum TranslateSlaveProperty(Enum slaveColumn)
        {
            Enum masterProperty = null;
            // A linear scan where the first matching pair wins. Null is returned when no pair
            // matches.
            foreach (PropertyTranslation pt in this.PropertyTranslationList)
            {
                if (slaveColumn.Equals(pt.slaveProperty))
                {
                    masterProperty = pt.masterProperty;
                    break;
                }
            }
            return masterProperty;
        }

        internal virtual Enum TranslateMasterProperty(Enum masterColumn)
        {
            Enum slaveProperty = null;
            foreach (PropertyTranslation pt in this.PropertyTranslationList)
            {
                if (masterColumn.Equals(pt.masterProperty))
                {
                    slaveProperty = pt.slaveProperty;
                    break;
                }
            }
            return slaveProperty;
        }

        internal virtual string SlaveColumnNameFromEnum(Enum value)
        {
            string columnName = null;
            // Returns null unless the value is of the slave's enum type, so a master property must
            // be translated first.
            if (this.SlaveQLO.ListViewEnumType == value.GetType())
            {
                columnName = this.SlaveQLO.ColumnNameFromEnum(value);
            }
            return columnName;
        }

        internal virtual string SlaveResulTableName
        {
            get {
                string alias = string.Empty;
                // For example, a prefix of P2_, a ResultTableName of PHASE and a null suffix give
                // the alias P2_PHASE.
                if (this.SlaveTableAliasPrefix != null)
                {
                    alias += this.SlaveTableAliasPrefix;
                }
                alias += this.SlaveQLO.ResultTableName;
                if (this.SlaveTableAliasSuffix != null)
                {
                    alias += this.SlaveTableAliasSuffix;
                }
                return alias;
            }
        }

        internal virtual string FullColumnNameFromEnum(Enum value)
        {
            string fullColumName = null;
            Enum slaveProperty = null;

            // The master-type test runs second, so if both objects share one enum type, the
            // translated property overrides the direct one. A value of neither type leaves the
            // property null and yields a null result.
            if (this.SlaveQLO.ListViewEnumType == value.GetType())
            {
                slaveProperty = value;
            }
            if (this.MasterQLO.ListViewEnumType == value.GetType())
            {
                slaveProperty = this.TranslateMasterProperty(value);
            }

            if (slaveProperty != null)
            {
                fullColumName = this.SlaveQLO.FullColumnNameFromEnum(slaveProperty);
                // Rewrites the slave's default table prefix to this joint's alias, for example
                // PHASE.PhaseID becomes P2_PHASE.PhaseID. The second pass below handles the same
                // prefix in its DbManager-quoted form.
                string oldPrefix = this.SlaveQLO.ResultTableName + ".";
                string newPrefix = this.SlaveResulTableName + ".";
                fullColumName = fullColumName.Replace(oldPrefix, newPrefix);

                oldPrefix = DbManager.Instance.FormatIdentifier(this.SlaveQLO.ResultTableName) + ".";
                newPrefix = DbManager.Instance.FormatIdentifier(this.SlaveResulTableName) + ".";
                fullColumName = fullColumName.Replace(oldPrefix, newPrefix);
            }

            return fullColumName;
        }
    }
}

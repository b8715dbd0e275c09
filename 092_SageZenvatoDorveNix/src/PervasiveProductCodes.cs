/*
 * Fixed numeric codes for Pervasive PSQL editions, named by edition and major version; versions 8
 * to 13 and 15 appear. The explicit values, not the declaration order, define each member's
 * integer.
 */
namespace Sage.Zenvato.DorveNix
{
    public enum PervasiveProductCodes
    {
        PV_PC_PSQL_SERVER_V8 = 11,
        PV_PC_PSQL_WORKGROUP_V8 = 101,
        PV_PC_PSQL_SERVER_V9 = 300,
        PV_PC_PSQL_WORKGROUP_V9 = 301,
        PV_PC_PSQL_SERVER_V10 = 325,
        PV_PC_PSQL_WORKGROUP_V10 = 326,
        PV_PC_PSQL_SERVER_V11 = 425,
        PV_PC_PSQL_WORKGROUP_V11 = 426,
        /// <summary>
        /// VX server members begin at version 11.
        /// </summary>
        PV_PC_PSQL_VX_SERVER_V11 = 427,
        PV_PC_PSQL_SERVER_V12 = 525,
        PV_PC_PSQL_WORKGROUP_V12 = 526,
        PV_PC_PSQL_VX_SERVER_V12 = 527,
        PV_PC_PSQL_SERVER_V13 = 625,
        PV_PC_PSQL_WORKGROUP_V13 = 626,
        PV_PC_PSQL_VX_SERVER_V13 = 627,
        PV_PC_PSQL_SERVER_V15 = 695,
        PV_PC_PSQL_WORKGROUP_V15 = 696,
        PV_PC_PSQL_VX_SERVER_V15 = 697
    }
}

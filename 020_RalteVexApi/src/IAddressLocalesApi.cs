/*
 * Declares four forms of one call, each taking a nullable tenant id plus optional filter, page,
 * pageItems and orderby arguments and yielding a list of InlineResponse20024. The forms differ in
 * being synchronous or Task-returning, and in whether the list comes back bare or wrapped in
 * ApiResponse.
 */
namespace RalteVex.Api
{
    public interface IAddressLocalesApi : RalteVex.Client.IApiAccessor
    {
        /// <summary>
        /// Every optional argument defaults to null, so a caller passing only tenantId leaves the
        /// other four unset.
        /// </summary>
        System.Collections.Generic.List<RalteVex.Model.InlineResponse20024> V1AddressLocalesGet(System.Nullable<System.Guid> tenantId, string filter = null, System.Nullable<int> page = default, System.Nullable<int> pageItems = default, string orderby = null);
        RalteVex.Client.ApiResponse<System.Collections.Generic.List<RalteVex.Model.InlineResponse20024>> V1AddressLocalesGetWithHttpInfo(System.Nullable<System.Guid> tenantId, string filter = null, System.Nullable<int> page = default, System.Nullable<int> pageItems = default, string orderby = null);
        System.Threading.Tasks.Task<System.Collections.Generic.List<RalteVex.Model.InlineResponse20024>> V1AddressLocalesGetAsync(System.Nullable<System.Guid> tenantId, string filter = null, System.Nullable<int> page = default, System.Nullable<int> pageItems = default, string orderby = null);

        /// <summary>
        /// Task-returning counterpart of the WithHttpInfo form, with the same parameters and
        /// defaults.
        /// </summary>
        System.Threading.Tasks.Task<RalteVex.Client.ApiResponse<System.Collections.Generic.List<RalteVex.Model.InlineResponse20024>>> V1AddressLocalesGetAsyncWithHttpInfo(System.Nullable<System.Guid> tenantId, string filter = null, System.Nullable<int> page = default, System.Nullable<int> pageItems = default, string orderby = null);
    }
}

using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using RestSharp;
using Sage.OrgService.Client;
using Sage.OrgService.Model;

namespace Sage.OrgService.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IProductInstancesApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Gets all product instances
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.managed.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="providerId"> (optional)</param>
        /// <param name="providerType"> (optional)</param>
        /// <param name="userId"> (optional)</param>
        /// <param name="businessId"> (optional)</param>
        /// <param name="featureCode"> (optional)</param>
        /// <param name="productType"> (optional)</param>
        /// <param name="status"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>List&lt;InlineResponse2003&gt;</returns>
        List<InlineResponse2003> V1GetAllManagedProductInstances (Guid? accountId, string providerId = null, string providerType = null, Guid? userId = null, Guid? businessId = null, string featureCode = null, string productType = null, string status = null, int? page = null, int? pageItems = null);

        /// <summary>
        /// Gets all product instances
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.managed.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="providerId"> (optional)</param>
        /// <param name="providerType"> (optional)</param>
        /// <param name="userId"> (optional)</param>
        /// <param name="businessId"> (optional)</param>
        /// <param name="featureCode"> (optional)</param>
        /// <param name="productType"> (optional)</param>
        /// <param name="status"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2003&gt;</returns>
        ApiResponse<List<InlineResponse2003>> V1GetAllManagedProductInstancesWithHttpInfo (Guid? accountId, string providerId = null, string providerType = null, Guid? userId = null, Guid? businessId = null, string featureCode = null, string productType = null, string status = null, int? page = null, int? pageItems = null);
        /// <summary>
        /// Gets all product instances
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"> (optional)</param>
        /// <param name="productLicenseId"> (optional)</param>
        /// <param name="productType"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <param name="includeSoftDeleted"> (optional)</param>
        /// <param name="expand">ProductLicense (optional)</param>
        /// <returns>List&lt;InlineResponse2002&gt;</returns>
        List<InlineResponse2002> V1GetAllProductInstancesForAccount (Guid? accountId, Guid? businessId = null, Guid? productLicenseId = null, string productType = null, int? page = null, int? pageItems = null, bool? includeSoftDeleted = null, string expand = null);

        /// <summary>
        /// Gets all product instances
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"> (optional)</param>
        /// <param name="productLicenseId"> (optional)</param>
        /// <param name="productType"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <param name="includeSoftDeleted"> (optional)</param>
        /// <param name="expand">ProductLicense (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2002&gt;</returns>
        ApiResponse<List<InlineResponse2002>> V1GetAllProductInstancesForAccountWithHttpInfo (Guid? accountId, Guid? businessId = null, Guid? productLicenseId = null, string productType = null, int? page = null, int? pageItems = null, bool? includeSoftDeleted = null, string expand = null);
        /// <summary>
        /// Gets all product instances for business
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>List&lt;InlineResponse2007&gt;</returns>
        List<InlineResponse2007> V1GetBusinessProductInstances (Guid? businessId, int? page = null, int? pageItems = null);

        /// <summary>
        /// Gets all product instances for business
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2007&gt;</returns>
        ApiResponse<List<InlineResponse2007>> V1GetBusinessProductInstancesWithHttpInfo (Guid? businessId, int? page = null, int? pageItems = null);
        /// <summary>
        /// Gets all product instances for business - paged
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.businesses.users.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>List&lt;InlineResponse2008&gt;</returns>
        List<InlineResponse2008> GetBusinessProductInstancesV2 (Guid? businessId, int? page = null, int? pageItems = null);

        /// <summary>
        /// Gets all product instances for business - paged
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.businesses.users.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2008&gt;</returns>
        ApiResponse<List<InlineResponse2008>> GetBusinessProductInstancesV2WithHttpInfo (Guid? businessId, int? page = null, int? pageItems = null);
        /// <summary>
        /// Gets all product instances for business
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.businesses.users.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="product"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>List&lt;InlineResponse2007&gt;</returns>
        List<InlineResponse2007> V1GetBusinessUserProductInstances (Guid? userId, Guid? businessId, string product = null, int? page = null, int? pageItems = null);

        /// <summary>
        /// Gets all product instances for business
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.businesses.users.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="product"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2007&gt;</returns>
        ApiResponse<List<InlineResponse2007>> V1GetBusinessUserProductInstancesWithHttpInfo (Guid? userId, Guid? businessId, string product = null, int? page = null, int? pageItems = null);
        /// <summary>
        /// Gets the external features for a given product and configuration
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.features.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="configSubType"> (optional)</param>
        /// <param name="region"> (optional)</param>
        /// <returns>List&lt;InlineResponse20035&gt;</returns>
        List<InlineResponse20035> V1GetProductExternalFeatures (Guid? userId, Guid? tenantId, string productCode, string configType, string configSubType = null, string region = null);

        /// <summary>
        /// Gets the external features for a given product and configuration
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.features.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="configSubType"> (optional)</param>
        /// <param name="region"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse20035&gt;</returns>
        ApiResponse<List<InlineResponse20035>> V1GetProductExternalFeaturesWithHttpInfo (Guid? userId, Guid? tenantId, string productCode, string configType, string configSubType = null, string region = null);
        /// <summary>
        /// Gets all product instance feature allowances
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.features.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <param name="filter">ProductFeatureCode (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>List&lt;InlineResponse2005&gt;</returns>
        List<InlineResponse2005> V1GetProductInstanceFeatureAllowances (Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null, string filter = null, string orderby = null);

        /// <summary>
        /// Gets all product instance feature allowances
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.features.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <param name="filter">ProductFeatureCode (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2005&gt;</returns>
        ApiResponse<List<InlineResponse2005>> V1GetProductInstanceFeatureAllowancesWithHttpInfo (Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null, string filter = null, string orderby = null);
        /// <summary>
        /// Gets a product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>V1GetProductInstanceForAccountResponseModel</returns>
        V1GetProductInstanceForAccountResponseModel V1GetProductInstanceForAccount (Guid? accountId, Guid? productInstanceId);

        /// <summary>
        /// Gets a product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of V1GetProductInstanceForAccountResponseModel</returns>
        ApiResponse<V1GetProductInstanceForAccountResponseModel> V1GetProductInstanceForAccountWithHttpInfo (Guid? accountId, Guid? productInstanceId);
        /// <summary>
        /// Gets all product instance licenses
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>List&lt;InlineResponse2004&gt;</returns>
        List<InlineResponse2004> V1GetProductInstanceLicenses (Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null);

        /// <summary>
        /// Gets all product instance licenses
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2004&gt;</returns>
        ApiResponse<List<InlineResponse2004>> V1GetProductInstanceLicensesWithHttpInfo (Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null);
        /// <summary>
        /// Gets product instance setting details
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.settings.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>V1GetProductInstanceSettingResponseModel</returns>
        V1GetProductInstanceSettingResponseModel V1GetProductInstanceSetting (Guid? accountId, Guid? productInstanceId, string key);

        /// <summary>
        /// Gets product instance setting details
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.settings.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of V1GetProductInstanceSettingResponseModel</returns>
        ApiResponse<V1GetProductInstanceSettingResponseModel> V1GetProductInstanceSettingWithHttpInfo (Guid? accountId, Guid? productInstanceId, string key);
        /// <summary>
        /// Gets all product instances that the logged in user has access too through group roles
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <param name="businessId"> (optional)</param>
        /// <returns>List&lt;InlineResponse20034&gt;</returns>
        List<InlineResponse20034> V1GetProductInstancesByUserGroupRoles (Guid? userId, int? page = null, int? pageItems = null, Guid? businessId = null);

        /// <summary>
        /// Gets all product instances that the logged in user has access too through group roles
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <param name="businessId"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse20034&gt;</returns>
        ApiResponse<List<InlineResponse20034>> V1GetProductInstancesByUserGroupRolesWithHttpInfo (Guid? userId, int? page = null, int? pageItems = null, Guid? businessId = null);
        /// <summary>
        /// Gets all product instances for User
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.users.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>List&lt;InlineResponse2007&gt;</returns>
        List<InlineResponse2007> V1GetUserProductInstances (Guid? userId, int? page = null, int? pageItems = null);

        /// <summary>
        /// Gets all product instances for User
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.users.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2007&gt;</returns>
        ApiResponse<List<InlineResponse2007>> V1GetUserProductInstancesWithHttpInfo (Guid? userId, int? page = null, int? pageItems = null);
        /// <summary>
        /// Applies a product instance setting override at the account level
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.settings.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>V1ApplyProductInstanceSettingResponseModel</returns>
        V1ApplyProductInstanceSettingResponseModel V1ApplyProductInstanceSetting (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string key, V1ApplyProductInstanceSettingRequestModel body = null);

        /// <summary>
        /// Applies a product instance setting override at the account level
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.settings.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>ApiResponse of V1ApplyProductInstanceSettingResponseModel</returns>
        ApiResponse<V1ApplyProductInstanceSettingResponseModel> V1ApplyProductInstanceSettingWithHttpInfo (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string key, V1ApplyProductInstanceSettingRequestModel body = null);
        /// <summary>
        /// Creates a new product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>V1CreateProductInstanceResponseModel</returns>
        V1CreateProductInstanceResponseModel V1CreateProductInstance (string xIdempotencyKey, Guid? accountId, V1CreateProductInstanceRequestModel body = null);

        /// <summary>
        /// Creates a new product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>ApiResponse of V1CreateProductInstanceResponseModel</returns>
        ApiResponse<V1CreateProductInstanceResponseModel> V1CreateProductInstanceWithHttpInfo (string xIdempotencyKey, Guid? accountId, V1CreateProductInstanceRequestModel body = null);
        /// <summary>
        /// Removes a product instance (soft delete)
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        void V1DeleteProductInstance (Guid? accountId, Guid? productInstanceId, string xIdempotencyKey);

        /// <summary>
        /// Removes a product instance (soft delete)
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> V1DeleteProductInstanceWithHttpInfo (Guid? accountId, Guid? productInstanceId, string xIdempotencyKey);
        /// <summary>
        /// Links a product instance to another product license
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        void V1LinkProductInstanceToLicense (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1LinkProductInstanceToLicenseRequestModel body = null);

        /// <summary>
        /// Links a product instance to another product license
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> V1LinkProductInstanceToLicenseWithHttpInfo (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1LinkProductInstanceToLicenseRequestModel body = null);
        /// <summary>
        /// Links user to the product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.users.create.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>V1LinkUserToProductInstanceResponseModel</returns>
        V1LinkUserToProductInstanceResponseModel V1LinkUserToProductInstance (Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey);

        /// <summary>
        /// Links user to the product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.users.create.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of V1LinkUserToProductInstanceResponseModel</returns>
        ApiResponse<V1LinkUserToProductInstanceResponseModel> V1LinkUserToProductInstanceWithHttpInfo (Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey);
        /// <summary>
        /// Removes a product instance setting override
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.settings.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        void V1RemoveProductInstanceSetting (Guid? accountId, Guid? productInstanceId, string key, string xIdempotencyKey);

        /// <summary>
        /// Removes a product instance setting override
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.settings.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> V1RemoveProductInstanceSettingWithHttpInfo (Guid? accountId, Guid? productInstanceId, string key, string xIdempotencyKey);
        /// <summary>
        /// Toggles the module for a product intance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        void V1ToggleProductInstanceModule (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string moduleCode, V1ToggleProductInstanceModuleResponseModel body = null);

        /// <summary>
        /// Toggles the module for a product intance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> V1ToggleProductInstanceModuleWithHttpInfo (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string moduleCode, V1ToggleProductInstanceModuleResponseModel body = null);
        /// <summary>
        /// Unlinks user from the product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.users.delete.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        void V1UnLinkUserFromProductInstance (Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey);

        /// <summary>
        /// Unlinks user from the product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.users.delete.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> V1UnLinkUserFromProductInstanceWithHttpInfo (Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey);
        /// <summary>
        /// Updates a product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        void V1UpdateProductInstance (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1UpdateProductInstanceRequestModel body = null);

        /// <summary>
        /// Updates a product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> V1UpdateProductInstanceWithHttpInfo (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1UpdateProductInstanceRequestModel body = null);
        /// <summary>
        /// Removes a product instance (soft delete)
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        void V2DeleteProductInstance (Guid? accountId, Guid? productInstanceId, string xIdempotencyKey);

        /// <summary>
        /// Removes a product instance (soft delete)
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> V2DeleteProductInstanceWithHttpInfo (Guid? accountId, Guid? productInstanceId, string xIdempotencyKey);
        /// <summary>
        /// Gets a product instance with the specified key using semicolon-delimited string
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="keys"> (optional)</param>
        /// <returns>V2GetProductInstanceForAccountResponseModel</returns>
        V2GetProductInstanceForAccountResponseModel V2GetProductInstanceForAccount (Guid? accountId, Guid? productInstanceId, List<string> keys = null);

        /// <summary>
        /// Gets a product instance with the specified key using semicolon-delimited string
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="keys"> (optional)</param>
        /// <returns>ApiResponse of V2GetProductInstanceForAccountResponseModel</returns>
        ApiResponse<V2GetProductInstanceForAccountResponseModel> V2GetProductInstanceForAccountWithHttpInfo (Guid? accountId, Guid? productInstanceId, List<string> keys = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Gets all product instances
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.managed.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="providerId"> (optional)</param>
        /// <param name="providerType"> (optional)</param>
        /// <param name="userId"> (optional)</param>
        /// <param name="businessId"> (optional)</param>
        /// <param name="featureCode"> (optional)</param>
        /// <param name="productType"> (optional)</param>
        /// <param name="status"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>Task of List&lt;InlineResponse2003&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2003>> V1GetAllManagedProductInstancesAsync (Guid? accountId, string providerId = null, string providerType = null, Guid? userId = null, Guid? businessId = null, string featureCode = null, string productType = null, string status = null, int? page = null, int? pageItems = null);

        /// <summary>
        /// Gets all product instances
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.managed.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="providerId"> (optional)</param>
        /// <param name="providerType"> (optional)</param>
        /// <param name="userId"> (optional)</param>
        /// <param name="businessId"> (optional)</param>
        /// <param name="featureCode"> (optional)</param>
        /// <param name="productType"> (optional)</param>
        /// <param name="status"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2003&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2003>>> V1GetAllManagedProductInstancesAsyncWithHttpInfo (Guid? accountId, string providerId = null, string providerType = null, Guid? userId = null, Guid? businessId = null, string featureCode = null, string productType = null, string status = null, int? page = null, int? pageItems = null);
        /// <summary>
        /// Gets all product instances
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"> (optional)</param>
        /// <param name="productLicenseId"> (optional)</param>
        /// <param name="productType"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <param name="includeSoftDeleted"> (optional)</param>
        /// <param name="expand">ProductLicense (optional)</param>
        /// <returns>Task of List&lt;InlineResponse2002&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2002>> V1GetAllProductInstancesForAccountAsync (Guid? accountId, Guid? businessId = null, Guid? productLicenseId = null, string productType = null, int? page = null, int? pageItems = null, bool? includeSoftDeleted = null, string expand = null);

        /// <summary>
        /// Gets all product instances
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"> (optional)</param>
        /// <param name="productLicenseId"> (optional)</param>
        /// <param name="productType"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <param name="includeSoftDeleted"> (optional)</param>
        /// <param name="expand">ProductLicense (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2002&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2002>>> V1GetAllProductInstancesForAccountAsyncWithHttpInfo (Guid? accountId, Guid? businessId = null, Guid? productLicenseId = null, string productType = null, int? page = null, int? pageItems = null, bool? includeSoftDeleted = null, string expand = null);
        /// <summary>
        /// Gets all product instances for business
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>Task of List&lt;InlineResponse2007&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2007>> V1GetBusinessProductInstancesAsync (Guid? businessId, int? page = null, int? pageItems = null);

        /// <summary>
        /// Gets all product instances for business
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2007&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2007>>> V1GetBusinessProductInstancesAsyncWithHttpInfo (Guid? businessId, int? page = null, int? pageItems = null);
        /// <summary>
        /// Gets all product instances for business - paged
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.businesses.users.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>Task of List&lt;InlineResponse2008&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2008>> GetBusinessProductInstancesV2Async (Guid? businessId, int? page = null, int? pageItems = null);

        /// <summary>
        /// Gets all product instances for business - paged
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.businesses.users.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2008&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2008>>> GetBusinessProductInstancesV2AsyncWithHttpInfo (Guid? businessId, int? page = null, int? pageItems = null);
        /// <summary>
        /// Gets all product instances for business
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.businesses.users.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="product"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>Task of List&lt;InlineResponse2007&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2007>> V1GetBusinessUserProductInstancesAsync (Guid? userId, Guid? businessId, string product = null, int? page = null, int? pageItems = null);

        /// <summary>
        /// Gets all product instances for business
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.businesses.users.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="product"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2007&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2007>>> V1GetBusinessUserProductInstancesAsyncWithHttpInfo (Guid? userId, Guid? businessId, string product = null, int? page = null, int? pageItems = null);
        /// <summary>
        /// Gets the external features for a given product and configuration
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.features.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="configSubType"> (optional)</param>
        /// <param name="region"> (optional)</param>
        /// <returns>Task of List&lt;InlineResponse20035&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse20035>> V1GetProductExternalFeaturesAsync (Guid? userId, Guid? tenantId, string productCode, string configType, string configSubType = null, string region = null);

        /// <summary>
        /// Gets the external features for a given product and configuration
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.features.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="configSubType"> (optional)</param>
        /// <param name="region"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse20035&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse20035>>> V1GetProductExternalFeaturesAsyncWithHttpInfo (Guid? userId, Guid? tenantId, string productCode, string configType, string configSubType = null, string region = null);
        /// <summary>
        /// Gets all product instance feature allowances
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.features.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <param name="filter">ProductFeatureCode (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of List&lt;InlineResponse2005&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2005>> V1GetProductInstanceFeatureAllowancesAsync (Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null, string filter = null, string orderby = null);

        /// <summary>
        /// Gets all product instance feature allowances
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.features.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <param name="filter">ProductFeatureCode (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2005&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2005>>> V1GetProductInstanceFeatureAllowancesAsyncWithHttpInfo (Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null, string filter = null, string orderby = null);
        /// <summary>
        /// Gets a product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of V1GetProductInstanceForAccountResponseModel</returns>
        System.Threading.Tasks.Task<V1GetProductInstanceForAccountResponseModel> V1GetProductInstanceForAccountAsync (Guid? accountId, Guid? productInstanceId);

        /// <summary>
        /// Gets a product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (V1GetProductInstanceForAccountResponseModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<V1GetProductInstanceForAccountResponseModel>> V1GetProductInstanceForAccountAsyncWithHttpInfo (Guid? accountId, Guid? productInstanceId);
        /// <summary>
        /// Gets all product instance licenses
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>Task of List&lt;InlineResponse2004&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2004>> V1GetProductInstanceLicensesAsync (Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null);

        /// <summary>
        /// Gets all product instance licenses
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2004&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2004>>> V1GetProductInstanceLicensesAsyncWithHttpInfo (Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null);
        /// <summary>
        /// Gets product instance setting details
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.settings.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of V1GetProductInstanceSettingResponseModel</returns>
        System.Threading.Tasks.Task<V1GetProductInstanceSettingResponseModel> V1GetProductInstanceSettingAsync (Guid? accountId, Guid? productInstanceId, string key);

        /// <summary>
        /// Gets product instance setting details
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.settings.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (V1GetProductInstanceSettingResponseModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<V1GetProductInstanceSettingResponseModel>> V1GetProductInstanceSettingAsyncWithHttpInfo (Guid? accountId, Guid? productInstanceId, string key);
        /// <summary>
        /// Gets all product instances that the logged in user has access too through group roles
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <param name="businessId"> (optional)</param>
        /// <returns>Task of List&lt;InlineResponse20034&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse20034>> V1GetProductInstancesByUserGroupRolesAsync (Guid? userId, int? page = null, int? pageItems = null, Guid? businessId = null);

        /// <summary>
        /// Gets all product instances that the logged in user has access too through group roles
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <param name="businessId"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse20034&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse20034>>> V1GetProductInstancesByUserGroupRolesAsyncWithHttpInfo (Guid? userId, int? page = null, int? pageItems = null, Guid? businessId = null);
        /// <summary>
        /// Gets all product instances for User
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.users.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>Task of List&lt;InlineResponse2007&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2007>> V1GetUserProductInstancesAsync (Guid? userId, int? page = null, int? pageItems = null);

        /// <summary>
        /// Gets all product instances for User
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.users.read
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="pageItems"> (optional, default to 500)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2007&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2007>>> V1GetUserProductInstancesAsyncWithHttpInfo (Guid? userId, int? page = null, int? pageItems = null);
        /// <summary>
        /// Applies a product instance setting override at the account level
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.settings.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of V1ApplyProductInstanceSettingResponseModel</returns>
        System.Threading.Tasks.Task<V1ApplyProductInstanceSettingResponseModel> V1ApplyProductInstanceSettingAsync (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string key, V1ApplyProductInstanceSettingRequestModel body = null);

        /// <summary>
        /// Applies a product instance setting override at the account level
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.settings.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of ApiResponse (V1ApplyProductInstanceSettingResponseModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<V1ApplyProductInstanceSettingResponseModel>> V1ApplyProductInstanceSettingAsyncWithHttpInfo (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string key, V1ApplyProductInstanceSettingRequestModel body = null);
        /// <summary>
        /// Creates a new product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of V1CreateProductInstanceResponseModel</returns>
        System.Threading.Tasks.Task<V1CreateProductInstanceResponseModel> V1CreateProductInstanceAsync (string xIdempotencyKey, Guid? accountId, V1CreateProductInstanceRequestModel body = null);

        /// <summary>
        /// Creates a new product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of ApiResponse (V1CreateProductInstanceResponseModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<V1CreateProductInstanceResponseModel>> V1CreateProductInstanceAsyncWithHttpInfo (string xIdempotencyKey, Guid? accountId, V1CreateProductInstanceRequestModel body = null);
        /// <summary>
        /// Removes a product instance (soft delete)
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task V1DeleteProductInstanceAsync (Guid? accountId, Guid? productInstanceId, string xIdempotencyKey);

        /// <summary>
        /// Removes a product instance (soft delete)
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> V1DeleteProductInstanceAsyncWithHttpInfo (Guid? accountId, Guid? productInstanceId, string xIdempotencyKey);
        /// <summary>
        /// Links a product instance to another product license
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task V1LinkProductInstanceToLicenseAsync (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1LinkProductInstanceToLicenseRequestModel body = null);

        /// <summary>
        /// Links a product instance to another product license
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> V1LinkProductInstanceToLicenseAsyncWithHttpInfo (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1LinkProductInstanceToLicenseRequestModel body = null);
        /// <summary>
        /// Links user to the product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.users.create.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of V1LinkUserToProductInstanceResponseModel</returns>
        System.Threading.Tasks.Task<V1LinkUserToProductInstanceResponseModel> V1LinkUserToProductInstanceAsync (Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey);

        /// <summary>
        /// Links user to the product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.users.create.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (V1LinkUserToProductInstanceResponseModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<V1LinkUserToProductInstanceResponseModel>> V1LinkUserToProductInstanceAsyncWithHttpInfo (Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey);
        /// <summary>
        /// Removes a product instance setting override
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.settings.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task V1RemoveProductInstanceSettingAsync (Guid? accountId, Guid? productInstanceId, string key, string xIdempotencyKey);

        /// <summary>
        /// Removes a product instance setting override
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.settings.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> V1RemoveProductInstanceSettingAsyncWithHttpInfo (Guid? accountId, Guid? productInstanceId, string key, string xIdempotencyKey);
        /// <summary>
        /// Toggles the module for a product intance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task V1ToggleProductInstanceModuleAsync (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string moduleCode, V1ToggleProductInstanceModuleResponseModel body = null);

        /// <summary>
        /// Toggles the module for a product intance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> V1ToggleProductInstanceModuleAsyncWithHttpInfo (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string moduleCode, V1ToggleProductInstanceModuleResponseModel body = null);
        /// <summary>
        /// Unlinks user from the product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.users.delete.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task V1UnLinkUserFromProductInstanceAsync (Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey);

        /// <summary>
        /// Unlinks user from the product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.users.delete.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> V1UnLinkUserFromProductInstanceAsyncWithHttpInfo (Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey);
        /// <summary>
        /// Updates a product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task V1UpdateProductInstanceAsync (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1UpdateProductInstanceRequestModel body = null);

        /// <summary>
        /// Updates a product instance
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> V1UpdateProductInstanceAsyncWithHttpInfo (string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1UpdateProductInstanceRequestModel body = null);
        /// <summary>
        /// Removes a product instance (soft delete)
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task V2DeleteProductInstanceAsync (Guid? accountId, Guid? productInstanceId, string xIdempotencyKey);

        /// <summary>
        /// Removes a product instance (soft delete)
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.write.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> V2DeleteProductInstanceAsyncWithHttpInfo (Guid? accountId, Guid? productInstanceId, string xIdempotencyKey);
        /// <summary>
        /// Gets a product instance with the specified key using semicolon-delimited string
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="keys"> (optional)</param>
        /// <returns>Task of V2GetProductInstanceForAccountResponseModel</returns>
        System.Threading.Tasks.Task<V2GetProductInstanceForAccountResponseModel> V2GetProductInstanceForAccountAsync (Guid? accountId, Guid? productInstanceId, List<string> keys = null);

        /// <summary>
        /// Gets a product instance with the specified key using semicolon-delimited string
        /// </summary>
        /// <remarks>
        /// Scope required: orgservice.productinstances.read.all
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="keys"> (optional)</param>
        /// <returns>Task of ApiResponse (V2GetProductInstanceForAccountResponseModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<V2GetProductInstanceForAccountResponseModel>> V2GetProductInstanceForAccountAsyncWithHttpInfo (Guid? accountId, Guid? productInstanceId, List<string> keys = null);
        #endregion Asynchronous Operations
    }
}

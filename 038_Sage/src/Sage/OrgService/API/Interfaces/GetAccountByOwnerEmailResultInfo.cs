/*
 * Subclasses the account-by-owner-email response model so it can be built with named optional
 * arguments. Each of the eleven parameters defaults to null and goes to the base constructor in
 * the same order.
 */
using System;
using System.Collections.Generic;
using Sage.OrgService.Model;

namespace Sage.OrgService.API.Interfaces
{
    public class GetAccountByOwnerEmailResultInfo : V1GetAccountByOwnerEmailResponseModel
    {
        public GetAccountByOwnerEmailResultInfo(Guid? id = null, Guid? userId = null, object externalId = null, object externalSource = null, DateTime? createdAt = null, string createdBy = null, object updatedAt = null, object updatedBy = null, object deletedAt = null, object deletedBy = null, List<V1GetAccountByOwnerEmailResponseModelAccountSettings> accountSettings = null)
            : base(id, userId, externalId, externalSource, createdAt, createdBy, updatedAt, updatedBy, deletedAt, deletedBy, accountSettings)
        {

        }
    }
}

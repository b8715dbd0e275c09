/*
 * Plain data holder: a list of role names with an optional product instance id, an optional tenant
 * id and a product code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Sage.Zenvato.DataTypes
{
  public class OrgUserRoleInfo
  {
    public List<string> RoleName { get; set; }

    public Guid? ProductInstanceId { get; set; }

    public Guid? TenantId { get; set; }

    public string ProductCode { get; set; }
  }
}

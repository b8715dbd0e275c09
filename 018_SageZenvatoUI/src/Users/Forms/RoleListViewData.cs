/*
 * Holds the data for one role row in a list view: name, description, whether the role is held, and
 * a Guid, each behind a plain get/set property that stores the value with no checks. One
 * constructor also stores a User, and the parameterless one leaves it null.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.BusinessLogic;


namespace Sage.Zenvato.UI.Users.Forms
{
	public class RoleListViewData
	{
		private     string              name;
		private     string              description;
		private     bool                hasRole;
    private     User                user;
    private Guid guid;
    
    public RoleListViewData() { 
      this.user = null;
    }

    public RoleListViewData(User user) {
      this.user = user;
    }
    
		public string Name {
			get { return this.name; }
			set { this.name = value; }
		}

		public string Description {
			get { return this.description; }
			set { this.description = value; }
		}

		public bool HasRole {
			get { return this.hasRole; }
			set { this.hasRole = value; }
    }
    public Guid Guid {
      get { return this.guid; }
      set { this.guid = value; }
    }
	}


}

/*
 * Carries the values shown in one user row of a list view: licence, admin and dirty flags, the
 * name, a rights text, an email and an integer Hyperlink value. Each is behind a get/set property
 * that stores the value without checks, and no setter changes Dirty, so whatever edits the row
 * must set it.
 */
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Sage.Zenvato.UI.Users.Forms
{
	public class UserListViewData
	{
		private bool		licensed;
		private string		name;
		private string		rights;
		private bool		admin;
    private bool dirty;
    private int hyperlink;
    private string email;
    public bool Licensed {
      get { return this.licensed; }
      set { this.licensed = value; }
    }

    public string Name {
      get { return this.name; }
      set { this.name = value; }
    }

    public string Rights {
      get { return this.rights; }
      set { this.rights = value; }
    }

    public bool Admin {
      get { return this.admin; }
      set { this.admin = value; }
    }

    public bool Dirty {
      get { return this.dirty; }
      set { this.dirty = value; }
    }

    public int Hyperlink {
      get { return this.hyperlink; }
      set { this.hyperlink = value; }
    }
    public string Email {
      get { return this.email; }
      set { this.email = value; }
    }

  }
}

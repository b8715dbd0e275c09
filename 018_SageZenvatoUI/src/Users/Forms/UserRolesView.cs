using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.UI.Users.Forms
{
    /// <summary>
    /// The user editor where the product has roles (UserListView.FeatureRoles): the same login,
    /// email and access choices as UserRightsView, the access given through the user's role.
    /// </summary>
    public class UserRolesView : UserRightsView
    {
        public UserRolesView(User user, bool canEditLogin, bool isAdding, bool canEditUsername, bool isEditDataOwnerEmail)
            : base(user, canEditLogin, isAdding, canEditUsername, isEditDataOwnerEmail)
        {
        }
    }

    /// <summary>
    /// Creates the first user of a company, who is its administrator; the password typed is kept
    /// for the sign-in that follows.
    /// </summary>
    public class FirstUserRightsView : UserRightsView
    {
        public FirstUserRightsView(User user)
            : base(user, false, true)
        {
            SetFirstAdministrator();
        }

        public string TypedPassword => PasswordText;
    }
}

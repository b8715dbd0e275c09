/*
 * Builds a window identifier from a window name by trimming it, deleting slashes, backslashes,
 * single quotes and angle brackets, then cutting at the first colon; null or empty names give
 * null.
 */
namespace Sage.Zenvato.Advisor.Hook
{
    public class MessagingHelper
    {
        public static string GenerateWindowsIdentiferFromName(string windowName)
        {
            string winIdentifier = null;

            if (!string.IsNullOrEmpty(windowName))
            {
                string[] charsToReplWith = new string[] { "/", @"\", "'", "<", ">"};
                winIdentifier = windowName.Trim();
                for (int i = 0; i < charsToReplWith.Length; i++)
                {
                    winIdentifier = winIdentifier.Replace(charsToReplWith[i], "");
                }

                int found = winIdentifier.IndexOf(":");
                // Only a colon after index zero cuts, so "Sales: Q1" becomes "Sales", while ":x"
                // is kept whole.
                if (found > 0)
                {
                    winIdentifier = winIdentifier.Remove(found);
                }
            }
            return winIdentifier;
        }
    }
}

/// <summary>
/// Build facts held as compile-time constants: Git describes the repository, branch and commit this
/// build came from, BaseVersion splits BaseTag into its parts, and SemVer gives the version with a
/// raised patch number.
/// </summary>
class ThisAssembly
{
    public ThisAssembly()
    {
    }

    public class Git
    {
        public const bool IsDirty = false;
        /// <summary>
        /// IsDirty again, as text, for places that need a string.
        /// </summary>
        public const string IsDirtyString = "false";
        public const string RepositoryUrl = "https://git.example/team/native_client_library";
        public const string Branch = "undefined";
        public const string Commit = "bbdf178";
        public const string Sha = "bbdf178fbc35aa6c7edf990e4e0149b1b749adb1";
        public const string CommitDate = "2021-04-06T10:59:14+01:00";
        public const string Commits = "2";
        public const string Tag = "2.3.1-2-gbbdf178";
        public const string BaseTag = "2.3.1";

        public Git()
        {
        }

        public class BaseVersion
        {
            public const string Major = "2";
            public const string Minor = "3";
            public const string Patch = "1";

            public BaseVersion()
            {
            }
        }

        public class SemVer
        {
            public const string Major = "2";
            public const string Minor = "3";
            /// <summary>
            /// Patch 3 is BaseVersion.Patch 1 plus the 2 Commits made after BaseTag, so SemVer runs
            /// ahead of BaseVersion.
            /// </summary>
            public const string Patch = "3";
            public const string Label = "";
            public const string DashLabel = "";
            public const string Source = "Tag";

            public SemVer()
            {
            }
        }
    }
}

/// <summary>
/// Provides direct access to Git information from MSBuild.
/// </summary>
class ThisAssembly
{
    /// <summary>
    /// Git repository metadata.
    /// </summary>
    public class Git
    {
        /// <summary>
        /// Whether the repository has any modified files either in the index or the worktree.
        /// </summary>
        public const bool IsDirty = false;
        /// <summary>
        /// Holds the same value as IsDirty, as text, for places that need a string constant; keep
        /// the two in step.
        /// </summary>
        public const string IsDirtyString = "false";
        /// <summary>
        /// Name of the current branch.
        /// </summary>
        public const string Branch = "release-5.0.0-sr10";
        /// <summary>
        /// Abbreviated SHA of the current commit.
        /// </summary>
        public const string Commit = "aeec18668";
        /// <summary>
        /// Full SHA of the current commit.
        /// </summary>
        public const string Sha = "aeec18668f72a34ee7990b822956eb845cae99d3";
        /// <summary>
        /// Number of commits between HEAD and the last tag for current branch or the initial commit.
        /// </summary>
        public const string Commits = "905";
        /// <summary>
        /// Tag, as returned by <code>git describe --tags</code>.
        /// </summary>
        public const string Tag = "release-5.0.0-sr10";
        /// <summary>
        /// Tag part that is used as the base version.
        /// </summary>
        public const string BaseTag = "release-5.0.0-sr10";
    
        /// <summary>
        /// Version labels.
        /// </summary>
        public class BaseVersion
        {
            /// <summary>
            /// Major, Minor and Patch match the digits in BaseTag, "release-5.0.0-sr10", giving 5,
            /// 0 and 0. The "-sr10" suffix is not part of them.
            /// </summary>
            public const string Major = "5";
            public const string Minor = "0";
            public const string Patch = "0";
        }
    
        /// <summary>
        /// SemVer 2.0 metadata. See http://semver.org
        /// </summary>
        public class SemVer
        {
            public const string Major = "5";
            public const string Minor = "0";
            /// <summary>
            /// Patch equals Commits ("905") rather than BaseVersion.Patch ("0"), so the semantic
            /// version here reads 5.0.905 while the base version is 5.0.0.
            /// </summary>
            public const string Patch = "905";
            /// <summary>
            /// Label and DashLabel are both empty here.
            /// </summary>
            public const string Label = "";
            public const string DashLabel = "";
            public const string Source = "File";
        }
    
    }

}

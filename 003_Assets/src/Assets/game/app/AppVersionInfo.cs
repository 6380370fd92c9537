/*
 * Holds a build number and a bundle version string parsed from text of the form build/bundle.
 */
namespace Assets.game.app
{
    internal class AppVersionInfo
    {
        public AppVersionInfo(int buildVersion, string bundleVersion)
        {
            this.buildVersion = buildVersion;
            this.bundleVersion = bundleVersion;
        }

        public int buildVersion { get; private set; }
        public string bundleVersion { get; private set; }
        /// <summary>
        /// Accepts exactly one '/'. The left part must parse as an int and the right part must
        /// start with "b". For example, "42/b7" gives 42 and "b7", while "42/7", "42/b7/x" and
        /// empty input return false with versionInfo null.
        /// </summary>
        public static bool TryParse(string str, out AppVersionInfo versionInfo)
        {
            versionInfo = null;
            if (string.IsNullOrEmpty(str))
                return false;

            var splitted = str.Split('/');
            if (splitted.Length != 2)
                return false;

            int buildVersion;
            if (!int.TryParse(splitted[0], out buildVersion))
                return false;

            var bundleVersion = splitted[1];

            if (!bundleVersion.StartsWith("b"))
                return false;

            versionInfo = new AppVersionInfo(buildVersion, bundleVersion);
            return true;
        }
    }
}

/*
 * Holds a build's number, zero by default, and its target name.
 */
namespace Assets.game.scenes
{
	class CloudBuildManifest {
		public int buildNumber = 0;
		public string cloudBuildTargetName = string.Empty;
	}
}

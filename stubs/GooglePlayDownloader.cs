// Stand-in for the Google Play OBB downloader plug-in. expansionFilePath is the setting that a run points at
// a folder on this machine, where the main OBB is a main.*.obb file; with none set, external storage is not available.
using System.IO;
using System.Linq;

public static class GooglePlayDownloader
{
	public static string expansionFilePath;

	public static bool RunningOnAndroid()
	{
		return true;
	}

	public static string GetExpansionFilePath()
	{
		return expansionFilePath;
	}

	public static string GetMainOBBPath(string expansionFilePath)
	{
		return Directory.Exists(expansionFilePath) ? Directory.GetFiles(expansionFilePath, "main.*.obb").FirstOrDefault() : null;
	}
}

// Stand-in for the Google Play OBB downloader plug-in. expansionFilePath is the setting that a run points at
// a file on this machine; with none set, external storage is not available.
using System.IO;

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
		return File.Exists(expansionFilePath) ? expansionFilePath : null;
	}
}

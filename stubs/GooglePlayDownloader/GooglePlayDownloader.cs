// Stand-in for Google Play OBB Downloader (expansion file plug-in): a device only when ExpansionFolder (env OBB_DIR) is set; finds main.*.obb there.
using System;
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static string ExpansionFolder { get; set; } = Environment.GetEnvironmentVariable("OBB_DIR");

	public static bool RunningOnAndroid() { return !string.IsNullOrEmpty(ExpansionFolder); }

	public static string GetExpansionFilePath() { return ExpansionFolder; }

	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (expansionFilePath == null || !Directory.Exists(expansionFilePath)) return null;
		string[] files = Directory.GetFiles(expansionFilePath, "main.*.obb");
		Array.Sort(files, StringComparer.Ordinal);
		return files.Length > 0 ? Path.GetFullPath(files[0]) : null;
	}

	// There is no store here: the file must be put in the folder by hand.
	public static void FetchOBB() { Debug.Log("GooglePlayDownloader: fetch the main OBB into " + ExpansionFolder); }
}

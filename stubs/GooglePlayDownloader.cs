// Stand-in for the Android expansion-file plug-in (GooglePlayDownloader), a device service: the
// expansion files are main.obb and patch.obb in a folder under the data folder.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader {
    public static bool RunningOnAndroid() {
        return Application.platform == RuntimePlatform.Android;
    }

    public static string GetExpansionFilePath() {
        return Path.Combine(Path.GetFullPath(EngineLoop.DataFolder), "obb");
    }

    public static string GetMainOBBPath(string expansionFilePath) {
        return Existing(Path.Combine(expansionFilePath, "main.obb"));
    }

    public static string GetPatchOBBPath(string expansionFilePath) {
        return Existing(Path.Combine(expansionFilePath, "patch.obb"));
    }

    public static void FetchOBB() {
        Debug.Log("GooglePlayDownloader: expansion file download requested");
    }

    static string Existing(string path) {
        return File.Exists(path) ? path : null;
    }
}

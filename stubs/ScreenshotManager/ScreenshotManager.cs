// Replacement for ScreenshotManager: Save writes a blank placeholder image (nothing is rendered), sets savedImagePath, raises ScreenshotFinishedSaving.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
    public static event Action ScreenshotFinishedSaving;
    public static string savedImagePath = "";

    // A 1x1 transparent PNG.
    static readonly byte[] BlankPng = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

    static ScreenshotManager() { FrameDriver.WorldReset += () => ScreenshotFinishedSaving = null; }

    // Waits for the end of the frame (when the screen would be captured), saves the file under the album folder, then raises the event if callback.
    public static IEnumerator Save(string fileName, string albumName, bool callback)
    {
        yield return new WaitForEndOfFrame();
        string folder = Path.Combine(Path.GetTempPath(), albumName);
        Directory.CreateDirectory(folder);
        savedImagePath = Path.Combine(folder, fileName + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png");
        File.WriteAllBytes(savedImagePath, BlankPng);
        if (callback) ScreenshotFinishedSaving?.Invoke();
    }
}

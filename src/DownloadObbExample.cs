/*
 * On Start, checks on Android for the main expansion file and, when it is absent, downloads it
 * with a coroutine that reports progress and saves the result into the expansion folder. Start
 * calls CheckObbFile, which sets expPath and mainPath before DownloadObb starts, so the coroutine
 * relies on expPath already being set.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

public class DownloadObbExample : MonoBehaviour
{

   


    string expPath;
    string mainPath;

    /// <summary>
    /// Download progress as a percentage, updated once per frame while the download runs; for
    /// example, progress 0.42 gives 42.
    /// </summary>
    public float m_CurrentValue = 0.0f;

    // Where the main OBB is downloaded from.
    public string url = "http:192.168.10.90/ExpansionFiles/main.9.com.norvaria.battlefield.obb";

    void Start()
    {
        CheckObbFile();
    }
    
    void CheckObbFile()
    {
        if (!GooglePlayDownloader.RunningOnAndroid())
        {
            Debug.Log("Use GooglePlayDownloader only on Android device!");
            return;
        }
        
        expPath = GooglePlayDownloader.GetExpansionFilePath();
        
        if (expPath == null)
        {
            Debug.Log("External storage is not available!");
            return;
        }
        
        mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
        
        Debug.Log("Expansion Path: " + expPath);
        Debug.Log("Main Path: " + mainPath);
        
        // A null main path means the main expansion file was not found, so only then is it
        // downloaded.
        if (mainPath == null)
        {
            StartCoroutine(DownloadObb());
        }
    }

    IEnumerator DownloadObb()
    {
        var download = new WWW(url);

        while (!download.isDone)
        {
            m_CurrentValue = download.progress * 100;
            yield return null;
        }

        if (!string.IsNullOrEmpty(download.error))
        {
            Debug.Log("OBB download failed: " + download.error);
        }

        else
        {
            // Writes the whole downloaded body in one call, under the URL's file name in the expansion folder,
            // replacing any existing file.
            File.WriteAllBytes(Path.Combine(expPath, Path.GetFileName(url)), download.bytes);

        }
        download.Dispose();
    }
}

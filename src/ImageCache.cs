/*
 * Caches downloaded UI images on disk under the app's persistent data path. Each file is keyed by
 * the part of its name before the first underscore, and the part after it is treated as a version
 * stamp. One static instance scans the cache folder once. Each coroutine then either loads a
 * current cached copy, or downloads the texture from the download server, saves it as PNG and
 * hands it to an Image or Graphic_RawImage. When a request carries a changed stamp, the old file
 * is deleted so the fresh download replaces it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Networking;
using TALRAREL;
using TALRAREL.Data;
using App.Resources;

public class ImageCache
{
    /// <summary>
    /// Entry for one cached file: fullPath holds the whole file name, which GetFullPath later joins
    /// to the folder, and timeStamp holds the segment after the first underscore.
    /// </summary>
    private struct FileVersion
    {
        public string fullPath;
        public string timeStamp;
    }

    /// <summary>
    /// Created when the class is first used, so the constructor's directory scan finishes before
    /// any coroutine reads fileVersions.
    /// </summary>
    private static ImageCache instance = new ImageCache();

    private readonly string cachePath;
    /// <summary>
    /// Maps each key (the name before the first underscore) to its one cached file; the
    /// constructor, IsCheckFile and WriteFile keep at most one entry per key.
    /// </summary>
    private Dictionary<string, FileVersion> fileVersions = new Dictionary<string, FileVersion>();

    public ImageCache()
    {
        cachePath = Application.persistentDataPath + StringTable.mlo();
        if (!Directory.Exists(cachePath))
            Directory.CreateDirectory(cachePath);

        // Every cached name must contain an underscore. For "banner_v2" the key is "banner" and
        // the stamp is "v2". A later file in the listing with the same key is deleted, so one
        // version per key survives.
        foreach (FileInfo file in new DirectoryInfo(cachePath).GetFiles())
        {
            string[] splitName = file.Name.Split('_');
            FileVersion fv;
            fv.fullPath = file.Name;
            fv.timeStamp = splitName[1];

            if (fileVersions.ContainsKey(splitName[0]))
                file.Delete();
            else
                fileVersions.Add(splitName[0], fv);
        }
    }

    /// <summary>
    /// Loads from disk when IsCheckFile reports a current copy, and otherwise downloads and caches
    /// the texture. A failed request ends the coroutine without touching target. After the sprite
    /// is set, the optional fits resize it, then target and its parent are activated.
    /// </summary>
    public static IEnumerator LoadSpriteAsync(string fileUrl, Image target, bool isSizeFit, bool isSizefit_32_9, bool isSizefit_16_9)
    {
        if (string.IsNullOrWhiteSpace(fileUrl))
            yield break;

        Texture2D tex = null;
        if (instance.IsCheckFile(fileUrl))
        {
            tex = instance.LoadTextureFromFile(fileUrl);
        }
        else
        {
            // The URL is the download server path plus a prefix and fileUrl, so fileUrl also
            // serves as the cache file name.
            UnityWebRequest www = new RequestBuilder(Global_Data.FindServerByType(ServerType.DOWNLOAD).BuildPath(StringTable.mln() + fileUrl)).AsGet().BuildRequest();
            www.certificateHandler = new AcceptAllCertificates();
            using (www)
            {
                www.downloadHandler = new DownloadHandlerTexture();
                yield return www.SendWebRequest();

                if (www.result != UnityWebRequest.Result.Success)
                    yield break;

                tex = DownloadHandlerTexture.GetContent(www);
                // Stored under fileUrl, so the next IsCheckFile call with the same url finds it.
                instance.WriteFile(fileUrl, tex);
            }
        }
        target.sprite = SpriteConvert(tex);
        if (isSizefit_32_9)
            Sizefit_32_9(target);
        if (isSizefit_16_9)
            Sizefit_16_9(target);
        target.gameObject.SetActive(true);
        target.transform.parent.gameObject.SetActive(true);
    }

    public static IEnumerator LoadRawImageAsync(string fileUrl, Graphic_RawImage target, bool isSizeFit)
    {
        if (string.IsNullOrWhiteSpace(fileUrl))
            yield break;

        // Skips all work when this url is already shown on target.
        if (target.TextureName == fileUrl)
            yield break;

        Texture2D tex = null;
        if (instance.IsCheckFile(fileUrl))
        {
            tex = instance.LoadTextureFromFile(fileUrl);
        }
        else
        {
            using (UnityWebRequest www = new RequestBuilder(Global_Data.FindServerByType(ServerType.DOWNLOAD).BuildPath(StringTable.mln() + fileUrl)).AsGet().BuildRequest())
            {
                www.downloadHandler = new DownloadHandlerTexture();
                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                    yield break;

                tex = DownloadHandlerTexture.GetContent(www);
                instance.WriteFile(fileUrl, tex);
            }
        }
        // Unlike LoadGraphicAsync, this leaves target's active state unchanged.
        target.SetTexture(tex, fileUrl, isSizeFit);
    }

    public static IEnumerator LoadGraphicAsync(string fileUrl, Graphic_RawImage target, bool isSizeFit)
    {
        if (string.IsNullOrWhiteSpace(fileUrl))
            yield break;

        if (target.TextureName == fileUrl)
            yield break;

        Texture2D tex = null;
        if (instance.IsCheckFile(fileUrl))
        {
            tex = instance.LoadTextureFromFile(fileUrl);
        }
        else
        {
            using (UnityWebRequest www = new RequestBuilder(Global_Data.FindServerByType(ServerType.DOWNLOAD).BuildPath(StringTable.mln() + fileUrl)).AsGet().BuildRequest())
            {
                www.downloadHandler = new DownloadHandlerTexture();
                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                    yield break;

                tex = DownloadHandlerTexture.GetContent(www);
                instance.WriteFile(fileUrl, tex);
            }
        }
        target.SetTexture(tex, fileUrl, isSizeFit);
        target.gameObject.SetActive(true);
    }

    /// <summary>
    /// Halves the sizeDelta width and doubles its height; a null target only logs a warning.
    /// </summary>
    public static void HalveWidthDoubleHeight(Image target)
    {
        if (target != null)
        {
            var rt = target.GetComponent<RectTransform>();
            Vector2 size = rt.sizeDelta;
            size.x *= 0.5f;
            size.y *= 2;
            rt.sizeDelta = size;
        }
        else
            Debug.LogWarning(StringTable.mlp());
    }

    /// <summary>
    /// Returns true only when the same key is recorded with the same stamp. A different stamp, such
    /// as cached "banner_v2" against a request for "banner_v3", deletes the old file and drops its
    /// entry. The caller then downloads, and WriteFile can add the new entry, since it returns
    /// early on a key already present.
    /// </summary>
    private bool IsCheckFile(string fileName)
    {
        if (string.IsNullOrWhiteSpace(fileName))
            return false;

        string[] splitPath = fileName.Split('_');
        if (fileVersions.ContainsKey(splitPath[0]))
        {
            if (splitPath[1] != fileVersions[splitPath[0]].timeStamp)
            {
                FileInfo oldFile = new FileInfo(GetFullPath(fileVersions[splitPath[0]].fullPath));
                oldFile.Delete();
                fileVersions.Remove(splitPath[0]);
                return false;
            }
            return true;
        }
        return false;
    }

    private bool FileExists(string path)
    {
        return new FileInfo(path).Exists;
    }

    private Texture2D LoadTextureFromFile(string fileName)
    {
        string path = GetFullPath(fileName);
        // Returns null for paths that resolve outside the cache folder or files that are absent;
        // read or decode errors also give null.
        if (!IsInsideCache(path) || !FileExists(path))
            return null;
        Texture2D tex = null;

        try
        {
            byte[] readBinary = File.ReadAllBytes(path);
            // The 2x2 size is only initial; LoadImage resizes the texture to the decoded image.
            tex = new Texture2D(2, 2, TextureFormat.RGBA32, false);
            tex.LoadImage(readBinary);
        }
        catch
        {
            tex = null;
        }
        return tex;
    }

    private void WriteFile(string fileName, Texture2D texture)
    {
        try
        {
            string path = GetFullPath(fileName);
            if (!IsInsideCache(path))
                return;

            string[] splitPath = fileName.Split('_');
            FileVersion fv;
            fv.fullPath = fileName;
            fv.timeStamp = splitPath[1];

            // An existing entry for this key is left as it is and no file is written.
            if (fileVersions.ContainsKey(splitPath[0]))
                return;
            fileVersions.Add(splitPath[0], fv);
            byte[] bytes = texture.EncodeToPNG();
            File.WriteAllBytes(path, bytes);
        }
        catch { }
    }

    private string GetFullPath(string fileName)
    {
        return cachePath + StringTable.GetString278() + fileName;
    }

    private bool IsInsideCache(string path)
    {
        try
        {
            // Normalises the root to end in exactly one separator, so a sibling folder whose name
            // merely starts with the cache folder's name fails the prefix test; any path error
            // counts as outside.
            string root = Path.GetFullPath(cachePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
        }
        catch
        {
            return false;
        }
    }

    private static Sprite SpriteConvert(Texture2D tex)
    {
        // Uses the whole texture with a centred pivot.
        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Keeps the rect's current height and sets width to half of height times the sprite's aspect
    /// ratio: a 320x90 sprite in a 90-high rect gives sizeDelta (160, 90).
    /// </summary>
    private static void Sizefit_32_9(Image target)
    {
        float x = target.sprite.rect.width / target.sprite.rect.height;
        var rt = target.GetComponent<RectTransform>();
        var height = rt.rect.height;
        var realWidth = height * x;
        rt.sizeDelta = new Vector2(realWidth / 2, height);
    }

    /// <summary>
    /// Keeps the current width and sets height to twice width divided by the aspect ratio: a 160x90
    /// sprite in a 160-wide rect gives sizeDelta (160, 180).
    /// </summary>
    private static void Sizefit_16_9(Image target)
    {
        float x = target.sprite.rect.width / target.sprite.rect.height;
        var rt = target.GetComponent<RectTransform>();
        var width = rt.rect.width;
        var realHeight = width / x;
        rt.sizeDelta = new Vector2(width, realHeight * 2);
    }
}

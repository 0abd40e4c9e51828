using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GraphUtil
{
	/// <summary>The url under picture.data.url of a user or friend.</summary>
	public static string DeserializePictureURL(IDictionary<string, object> user)
	{
		var picture = user["picture"] as IDictionary<string, object>;
		var data = picture["data"] as IDictionary<string, object>;
		return data["url"] as string;
	}

	/// <summary>Downloads the image; the callback gets its texture, or null on an error.</summary>
	public static void LoadImgFromURL(string url, Action<Texture> callback)
	{
		FacebookManager.Instance.StartCoroutine(LoadImg(url, callback));
	}

	static IEnumerator LoadImg(string url, Action<Texture> callback)
	{
		var download = new WWW(url);
		while (!download.isDone)
			yield return null;
		callback(string.IsNullOrEmpty(download.error) ? download.texture : null);
		download.Dispose();
	}
}

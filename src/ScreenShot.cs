/*
 * Saves the current screen as a PNG under Application.temporaryCachePath and loads it back as a
 * texture. TakeAndSave is a coroutine that callers must run with StartCoroutine; the file exists
 * only after it completes, which IsExistFile can check before LoadTexture.
 */
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// 画面をPNGで一時フォルダに保存し、読み戻す
/// </summary>
public static class ScreenShot
{
	public static string GetTemporaryFilePath(string strFileName)
	{
		return Path.Combine(Application.temporaryCachePath, strFileName);
	}

	public static void DeleteFile(string strPath)
	{
		if (File.Exists(strPath))
		{
			File.Delete(strPath);
		}
	}

	public static IEnumerator TakeAndSave(string strPath)
	{
		// 描画が終わってから読み取る
		yield return new WaitForEndOfFrame();

		int nWidth = Screen.width;
		int nHeight = Screen.height;
		Texture2D tex = new Texture2D(nWidth, nHeight, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, nWidth, nHeight), 0, 0);
		tex.Apply();
		File.WriteAllBytes(strPath, tex.EncodeToPNG());
		// The texture is destroyed once its PNG is written, which releases its memory.
		Object.Destroy(tex);
	}

	public static bool IsExistFile(string strPath)
	{
		return File.Exists(strPath);
	}

	/// <summary>
	/// 無い、または画像として読めなければ null
	/// </summary>
	public static Texture2D LoadTexture(string strPath)
	{
		if (!File.Exists(strPath))
		{
			return null;
		}

		// The size is replaced by the image's own size in LoadImage.
		Texture2D tex = new Texture2D(2, 2);
		// LoadImage returns false when the bytes are not a readable image.
		if (!tex.LoadImage(File.ReadAllBytes(strPath)))
		{
			Object.Destroy(tex);
			return null;
		}
		return tex;
	}
}

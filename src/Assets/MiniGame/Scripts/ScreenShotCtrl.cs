/*
 * Writes part of the screen to Capture.png and reads such a file back into a texture, with
 * pathForDocumentsFile building the path for both the write and the reads.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenShotCtrl : MonoBehaviour
{	
	string FileName;
	public void CaptureStart()
	{
		StartCoroutine(Capture());
	}
	IEnumerator Capture()
	{
		yield return new WaitForEndOfFrame();
		// Reads a full-width strip Screen.height / 2 + 250 pixels tall, such as 1210 rows on a
		// 1920-pixel-tall screen; the frame-end wait above lets ReadPixels see the finished frame.
		Texture2D tex = new Texture2D(Screen.width, Screen.height / 2 + 250, TextureFormat.RGB24, true);  
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height / 2 + 250), 0, 0, true);
		tex.Apply();
		byte[] imageByte = tex.EncodeToPNG();
		DestroyImmediate(tex);
		FileName = Application.persistentDataPath + "/Capture.png";
		File.WriteAllBytes(pathForDocumentsFile(FileName), imageByte);
	}
	public Texture2D LoadImage(string fileName)
	{
		Texture2D tex = null;
		// Returns null when the file is missing, and also when it is empty.
		if (File.Exists(pathForDocumentsFile(fileName)))
		{
			byte[] fileData = File.ReadAllBytes(pathForDocumentsFile(fileName));
			if (fileData.Length > 0)
			{
				tex = new Texture2D(0, 0);
				tex.LoadImage(fileData);
			}
			return tex;
		}
		return null;
	}
	public string pathForDocumentsFile(string fileName)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Example: a data path /a/b/Data loses its last five characters to /a/b, then its last
			// segment to /a, giving /a/Documents.
			string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			path = path.Substring(0, path.LastIndexOf('/'));
			return Path.Combine(Path.Combine(path, "Documents"), fileName);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			string path = Application.persistentDataPath;
			path = path.Substring(0, path.LastIndexOf('/'));
			return Path.Combine(path, fileName);
		}
		else
		{
			string path = Application.dataPath;
			path = path.Substring(0, path.LastIndexOf('/'));
			return Path.Combine(path, fileName);
		}
	}
}

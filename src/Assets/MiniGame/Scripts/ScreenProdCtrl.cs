/*
 * Plays a photo effect with the saved capture: on enable it stamps today's date, loads Capture.png
 * into the animated image, flashes Fade for 0.2 seconds and shrinks the image over 2.5 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScreenProdCtrl : MonoBehaviour
{
	public Text date;
	public RawImage ScreenShotImg;
	public RawImage ScreenShotProdImg;
	public ScreenShotCtrl ResourceData;
	public GameObject Fade;

	string FileName;
	private void OnEnable()
	{
		FileName = Application.persistentDataPath + "/Capture.png";
		date.text = System.DateTime.Now.ToString("yyyy.MM.dd");
		ScreenShotImg.texture = null;
		ScreenShotProdImg.texture = ResourceData.LoadImage(FileName);
		ScreenShotProdImg.gameObject.SetActive(true);
		StartCoroutine(CameraProd());
	}
	IEnumerator CameraProd()
	{
		Fade.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		Fade.SetActive(false);
		// When the shrink ends, the capture moves to the static image, and the animated one is
		// hidden and reset to full scale with a slight tilt for the next run.
		ScreenShotProdImg.transform.DOScale(new Vector3(0.68f,0.38f,1), 2.5f).OnComplete(() => {
		ScreenShotImg.texture = ResourceData.LoadImage(FileName);
		ScreenShotProdImg.gameObject.SetActive(false);
		ScreenShotProdImg.transform.rotation = Quaternion.Euler(new Vector3(0,0,-1.9f));
		ScreenShotProdImg.transform.localScale = new Vector3(1,1,1);
		});
	}

}

using System;
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using DG.Tweening;

/// <summary>
/// 씬 이동 할 때 발생하는 이벤트를 관리합니다.
/// </summary>

public class LoadingCtrl : MonoBehaviour
{
    public Slider Slid;     // 로딩바
    public Image Fade;      // 로딩에서 씬 이동할 때 페이드 연출

    private void Start()
    {
        Slid.minValue = 0;
        Slid.maxValue = 1;
        StartCoroutine(StartLoading("GameScene", 1f)); // 씬 이름과 로딩 총 소요 시간을 설정
    }

    /// <summary>
    /// 씬 비동기 로딩
    /// </summary>
    private IEnumerator StartLoading(string LoadingSceneName, float AndTime)
    {   
        AsyncOperation mNextScene = SceneManager.LoadSceneAsync(LoadingSceneName, LoadSceneMode.Single);
        mNextScene.allowSceneActivation = false;    // 로딩 완료 되더라도 바로 씬 이동 하지 않음

        // With activation held back, progress stops at 0.9 and isDone stays false. The loop
        // therefore has to leave through the 0.9 check.
        while(!mNextScene.isDone) // 로딩 완료까지 loop
        {
            Slid.value = mNextScene.progress; // 로딩 완료 된 퍼센트를 슬라이더 값에 적용
            if (mNextScene.progress >= 0.9f)    // AsyncOperation 내부에서 90퍼까지 로드 완료 후 로딩 사운드와 이펙트 끝나는 것을 기다림
                break;
            yield return null;
        }
        yield return new WaitForSeconds(AndTime); // 로딩사운드와 이펙트 끝나는 시간

        System.GC.Collect();    // 한번 더 오래된 가비지 확실히 비움

        // Fills the bar from about 0.9 to 1 at one unit per second, which takes roughly 0.1 s.
        while(true)
        {
            Slid.value += Time.deltaTime;

            if(Slid.maxValue <= Slid.value)
            {   
                break;
            }

            yield return null;
        }
        // Activation waits until the fade to full cover has finished.
        Fade.DOFade(1, 1f).OnComplete(() =>{
            mNextScene.allowSceneActivation = true;     // 씬 이동
            StartCoroutine(SceneChange(LoadingSceneName)); // 씬이름 전달
        });
    }

    private IEnumerator SceneChange(string LoadingSceneName)
    {
        // Waits one frame after activation before the scene is looked up by name.
        yield return null;

        SceneManager.SetActiveScene(SceneManager.GetSceneByName(LoadingSceneName)); // 활성 씬 설정

        // 로딩 씬 제거
        SceneManager.UnloadSceneAsync("LoadScene");
    }
}

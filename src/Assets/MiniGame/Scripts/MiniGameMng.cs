/*
 * Runs the burger-stacking mini game. Pool is a queue of ready-made ingredients whose front item
 * waits on the pan and follows PanFood every physics step. FoodCreate drops that item into
 * mCurrentPool, prepares the next one, raises the score and speeds up the guide. An item touching
 * the Finish-tagged object sets IsGameEnd, and the next FixedUpdate ends the round, posts the
 * score and zooms the camera out before the popup. From the popup, the ad, screenshot and end
 * buttons replay the round, capture it or return to GameScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;

public class MiniGameMng : MonoBehaviour
{
    public UnityEngine.UI.Text ScoreText;
    public GameObject Guide;
    public GameObject BurgerBrade;
    public GameObject GameCamera;
    public GameObject GameEndBar;
    /// <summary>
    /// Awake and FoodCreate pick with Random.Range(0, 12), an integer range giving 0 to 11, so the
    /// list needs at least twelve prefabs.
    /// </summary>
    public GameObject[] PrefapList;

    public bool IsGameEnd;
    public bool GameEnd;
    public float GuideSpeed;
    string mTimeStr; // 현재 시간 문자열

    public List<GameObject> mCurrentPool;    // 현재 생성중인 오브젝트
    /// <summary>
    /// Queue of ingredients; index 0 is the one on the pan, kept inactive or small with gravity and
    /// collider off until FoodCreate drops it.
    /// </summary>
    public List<GameObject> Pool;
    float mCurrentTime; // 현재 시간 값

    /// <summary>
    /// Count of dropped items: raised by FoodCreate, lowered by MiniGameObjCtrl when an item hits
    /// Finish, and compared with Clear for the win.
    /// </summary>
    public int mCreateSize;

    #region 팝업 텍스트 변경
    public GameObject PopUp;
    public GameObject ScreenShot;
    public int Clear;
    public int reward;
    #endregion
    public ScreenShotCtrl cScreenShot;
    public bool IsFristScreenShot;
    public bool CreateOn;
    Vector3 mGameEndBarFristPos;

    // 다시하기 버튼 변경
    public Image MovieButton;
    public Sprite MovieButtonImage_On;
    public Sprite MovieButtonImage_Off;
    public bool MovieOn;    // 버튼이 눌려 졌는지 안눌려 졌는지 체크

    public Image FadeImg;

    public GameObject Dust;
    /// <summary>
    /// Awake runs before OnEnable, so the 30 pooled items exist, inactive at the pan position,
    /// before ReStart touches Pool[0].
    /// </summary>
    private void Awake() {
        FadeImg.gameObject.SetActive(true);
        FadeImg.DOFade(0, 1.0f);
        #region 생성될 재료 Pool
        mCurrentPool = new List<GameObject>();
        Pool = new List<GameObject>();
        for(int i = 0; i < 30; i++)
        {
            GameObject Temp = Instantiate(PrefapList[Random.Range(0,12)]);      // 재료를 미리 생성해서 Pool에 넣어놈
            Temp.GetComponent<MiniGameObjCtrl>().MiniGameManagerInit(this);
            Temp.transform.position = PanFood.transform.position;
            Temp.SetActive(false);
            Pool.Add(Temp);
        }
        mGameEndBarFristPos = GameEndBar.transform.position;
        #endregion
    }
    private void OnEnable() {
        ReStart();
    }

    /// <summary>
    /// Called from OnEnable; resets score, speed to 4.5, the end flags and camera position, re-arms
    /// the ad button through MovieOn, and reloads reward and Clear from DataMng.
    /// </summary>
    public void ReStart()
    {
        mCurrentTime = 0.0f;
        mCreateSize = 0;
        GuideSpeed = 4.5f;
        IsGameEnd = false;
        GameEnd = false;
        CreateOn = true;
        MovieOn = true;
        reward = DataMng.Instance.reward;
        Clear = DataMng.Instance.Clear;
        ScoreText.gameObject.SetActive(true);
        PopUp.SetActive(false);
        BurgerBrade.SetActive(false);
        IsFristScreenShot = false;
        GameCamera.transform.position = new Vector3(0,3.4f,-15.5f);
        GameEndBar.transform.position = mGameEndBarFristPos;
        Guide.SetActive(true);
        Pool[0].SetActive(true);
        Pool[0].GetComponent<Rigidbody2D>().gravityScale = 0.0f;
        Pool[0].GetComponent<BoxCollider2D>().enabled = false;
        Pool[0].transform.localScale = new Vector3(0.4f , 0.4f , 1);
        MovieButton.sprite = MovieButtonImage_On;
        TextChange();
    }
    private void FixedUpdate()
    {
        if (GameEnd == true)
            return;
        mCurrentTime += Time.deltaTime;
        Pool[0].transform.position = PanFood.transform.position;
        if (IsGameEnd == true)
        {
            Guide.SetActive(false);
            Dust.SetActive(false);
            BurgerBrade.transform.position = new Vector3(0, Guide.transform.position.y + 2, 0);
            BurgerBrade.SetActive(true);
            IsGameEnd = false;
            GameEnd = true;
            ScoreText.gameObject.SetActive(false);
            SocialMng.instance.PostScoreHamburger(mCreateSize);
            // Only the items still in Pool are hidden; the stacked ones in mCurrentPool stay
            // visible for the zoom-out.
            for (int i = 0; i < Pool.Count; i++)
            {
                Pool[i].SetActive(false);
            }
            StartCoroutine(GameEndStart());
        }
    }
    public void TextChange()
    {
        ScoreText.text = mCreateSize.ToString() + " / " + Clear.ToString();
    }
    public void FoodActiveOn()
    {
        Pool[0].SetActive(true);
    }
    /// <summary>
    /// Drops the pan item: it gets gravity and a collider, grows from 0.4 to 0.75 over one second,
    /// and isFire lets its MiniGameObjCtrl report when it comes to rest.
    /// </summary>
    public void FoodCreate()
    {
        if (IsGameEnd)
            return;
        Pool[0].transform.position = PanFood.transform.position;        // 재료가 생성될 위치 초기화
        Pool[0].GetComponent<Rigidbody2D>().gravityScale = 1.0f;        // 생성될 재료에 중력 설정
        Pool[0].transform.DOScale(new Vector3(0.75f, 0.75f, 1), 1.0f); // 생성될 재료 크기 키우기
        Pool[0].GetComponent<MiniGameObjCtrl>().isFire = true;
        Pool[0].GetComponent<BoxCollider2D>().enabled = true;
        mCurrentPool.Add(Pool[0]);                                      // 생성될 재료를 현재 진행중인 리스트에 추가
        Pool.RemoveAt(0);
        #region 재료 Pool의 개수에 따른 생성처리
        if (Pool.Count <= 0)
        {
            GameObject Temp = Instantiate(PrefapList[Random.Range(0, 12)]);      // Pool이 비었으면 새롭게 추가
            Temp.GetComponent<MiniGameObjCtrl>().MiniGameManagerInit(this);
            Temp.transform.position = PanFood.transform.position;
            Temp.GetComponent<BoxCollider2D>().enabled = false;
            Temp.GetComponent<Rigidbody2D>().gravityScale = 0.0f;
            Temp.transform.localScale = new Vector3(0.4f, 0.4f, 1);
            Temp.transform.eulerAngles = new Vector3(0, 0, 0);
            Pool.Add(Temp);
        }
        else
        {
            // Items returned from mCurrentPool still carry drop settings (gravity 1, collider on,
            // scale 0.75, any rotation), so they are reset here; the item stays hidden until
            // FoodActiveOn.
            Pool[0].transform.position = PanFood.transform.position;        // 재료가 생성될 위치 초기화
            Pool[0].GetComponent<BoxCollider2D>().enabled = false;
            Pool[0].GetComponent<Rigidbody2D>().gravityScale = 0.0f;        // 다음 재료의 중력 해제
            Pool[0].transform.localScale = new Vector3(0.4f, 0.4f, 1);
            Pool[0].transform.eulerAngles = new Vector3(0, 0, 0);
        }
        #endregion
        mCreateSize++;          // 쌓은 음식 개수 추가
        TextChange();

        // Example: after ten drops the speed is 4.5 + 10 × 0.25 = 7.0.
        GuideSpeed += 0.25f;    // 음식 생성할때마다 guide 속도 증가
        mCurrentTime = 0.0f;

        SoundMng.Instance.Play_Mini_Swing();
    }
    public void MiniGameEndButton()
    {
        FadeImg.gameObject.SetActive(true);
        // The cleanup runs only after the fade to black finishes, while PopUp is hidden at once
        // below.
        FadeImg.DOFade(1, 1.0f).OnComplete(() => {

            BurgerBrade.SetActive(false);

            #region 게임 내 다시 돌아왔을 때를 고려한 큐 리셋
        for (int i = 0; i < mCurrentPool.Count; i++)
        {
            mCurrentPool[i].SetActive(false);
            Pool.Add(mCurrentPool[i]);
        }
        // After the move above, Pool holds every ingredient, so this loop destroys them all before
        // the scene switch.
        for (int i = 0; i < Pool.Count; i++)
            Destroy(Pool[i].gameObject);

        System.GC.Collect();
        #endregion
        // 씬 전환 시간 딜레이를 위한 코루틴

        DataMng.Instance.CurrentGameMode = eGameMode.Home;
        SaveLoadMng.Instance.Save();
        Destroy(FoodMng.Instance.transform.parent.gameObject);
        StartCoroutine(LoadScene());

        });
        PopUp.SetActive(false);
    }
    /// <summary>
    /// Unity holds an async load at progress 0.9 while allowSceneActivation is false; the loop
    /// polls each frame and allows activation once that point is reached, after which isDone can
    /// become true.
    /// </summary>
    private IEnumerator LoadScene()
    {
        yield return null;
        AsyncOperation ChangeScene = SceneManager.LoadSceneAsync("GameScene");
        ChangeScene.allowSceneActivation = false;

        while (!ChangeScene.isDone)
        {
            yield return null;

            if (ChangeScene.progress >= 0.9f)
            {
                ChangeScene.allowSceneActivation = true;
            }
        }

    }
    /// <summary>
    /// Both branches turn the button off and clear MovieOn, so it acts once until ReStart sets
    /// MovieOn again; the ad is shown only when ShowMovieChek returns true.
    /// </summary>
    public void MovieReStart()
    {
        if (!MovieOn)
            return;
        if (UnityAdsMng.instance.ShowMovieChek())
        {
            UnityAdsMng.instance.ShowAd();
            MovieButton.sprite = MovieButtonImage_Off;
            MovieOn = false;
        }
        else
        {
            MovieButton.sprite = MovieButtonImage_Off;
            MovieOn = false;
        }
    }

    public void MovieBttInit()
    {
        if(!UnityAdsMng.instance.ShowMovieChek())
        {
            MovieButton.sprite = MovieButtonImage_Off;
            MovieOn = false;
        }
    }
    IEnumerator GameEndStart()   // 게임 종료 시 쌓인 높이만큼 카메라를 줌아웃한 뒤 팝업 표시
    {
        yield return new WaitForSeconds(1);
        // The camera starts at y 3.4 and MiniGameObjCtrl raises it as the stack grows, so EndY is
        // that climb; at y 9.4 the size tweens to 9 + 6 = 15 over three seconds.
        float EndY = GameCamera.transform.position.y - 3.4f;
        GameCamera.GetComponent<Camera>().DOOrthoSize(9 + EndY, 3.0f).OnComplete(() => {
            PopUp.SetActive(true);
            if(mCreateSize >= Clear)
            {
                MovieButton.sprite = MovieButtonImage_Off;
                MovieOn = false;
            }
            else
            {
                if(MovieOn == true)
                    MovieButton.sprite = MovieButtonImage_On;
                else
                    MovieButton.sprite = MovieButtonImage_Off;
            }
        });
    }
    IEnumerator ScreenShotProd()    // # 공유 하기를 눌렀을 시에 팝업이 사리지고 화면이 캡쳐됨. 왜냐? 캡쳐에 팝엄에 버튼이 마구 들어옴
    {
        PopUp.SetActive(false);
        yield return new WaitForEndOfFrame();
        cScreenShot.CaptureStart();
        yield return new WaitForEndOfFrame();
        ScreenShot.SetActive(true);
    }

    public void ScreenShot_Start()
    {
        // ScreenShot_End later re-enables the popup, and MiniGamePopUpTextCtrl checks this flag so
        // the win sound and reward are not repeated.
        IsFristScreenShot = true;
        StartCoroutine(ScreenShotProd());
    }
    public void ScreenShot_End()
    {
        PopUp.SetActive(true);
        ScreenShot.SetActive(false);
    }
    /// <summary>
    /// Replays the round in place: stacked items go back to the end of Pool, round state resets as
    /// in ReStart, and the GameEndStart zoom is undone; MovieOn, reward and Clear keep their
    /// values.
    /// </summary>
    public void MovieRewald()
    {
        BurgerBrade.SetActive(false);

        #region 게임 내 다시 돌아왔을 때를 고려한 큐 리셋
        for (int i = 0; i < mCurrentPool.Count; i++)
        {
            mCurrentPool[i].SetActive(false);
            Pool.Add(mCurrentPool[i]);
        }
        
        // Clearing the list keeps each object from being returned twice on the next replay.
        mCurrentPool.Clear();

        #endregion
        mCurrentTime = 0.0f;
        mCreateSize = 0;
        GuideSpeed = 4.5f;
        IsGameEnd = false;
        GameEnd = false;
        CreateOn = true;
        ScoreText.gameObject.SetActive(true);
        PopUp.SetActive(false);
        BurgerBrade.SetActive(false);
        IsFristScreenShot = false;
        GameCamera.GetComponent<Camera>().orthographicSize = 9;
        GameCamera.transform.position = new Vector3(0,3.4f,-15.5f);
        GameEndBar.transform.position = mGameEndBarFristPos;
        Guide.SetActive(true);
        Pool[0].SetActive(true);
        Pool[0].GetComponent<Rigidbody2D>().gravityScale = 0.0f;
        Pool[0].GetComponent<BoxCollider2D>().enabled = false;
        Pool[0].transform.localScale = new Vector3(0.4f , 0.4f , 1);
        TextChange();
    }

    public GameObject PanFood;
}

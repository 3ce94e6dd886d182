using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

// 맵마다 필드 위의 음식들을 관리한다
public class FoodMng : MonoBehaviour
{
    private static FoodMng _instance;

    public static FoodMng Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(FoodMng)) as FoodMng;
            }

            return _instance;
        }
    }

    public delegate void FoodEvent();
    public event FoodEvent FiverEvent;
    public event FoodEvent FiverEvent2;

    // 맵별 필드 위의 음식
    public List<GameObject>[] FoodCurrentList;

    // 맵별 음식 개수
    public int[] CurrentFoodSize;

    // 합성 가능 여부
    public bool isAddOn;

    public FiverCtrl Fiver;
    public AudioClip PopClip;

    private List<GameObject> mPool;     // 꺼둔 음식
    private FoodCtrl mDragFood;         // 끌고 있는 음식
    private AudioSource mMyAudio;

    void Awake()
    {
        mMyAudio = GetComponent<AudioSource>();
        mPool = new List<GameObject>();
        CurrentFoodSize = new int[6];
        FoodCurrentList = new List<GameObject>[6];
        for (int i = 0; i < 6; i++)
        {
            FoodCurrentList[i] = new List<GameObject>();
        }
        isAddOn = true;
    }

    void Start()
    {
        // 저장된 음식을 제자리에
        foreach (cFoodSave Save in SaveLoadMng.Instance.FoodLoad())
        {
            FoodCtrl Food = Place(Save.Map);
            Food.WantFood(Save.ID - 1);
            Food.Z_Fighting = ZFighting(Save.ID);
            Food.transform.position = new Vector3(Save.X, Save.Y, Food.Z_Fighting);
            Food.IsFirstJumping = true;
            Food.ReStartMoveUpdate();
        }

        for (int i = 0; i < 6; i++)
        {
            SpriteActive(i, i == DataMng.Instance.CurrentMapConverter());
        }

        EventMng.Instance.FoodSizeTextChange();

        if (DataMng.Instance.IsMagnet)
        {
            MagnetOn();
        }
    }

    void Update()
    {
        if (DataMng.Instance.CurrentGameMode != eGameMode.Home)
            return;

        Vector3 TouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            foreach (GameObject Food in FoodCurrentList[DataMng.Instance.CurrentMapConverter()])
            {
                FoodCtrl Ctrl = Food.GetComponent<FoodCtrl>();
                if (Ctrl.IsFirstJumping && !Ctrl.IsMagnetTarget && Food.GetComponent<BoxCollider2D>().OverlapPoint(TouchPos))
                {
                    mDragFood = Ctrl;
                    mDragFood.DoPause();
                    break;
                }
            }
        }

        if (mDragFood == null)
            return;

        mDragFood.transform.position = new Vector3(TouchPos.x, TouchPos.y, mDragFood.Z_Fighting);

        if (Input.GetMouseButtonUp(0))
        {
            mDragFood.DoReStart();
            mDragFood = null;
        }
    }

    // 믹서기에서 음식이 나온다
    public void pop()
    {
        FoodCtrl Food = Place(DataMng.Instance.CurrentMapConverter());
        Food.FirstJumpingAppear(ZFighting(Food.Data.ID));

        EventMng.Instance.FoodSizeTextChange();
        PopSound();
    }

    FoodCtrl Place(int MapIndex)
    {
        GameObject Food;
        if (mPool.Count > 0)
        {
            Food = mPool[0];
            mPool.RemoveAt(0);
            Food.SetActive(true);
        }
        else
        {
            Food = Instantiate(DataMng.Instance.FoodList[0], transform);
        }

        Show(Food, true);
        FoodCurrentList[MapIndex].Add(Food);
        CurrentFoodSize[MapIndex] = FoodCurrentList[MapIndex].Count;

        return Food.GetComponent<FoodCtrl>();
    }

    // 합쳐진 음식은 돌아오고 피버 게이지가 오른다
    public void Add(GameObject Food)
    {
        NoFiverAdd(Food);

        if (Fiver.FiverValueUp())
        {
            FiverEvent();
        }
    }

    public void NoFiverAdd(GameObject Food)
    {
        for (int i = 0; i < FoodCurrentList.Length; i++)
        {
            if (FoodCurrentList[i].Remove(Food))
                CurrentFoodSize[i] = FoodCurrentList[i].Count;
        }

        Food.SetActive(false);
        mPool.Add(Food);

        EventMng.Instance.FoodSizeTextChange();
    }

    public void SpriteActive(bool isTrue)
    {
        SpriteActive(DataMng.Instance.CurrentMapConverter(), isTrue);
    }

    void SpriteActive(int MapIndex, bool isTrue)
    {
        foreach (GameObject Food in FoodCurrentList[MapIndex])
        {
            Show(Food, isTrue);
        }
    }

    void Show(GameObject Food, bool isTrue)
    {
        Food.GetComponent<SpriteRenderer>().enabled = isTrue;
        Food.GetComponent<FoodCtrl>().Shadow.GetComponent<SpriteRenderer>().enabled = isTrue;
        Food.GetComponent<BoxCollider2D>().enabled = isTrue;
    }

    public void PopSound()
    {
        mMyAudio.PlayOneShot(PopClip);
    }

    // 높은 음식일수록 앞에 그린다
    public float ZFighting(int Id)
    {
        return -0.01f * Id;
    }

    //==========================================//

    public void FiverStart()
    {
        Fiver.FiverStart();
        FiverEvent();
    }

    public void MoveReStart()
    {
        FiverEvent2();
    }

    //==========================================//

    public void MagnetOn()
    {
        StartCoroutine(MagnetUpdate());
    }

    // 자석이 켜져 있는 동안 같은 음식 둘을 끌어와 합친다
    IEnumerator MagnetUpdate()
    {
        WaitForSeconds Delay = new WaitForSeconds(0.5f);

        while (DataMng.Instance.IsMagnet)
        {
            FoodCtrl[] Pair = FindPair();

            if (Pair != null)
            {
                Vector3 Center = EventMng.Instance.Magnet.MagnetCenter.transform.position;

                Pair[0].DoPause();
                Pair[0].IsMagnetTarget = true;
                Pair[1].IsMagnetOn();

                Pair[0].transform.DOMove(new Vector3(Center.x, Center.y, Pair[0].Z_Fighting), 0.5f);
                Pair[1].transform.DOMove(new Vector3(Center.x, Center.y, Pair[1].Z_Fighting), 0.5f);

                yield return Delay;

                if (Pair[0].gameObject.activeSelf && Pair[1].gameObject.activeSelf)
                {
                    Pair[1].Push();
                    Pair[0].Upgrade();
                }
            }

            yield return Delay;
        }
    }

    FoodCtrl[] FindPair()
    {
        List<GameObject> List = FoodCurrentList[DataMng.Instance.CurrentMapConverter()];

        for (int i = 0; i < List.Count; i++)
        {
            FoodCtrl First = List[i].GetComponent<FoodCtrl>();

            for (int j = i + 1; j < List.Count; j++)
            {
                FoodCtrl Second = List[j].GetComponent<FoodCtrl>();

                if (First.Data.ID == Second.Data.ID && First.Data.ID != 63 && First.IsFirstJumping && Second.IsFirstJumping
                    && !First.IsMagnetTarget && !Second.IsMagnetTarget && First != mDragFood && Second != mDragFood)
                {
                    return new FoodCtrl[] { First, Second };
                }
            }
        }

        return null;
    }
}

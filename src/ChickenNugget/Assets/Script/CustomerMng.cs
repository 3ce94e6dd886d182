/*
 * Runs the two customers of the home screen. Start spawns two customers and two money objects and
 * launches SwapEvent, a loop that picks a random food from the current map, pays its price and
 * swaps which customer is in front. The loop's enumerator is kept so FestivalDifficultStart and
 * the DifficultEventOff handler can stop that exact instance, reset the roles and start a new one.
 * FestivalStart opens a 60-second countdown and tallies sales against the festival fee, with most
 * state held in the DataMng and EventMng singletons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class CustomerMng : MonoBehaviour
{
    public GameObject Customer;
    public GameObject Money;

    private GameObject[] mCustomerList;

    /// <summary>
    /// CustomerSwap exchanges these entries after each serve, so the roles of index 0 and 1
    /// alternate, and after an odd number of swaps index 0 holds mCustomerList[1]'s controller.
    /// </summary>
    private CustomerCtrl[] mCustomerCtrl;

    public GameObject[] MoneyList;


    /// <summary>
    /// StopCoroutine needs this same instance, so each restart stores the new enumerator here
    /// before starting it.
    /// </summary>
    private IEnumerator mSwapEvent;

    public Text FestivalTime;
    public Text FestivalPrice;

    /// <summary>
    /// Net festival result: it starts at minus the map's fee and grows by each sale price while
    /// IsFestival is set.
    /// </summary>
    float FestivalMoney;

    void Start()
    {
        mCustomerList = new GameObject[2];
        mCustomerCtrl = new CustomerCtrl[2];
        MoneyList = new GameObject[2];


        mCustomerList[0] = Instantiate(Customer);
        mCustomerList[1] = Instantiate(Customer);
        MoneyList[0] = Instantiate(Money);
        MoneyList[1] = Instantiate(Money);



        mCustomerCtrl[0] = mCustomerList[0].GetComponent<CustomerCtrl>();
        mCustomerCtrl[1] = mCustomerList[1].GetComponent<CustomerCtrl>();

        mCustomerCtrl[0].SpriteChange(0);
        mCustomerCtrl[1].SpriteChange(1);


        // Disabling and then re-enabling each customer runs the OnDisable and OnEnable callbacks
        // of its components again, after SpriteChange.
        mCustomerCtrl[0].gameObject.SetActive(false);
        mCustomerCtrl[1].gameObject.SetActive(false);
         mCustomerCtrl[0].gameObject.SetActive(true);
        mCustomerCtrl[1].gameObject.SetActive(true);

        EventMng.Instance.DifficultEventOff += DifficultEventOff;

        mSwapEvent = SwapEvent();

        StartCoroutine(mSwapEvent);

        // A saved food number is kept only inside [CurrentMap, CurrentMap + 9); for example, with
        // (int)CurrentMap = 10, the numbers 10 to 18 are kept and 19 is reset to 10.
        if (DataMng.Instance.IsDifficult)
        {
            EventMng.Instance.DifficulLoad();
            mCustomerList[1].GetComponent<CustomerCtrl>().SpriteImgChange();
            if (DataMng.Instance.DifficultFoodNumber < (int)DataMng.Instance.CurrentMap + 9 && DataMng.Instance.DifficultFoodNumber >= (int)DataMng.Instance.CurrentMap)
            {
                mCustomerList[0].GetComponent<CustomerCtrl>().DifficultLoadDelay(DataMng.Instance.DifficultFoodNumber);
                mCustomerList[1].GetComponent<CustomerCtrl>().DifficultLoadPostion();
            }
            else
            {
                mCustomerList[0].GetComponent<CustomerCtrl>().DifficultLoadDelay((int)DataMng.Instance.CurrentMap);
                mCustomerList[1].GetComponent<CustomerCtrl>().DifficultLoadPostion();
                DataMng.Instance.DifficultFoodNumber = (int)DataMng.Instance.CurrentMap;
            }
        }
    }

    /// <summary>
    /// IsDifficult is set again on every frame, so it stays true for the whole countdown;
    /// afterwards the festival UI is hidden and the festival and difficulty flags are cleared.
    /// </summary>
    IEnumerator FestivalCustomerDifficultTime()
    {
        float CurrentTime = 60;
        SoundMng.Instance.Pause_HomeBgm();
        FestivalPrice.gameObject.SetActive(true);
        FestivalTime.gameObject.SetActive(true);


        while(true)
        {
            DataMng.Instance.IsDifficult = true;
            CurrentTime -=Time.deltaTime;


            FestivalTime.text = CurrentTime.ToString("0.00");

            if(CurrentTime <= 0)
            {
                break;
            }
            yield return null;
        }

        FestivalTime.gameObject.SetActive(false);
        FestivalPrice.gameObject.SetActive(false);
        DataMng.Instance.IsFestival = false;
        EventMng.Instance.GranfartehrCoolTimeStart();
        EventMng.Instance.IsGranfaterOn = false;

        // DifficultOff runs only while the difficulty image is shown, and it must run before
        // isDifficultImage is cleared below.
        if (DataMng.Instance.isDifficultImage)
        {
            EventMng.Instance.DifficultOff();
        }
        DataMng.Instance.IsDifficult = false;
        DataMng.Instance.isDifficultImage = false;


        DataMng.Instance.FestivalBackGround.SetActive(false);
        SoundMng.Instance.Play_HomeBgm();
    }



    /// <summary>
    /// The fee is made negative before any sale, and isDifficultImage is cleared last so the
    /// restarted SwapEvent does not skip its turns.
    /// </summary>
    public void FestivalStart()
    {
        FestivalMoney = -DataMng.Instance.FestivalPrice[DataMng.Instance.CurrentMapConverter()];
        FestivalPrice.text = FestivalMoney.ToString();
        StartCoroutine(FestivalCustomerDifficultTime());
        FestivalDifficultStart();
        DataMng.Instance.isDifficultImage = false;
    }

    /// <summary>
    /// A served turn waits half of CustomerTime twice, so one cycle takes CustomerTime. A turn is
    /// skipped while isDifficultImage is set, or when the map has no food or the mode is not Home.
    /// </summary>
    IEnumerator SwapEvent()
    {
        while (true)
        {

            yield return new WaitForSeconds(DataMng.Instance.CustomerTime * 0.5f);
        
            yield return EventMng.Instance.isEvent();

            if (DataMng.Instance.isDifficultImage)
            {
                continue;
            }
            // With int bounds Random.Range excludes the maximum, so the index is 0..Count-1; an
            // empty list gives 0, but the check below skips that turn.
            int TempIndex = Random.Range(0, FoodMng.Instance.FoodCurrentList[DataMng.Instance.CurrentMapConverter()].Count);


            if (FoodMng.Instance.FoodCurrentList[DataMng.Instance.CurrentMapConverter()].Count > 0 && DataMng.Instance.CurrentGameMode == eGameMode.Home)

            {
                int count = 0;
                GameObject Tempobj=null;
                foreach (var item in FoodMng.Instance.FoodCurrentList[DataMng.Instance.CurrentMapConverter()])
                {
                    if (count == TempIndex)
                    {
                        Tempobj = item;
                        break;
                    }
                    count++;
                }

                mCustomerCtrl[1].HappayImage();

                yield return new WaitForSeconds(DataMng.Instance.CustomerTime * 0.5f);
                Customer_Pick_MoneyUp(new Vector3(0.75f, 2.66f, 0),  Tempobj.GetComponent<FoodCtrl>().Data.Price,0);


                mCustomerCtrl[0].Active(true);
                mCustomerCtrl[1].Active(false);


                // After the swap, the customer that was just activated becomes index 1, so on the
                // next turn it shows the happy face and pays.
                CustomerSwap();
               

                if (DataMng.Instance.IsCustomerFoodTalk)
                {
                     mCustomerCtrl[0].NomalImage();
                     mCustomerCtrl[1].NomalImage();
                }

              
            }
        }
    }

    /// <summary>
    /// Example: a fee of 500 shows -500, a 300 sale then shows "-200", and a later 800 sale shows
    /// "+600"; exactly 0 shows "0". The floating text and effect appear even when no festival is
    /// running.
    /// </summary>
    public void Customer_Pick_MoneyUp(Vector3 Pos,int Price,int index)
    {
        if (DataMng.Instance.IsFestival)
        {
            FestivalMoney +=Price;
            
            if (FestivalMoney > 0)
            {
                FestivalPrice.text ="+"+ FestivalMoney.ToString();
            }
            else
            {
                FestivalPrice.text = FestivalMoney.ToString();
            }
        }
        EventMng.Instance.MoneyUpTextChange(Price,Pos);
        DataMng.Instance.EffectMng.PoP(1,Pos,Price);
    }

    void CustomerSwap()
    {
        CustomerCtrl Temp = mCustomerCtrl[0];
        mCustomerCtrl[0] = mCustomerCtrl[1];
        mCustomerCtrl[1] = Temp;

    }

    /// <summary>
    /// Both entries of every array are touched, so the swapped order of mCustomerCtrl does not
    /// matter here.
    /// </summary>
    public void SpriteActive(bool isTrue)
    {
        mCustomerList[0].GetComponent<SpriteRenderer>().enabled = isTrue;
        mCustomerList[1].GetComponent<SpriteRenderer>().enabled = isTrue;
        mCustomerCtrl[0].DifficultActive(isTrue);
        mCustomerCtrl[1].DifficultActive(isTrue);

        EventMng.Instance.DifficultTalkActive(isTrue);

        MoneyList[0].GetComponent<SpriteRenderer>().enabled = isTrue;
        MoneyList[1].GetComponent<SpriteRenderer>().enabled = isTrue;
    }

    public void DifficultEventOff()
    {

        StartCoroutine(DifficultEventOff_Start());
    }

    public void ErrorDifficultPath()
    {
        DataMng.Instance.DifficultFoodNumber = (int)DataMng.Instance.CurrentMap;
        mCustomerCtrl[0].ErrorDifficultPath(DataMng.Instance.DifficultFoodNumber);
        mCustomerCtrl[1].ErrorDifficultPath(DataMng.Instance.DifficultFoodNumber);
    }

    public void FestivalDifficultStart()
    {
        StopCoroutine(mSwapEvent);
        DataMng.Instance.IsCustomerFoodTalk = false;
        mCustomerCtrl[0].Active(true);
        mCustomerCtrl[1].Active(false);


        CustomerSwap();

        mSwapEvent = SwapEvent();

        StartCoroutine(mSwapEvent);
    }

    /// <summary>
    /// The running loop stops before the delay, so no turn is served during the wait.
    /// </summary>
    IEnumerator DifficultEventOff_Start()
    {

        StopCoroutine(mSwapEvent);

        yield return new WaitForSeconds(DataMng.Instance.CustomerTime * 0.5f);

        DataMng.Instance.IsCustomerFoodTalk = false;
        mCustomerCtrl[0].Active(true);
        mCustomerCtrl[1].Active(false);


        CustomerSwap();

        mSwapEvent = SwapEvent();

        StartCoroutine(mSwapEvent);

    }



}

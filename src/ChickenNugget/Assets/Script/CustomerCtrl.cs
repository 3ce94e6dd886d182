/*
 * Moves one queued customer sprite between a front and a back spot, and turns the front one into a
 * difficult customer who asks for one food. DataMng holds the shared state: isDifficultImage marks
 * that a request is showing, so no second one starts; DifficultFoodNumber stores the wanted food;
 * and IsDifficultTalking is true for four seconds after a request appears. Active clears the
 * request when the customer leaves, and DifficultLoadDelay and DifficultLoadPostion restore it
 * when play continues.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

// 줄 서 있는 손님 : 1번이 주문하는 앞자리, 0번이 기다리는 뒷자리
public class CustomerCtrl : MonoBehaviour
{
    public Vector3 FrontPos;    // 주문 받는 자리
    public Vector3 BackPos;     // 기다리는 자리

    SpriteRenderer mMySpriteRenderer;
    int mImageNumber;
    bool mIsFront;
    bool mIsDifficult;

    void Awake()
    {
        mMySpriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // 플레이 중에 난이도 손님이 켜지면 앞 손님이 찾은 음식 하나를 원한다
        if (mIsFront && !mIsDifficult && DataMng.Instance.IsDifficult && !DataMng.Instance.isDifficultImage && DataMng.Instance.CurrentMap != eMap.Max)
        {
            // Example: a map value of 2 and FindFoodNumber 15 give Min(15, 10) = 10, so foods 2 to
            // 10; with FindFoodNumber 1 the Max keeps the range at just 2. The +1 is needed
            // because integer Random.Range excludes its upper bound.
            int MinFood = (int)DataMng.Instance.CurrentMap;
            int MaxFood = Mathf.Max(MinFood, Mathf.Min(DataMng.Instance.FindFoodNumber, MinFood + 8));

            DifficultStart(Random.Range(MinFood, MaxFood + 1));
        }
    }

    public void SpriteChange(int Number)
    {
        mIsFront = Number == 1;
        transform.position = mIsFront ? FrontPos : BackPos;
        SpriteImgChange();
    }

    // 새로운 손님
    public void SpriteImgChange()
    {
        // The same index picks from CustomerImageList here and from CustomerHappayImageList in
        // HappayImage.
        mImageNumber = Random.Range(0, DataMng.Instance.CustomerHappayImageList.Count);
        mMySpriteRenderer.sprite = DataMng.Instance.CustomerImageList[mImageNumber];
    }

    public void HappayImage()
    {
        if (mIsDifficult)
            mMySpriteRenderer.sprite = DataMng.Instance.CustomerDifficultHappayImageList[DataMng.Instance.CurrentMapConverter()];
        else
            mMySpriteRenderer.sprite = DataMng.Instance.CustomerHappayImageList[mImageNumber];
    }

    public void NomalImage()
    {
        if (mIsDifficult)
            mMySpriteRenderer.sprite = DataMng.Instance.CustomerImageList[DataMng.Instance.DifficulCustomer[DataMng.Instance.CurrentMapConverter()]];
        else
            mMySpriteRenderer.sprite = DataMng.Instance.CustomerImageList[mImageNumber];
    }

    // true : 앞자리로 온다, false : 떠나고 새 손님이 뒤에 선다
    public void Active(bool IsFront)
    {
        if (mIsDifficult)
        {
            // Clearing the shared flag lets Update start a new request for the next front
            // customer.
            mIsDifficult = false;
            DataMng.Instance.isDifficultImage = false;
            DataMng.Instance.CustomerTalk3.SetActive(false);
        }

        mIsFront = IsFront;

        // Only a leaving customer gets a new look; the one stepping forward keeps its sprite.
        if (!IsFront)
            SpriteImgChange();

        transform.DOMove(IsFront ? FrontPos : BackPos, 0.5f);
    }

    public void DifficultActive(bool IsTrue)
    {
        if (mIsDifficult)
            DataMng.Instance.CustomerTalk3.GetComponent<CustomerFoodSizePath>().FoodSprite.GetComponent<SpriteRenderer>().enabled = IsTrue;
    }

    // 이어하기 : 난이도 손님이 다시 앞으로 온다
    public void DifficultLoadDelay(int Food)
    {
        mIsFront = true;
        // Set before the half-second wait so Update cannot start a random request while the
        // customer walks forward.
        mIsDifficult = true;
        DataMng.Instance.isDifficultImage = true;

        StartCoroutine(DifficultDelay(Food));
    }

    IEnumerator DifficultDelay(int Food)
    {
        transform.DOMove(FrontPos, 0.5f);

        yield return new WaitForSeconds(0.5f);

        DifficultStart(Food);
    }

    public void DifficultLoadPostion()
    {
        mIsFront = false;
        transform.position = BackPos;
    }

    // 원하는 음식이 바뀜
    public void ErrorDifficultPath(int Food)
    {
        // Food numbers start at 1, so food 1 is FoodList[0].
        if (mIsDifficult)
            DataMng.Instance.CustomerTalk3.GetComponent<CustomerFoodSizePath>().FoodSpriteChange(DataMng.Instance.FoodList[Food - 1].GetComponent<FoodCtrl>().Data.mFoodimg);
    }

    void DifficultStart(int Food)
    {
        mIsDifficult = true;
        DataMng.Instance.isDifficultImage = true;
        DataMng.Instance.DifficultFoodNumber = Food;

        NomalImage();

        DataMng.Instance.CustomerTalk3.SetActive(true);
        ErrorDifficultPath(Food);

        DataMng.Instance.CustomerTalk.SetActive(true);
        StartCoroutine(DifficultTalking());
    }

    // 몬델레어즈가 말하는 동안은 음식을 받지 않는다
    IEnumerator DifficultTalking()
    {
        DataMng.Instance.IsDifficultTalking = true;

        yield return new WaitForSeconds(4);

        DataMng.Instance.IsDifficultTalking = false;
    }
}

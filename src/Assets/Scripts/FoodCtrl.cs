/*
 * This drives one pooled food item: on enable it takes its data from DataMng.FoodList, and after
 * an entry jump it wanders in small steps until it is dragged, dropped, merged or handed back to
 * FoodMng. Dropping it onto another food with the same ID merges them: the other one goes back to
 * FoodMng, and this one takes the data of the FoodList entry at its ID, which can advance the
 * stage. The mTouch phase and the misJumping and IsFirstJumping flags gate the wander loop.
 * FoodMng's FiverEvent hooks swap that loop for a side-to-side hop while DataMng.FiverOn is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FoodCtrl : MonoBehaviour
{
    /// <summary>
    /// Taken from a template in DataMng.FoodList. Sprite, collider size, sort order, scale, shadow
    /// and animation state are re-applied from it whenever it changes.
    /// </summary>
    public Food Data;

    Vector3 mMovePosition = new Vector3(0, 0, 0);

    SpriteRenderer mMySpriteRenderer;
    BoxCollider2D mMyBoxCollider;
    WaitForSeconds mMyCoroutineTime;
    WaitForEndOfFrame mMyCoroutineDelay;

    /// <summary>
    /// The running loops are kept so StopCoroutine can target them. They are rebuilt before a
    /// restart because a stopped enumerator would resume where it stopped instead of from its
    /// start.
    /// </summary>
    IEnumerator mMyMoveUpdate;
    IEnumerator mMyFiverUpdate;

    Tween mFoodMoving;
    Tween mFoodScale;

    /// <summary>
    /// Used as a state flag, not a live touch: Canceled lets the wander loop move, Moved marks a
    /// drag or magnet hold, and Ended opens the short merge window after a drop.
    /// </summary>
    TouchPhase mTouch;
    /// <summary>
    /// True while a return move or jump is in flight; the wander loop issues no new move meanwhile.
    /// </summary>
    bool misJumping;

    public bool IsFirstJumping;
    public bool IsMagnetTarget;

    public Transform Shadow;
    /// <summary>
    /// Position recorded by DoPause when a drag starts; WallJumpingAppear moves the food back here.
    /// </summary>
    Vector3 mTouchPos;

    Animator mAni;

    /// <summary>
    /// The z coordinate given to every move target; after a merge it is taken again from
    /// FoodMng.ZFighting for the new ID.
    /// </summary>
    public float Z_Fighting;

    private void Awake()
    {
        mMySpriteRenderer = GetComponent<SpriteRenderer>();
        mMyBoxCollider = GetComponent<BoxCollider2D>();
        mMyCoroutineTime = new WaitForSeconds(2f);
        mMyCoroutineDelay = new WaitForEndOfFrame();

        mMyMoveUpdate = MoveUpdate();
        mMyFiverUpdate = MoveRote();

        mAni = GetComponent<Animator>();

        transform.position = new Vector3(0, -2.7f, 0);

        // These subscriptions last for the object's whole lifetime, so inactive pooled foods still
        // receive the events, which is why both handlers check activeSelf.
        FoodMng.Instance.FiverEvent += OldFoodFiverOn;
        FoodMng.Instance.FiverEvent2 += ReStartMoveUpdate;
    }

    private void OnEnable()
    {
        mTouch = TouchPhase.Canceled;
        misJumping = false;
        IsMagnetTarget = false;
        IsFirstJumping = false;
        // Random.Range(0, 100) gives 0 to 99, so FoodMutation acts as a percentage. With
        // FoodMutation 10, values 0 to 9 take the FoodList entry at the CurrentMap index, and the
        // other ninety take the entry one below it.
        int a = Random.Range(0, 100);
        if (a < DataMng.Instance.FoodMutation)
        {
            Data = DataMng.Instance.FoodList[(int)DataMng.Instance.CurrentMap].GetComponent<FoodCtrl>().Data;
        }
        else
        {
            Data = DataMng.Instance.FoodList[(int)DataMng.Instance.CurrentMap - 1].GetComponent<FoodCtrl>().Data;
        }

        mMySpriteRenderer.sprite = Data.mFoodimg;
        mMyBoxCollider.size = Data.Colider.size;

        mMySpriteRenderer.sortingOrder = Data.LayerNumber;

        transform.localScale = Data.LocalSacle;

        Shadow.localPosition = Data.ShadowPos;
        Shadow.localScale = Data.ShadowSize;
        mAni.Play(Data.ID.ToString());


    }
    /// <summary>
    /// Replaces the data with FoodList[Id] and re-applies the visuals, leaving movement and flags
    /// untouched.
    /// </summary>
    public void WantFood(int Id)
    {
        Data = DataMng.Instance.FoodList[Id].GetComponent<FoodCtrl>().Data;

        mMySpriteRenderer.sprite = Data.mFoodimg;
        mMyBoxCollider.size = Data.Colider.size;

        mMySpriteRenderer.sortingOrder = Data.LayerNumber;

        transform.localScale = Data.LocalSacle;

        Shadow.localPosition = Data.ShadowPos;
        Shadow.localScale = Data.ShadowSize;
        mAni.Play(Data.ID.ToString());
    }

    /// <summary>
    /// Jumps from (0, -2.7) to a random spot with x in -1.5..1.5 and y in -3..0.6, rerolling spots
    /// that isMove rejects. On landing, if the object is still active, wandering starts, or the
    /// fever hop starts instead when fever is already on.
    /// </summary>
    public void FirstJumpingAppear(float Z)
    {
        Z_Fighting = Z;
        transform.position = new Vector3(0, -2.7f, 0);
        Vector3 TempVec = new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-3f, 0.6f), Z_Fighting);
        while (isMove(TempVec) && TempVec.y < 0.6f)
        {
            TempVec = new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-3f, 0.6f), Z_Fighting);
        }

        mFoodMoving = transform.DOJump(TempVec, 3, 1, 1f).OnComplete(delegate ()
        {
            if (gameObject.activeSelf)
            {
                if (!DataMng.Instance.FiverOn)
                {
                    StartCoroutine(mMyMoveUpdate);
                }
                else
                {
                    OldFoodFiverOn();
                }

                IsFirstJumping = true;
            }

        });
    }

    /// <summary>
    /// Moves a dropped food back to its pickup position over one second. If it was a magnet target,
    /// the magnet flags are cleared on arrival and wandering restarts.
    /// </summary>
    public void WallJumpingAppear()
    {
        misJumping = true;
        FoodMng.Instance.PopSound();
        mFoodMoving.Kill();
        mFoodMoving = transform.DOMove(new Vector3(mTouchPos.x, mTouchPos.y, Z_Fighting), 1).OnComplete(delegate ()
        {
            misJumping = false;
            if (IsMagnetTarget)
            {
                IsMagnetTarget = false;
                IsFirstJumping = true;
                mTouch = TouchPhase.Canceled;
                ReStartMoveUpdate();
            }

        });
    }
    /// <summary>
    /// Like WallJumpingAppear, but it jumps to a new random spot outside the isMove zone instead of
    /// the pickup position.
    /// </summary>
    public void WallJumpingAppearOriginal()
    {
        misJumping = true;
        FoodMng.Instance.PopSound();
        mFoodMoving.Kill();


        Vector3 TempVec = new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-3f, 0.6f), Z_Fighting);
        while (isMove(TempVec))
        {
            TempVec = new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-3f, 0.6f), Z_Fighting);
        }

        mFoodMoving = transform.DOJump(TempVec, 3, 1, 1f).OnComplete(delegate ()
        {
            misJumping = false;
            if (IsMagnetTarget)
            {
                IsMagnetTarget = false;
                IsFirstJumping = true;
                mTouch = TouchPhase.Canceled;
                ReStartMoveUpdate();
            }

        });
    }

    public void StartDust()
    {
        StartCoroutine(ComeBackHome());
    }

    /// <summary>
    /// Waits until the game mode is Home and the entry jump has finished, then plays the mix effect
    /// once at the food.
    /// </summary>
    IEnumerator ComeBackHome()
    {
        while (DataMng.Instance.CurrentGameMode != eGameMode.Home)
        {
            yield return null;
        }
        while (!IsFirstJumping)
        {
            yield return null;
        }
        // The effect sits half the x scale right of the food and 0.6 below it; at an x scale of
        // 0.8 that is 0.4 to the right.
        DataMng.Instance.EffectMng.Effect_FoodMix(new Vector3(transform.position.x + (transform.localScale.x * 0.5f), transform.position.y - 0.6f, 0));
    }
    #region[FoodMoveUpdate]
    /// <summary>
    /// Wander loop. It waits up to three seconds for the entry jump and then forces IsFirstJumping.
    /// After that, every two seconds it nudges the food by up to 0.2 on each axis, but only when
    /// the food is idle, not jumping, the mode is Home, and the ID lies in the nine IDs starting at
    /// the CurrentMap value.
    /// </summary>
    IEnumerator MoveUpdate()
    {
        float TempTime = 0;
        while (!IsFirstJumping)
        {
            TempTime += Time.deltaTime;
            if (TempTime >= 3)
            {
                IsFirstJumping = true;
                break;
            }
            yield return null;
        }

        while (true)
        {
            yield return mMyCoroutineTime;
            if (mTouch == TouchPhase.Canceled && !misJumping && DataMng.Instance.CurrentGameMode == eGameMode.Home)
            {
                int TempNum = (int)DataMng.Instance.CurrentMap;

                // For example, with CurrentMap casting to 10, IDs 10 to 18 wander and any other ID
                // stays still.
                if (Data.ID >= TempNum && Data.ID < TempNum + 9)
                {
                    mMovePosition = new Vector3(transform.position.x + Random.Range(-0.2f, 0.2f),
                    transform.position.y + Random.Range(-0.2f, 0.2f), Z_Fighting);

                    // After eleven rejected rerolls the loop gives up: it rebuilds its own
                    // enumerator and replays the entry jump, which starts wandering again on
                    // landing.
                    int ErrorDefence = 0;
                    while (isMove(mMovePosition))
                    {
                        mMovePosition = new Vector3(transform.position.x + Random.Range(-0.2f, 0.2f),
                                        transform.position.y + Random.Range(-0.2f, 0.2f), Z_Fighting);
                        ErrorDefence += 1;
                        if (ErrorDefence > 10)
                        {
                            IsFirstJumping = false;
                            mMyMoveUpdate = MoveUpdate();
                            FirstJumpingAppear(Z_Fighting);
                            yield break;
                        }
                    }



                    // The target is clamped to x -1.5..1.5 and y -3..0.7 after the isMove check.
                    if (mMovePosition.x > 1.5f)
                    {
                        mMovePosition.x = 1.5f;
                    }
                    else if (mMovePosition.x < -1.5f)
                    {
                        mMovePosition.x = -1.5f;
                    }
                    if (mMovePosition.y > 0.7f)
                    {
                        mMovePosition.y = 0.7f;
                    }
                    else if (mMovePosition.y < -3f)
                    {
                        mMovePosition.y = -3f;
                    }
                    // The two-second move fills the two-second wait, while the scale dips by 0.02
                    // for one second and returns over the next.
                    mFoodMoving = transform.DOMove(mMovePosition, 2);
                    mFoodScale = transform.DOScale(new Vector3(Data.LocalSacle.x - 0.02f, Data.LocalSacle.y - 0.02f, 1), 1).OnComplete(delegate ()
                     {
                         mFoodScale = transform.DOScale(new Vector3(Data.LocalSacle.x, Data.LocalSacle.y, 1), 1);
                     });
                }


            }
        }
    }

    /// <summary>
    /// Fever handler: stops wandering and any earlier hop loop, then starts a fresh MoveRote.
    /// </summary>
    public void OldFoodFiverOn()
    {
        if (gameObject.activeSelf)
        {
            StopCoroutine(mMyMoveUpdate);
            StopCoroutine(mMyFiverUpdate);
            mMyFiverUpdate = MoveRote();
            StartCoroutine(mMyFiverUpdate);
        }
    }

    /// <summary>
    /// The counterpart of OldFoodFiverOn: it stops the hop and starts a fresh wander loop.
    /// </summary>
    public void ReStartMoveUpdate()
    {
        if (gameObject.activeSelf)
        {
            StopCoroutine(mMyMoveUpdate);
            StopCoroutine(mMyFiverUpdate);
            mMyMoveUpdate = MoveUpdate();
            StartCoroutine(mMyMoveUpdate);
        }
    }
    #endregion


    /// <summary>
    /// Waits for the entry jump, then hops 0.1 units alternately right and left every 0.4 seconds,
    /// each hop lasting 0.35 seconds, until FiverOn clears. The first direction is random.
    /// </summary>
    IEnumerator MoveRote()
    {
        while (!IsFirstJumping)
        {
            yield return null;
        }
        mFoodMoving.Kill();

        bool Right = false;

        switch (Random.Range(0, 2))
        {
            case 0:
                Right = false;
                break;

            case 1:
                Right = true;
                break;
        }

        float mTime = 0.35f;
        WaitForSeconds TempTime = new WaitForSeconds(0.4f);
        while (DataMng.Instance.FiverOn)
        {
            if (Right)
            {
                transform.DOJump(transform.position + (Vector3.right * 0.1f), 0.2f, 1, mTime);
                Right = false;
            }
            else
            {
                transform.DOJump(transform.position + (Vector3.left * 0.1f), 0.2f, 1, mTime);
                Right = true;
            }
            yield return TempTime;

        }
    }


    #region[TouchUp]
    /// <summary>
    /// Only in the Ended window after this food is dropped does it absorb an overlapping food with
    /// the same ID. FoodMng.isAddOn is consumed here, so one drop merges at most once until
    /// TouchEnd sets it again.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (mTouch == TouchPhase.Ended)
        {
            if (collision.transform.CompareTag("Food"))
            {
                if (FoodMng.Instance.isAddOn)
                {
                    if (collision.transform.GetComponent<FoodCtrl>().Data.ID == Data.ID)
                    {
                        // A food with ID 63 never merges.
                        if (Data.ID == 63)
                        {

                            return;
                        }

                        // During a festival, DifficulPush is used, which also moves the absorbed
                        // food back to (0, -2.7); otherwise Push is used.
                        if (DataMng.Instance.IsFestival == false)
                        {
                            collision.transform.GetComponent<FoodCtrl>().Push();
                        }
                        else
                        {
                            collision.transform.GetComponent<FoodCtrl>().DifficulPush();
                        }
                        Upgrade();

                        FoodMng.Instance.isAddOn = false;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Stops all movement, clears the flags and hands the object to FoodMng.Add.
    /// </summary>
    public void Push()
    {
        StopCoroutine(mMyMoveUpdate);
        StopCoroutine(mMyFiverUpdate);
        mFoodMoving.Kill();
        mTouch = TouchPhase.Canceled;
        IsFirstJumping = false;
        IsMagnetTarget = false;
        misJumping = false;
        FoodMng.Instance.Add(gameObject);
    }
    public void DifficulPush()
    {
        StopCoroutine(mMyMoveUpdate);
        StopCoroutine(mMyFiverUpdate);
        mFoodMoving.Kill();
        mTouch = TouchPhase.Canceled;
        IsFirstJumping = false;
        IsMagnetTarget = false;
        misJumping = false;
        transform.position = new Vector3(0, -2.7f, 0);
        FoodMng.Instance.NoFiverAdd(gameObject);
    }

    public void Upgrade()
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(UpgradeCo());
        }
    }

    /// <summary>
    /// Turns this food into the FoodList entry at its current ID. Sprite, collider and sort order
    /// change at once; scale, z, shadow and animation change after the end of the frame, once the
    /// pulse tween has been killed.
    /// </summary>
    IEnumerator UpgradeCo()
    {
        DataMng.Instance.EffectMng.Effect_FoodMix(new Vector3(transform.position.x + (transform.localScale.x * 0.5f), transform.position.y - 0.6f, 0));
        Data = DataMng.Instance.FoodList[Data.ID].GetComponent<FoodCtrl>().Data;

        mMySpriteRenderer.sprite = Data.mFoodimg;
        mMyBoxCollider.size = Data.Colider.size;

        mMySpriteRenderer.sortingOrder = Data.LayerNumber;

        StopCoroutine(mMyMoveUpdate);
        mFoodScale.Kill();

        yield return mMyCoroutineDelay;
        transform.localScale = Data.LocalSacle;
        Z_Fighting = FoodMng.Instance.ZFighting(Data.ID);
        Shadow.localPosition = Data.ShadowPos;
        Shadow.localScale = Data.ShadowSize;
        mAni.Play(Data.ID.ToString());


        // A pop-up is raised for the new ID whenever it is above DataMng.FindFoodNumber.
        if (Data.ID > DataMng.Instance.FindFoodNumber)
        {
            EventMng.Instance.PopUp(Data.ID);
        }

        // && binds tighter than ||. Reaching the ID nine above CurrentMap (unless the map is
        // eMap.Max), or reaching ID 46 while FindFrom[5] is false, removes this food and calls
        // NextStage.
        if (Data.ID == ((int)DataMng.Instance.CurrentMap + 9) && DataMng.Instance.CurrentMap != eMap.Max
            || (DataMng.Instance.FindFrom[5] == false && Data.ID == 46))
        {
            if (DataMng.Instance.IsFestival == false)
            {
                Push();
            }
            else
            {
                DifficulPush();
            }
            EventMng.Instance.NextStage();

        }

        if (IsMagnetTarget)
        {
            WallJumpingAppear();
        }

        // Wandering restarts only if the object is still active, which the pushes above may have
        // changed, and fever is off.
        if (gameObject.activeSelf && !DataMng.Instance.FiverOn)
        {
            mMyMoveUpdate = MoveUpdate();
            StartCoroutine(mMyMoveUpdate);

        }

        SoundMng.Instance.Play_Food_Mix();
        SaveLoadMng.Instance.FoodSave();
    }

    /// <summary>
    /// Handles a drop. Off-field or blocked drops go through the picture-quest checks or return to
    /// the field; a normal drop starts the merge window.
    /// </summary>
    public void DoReStart()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        // Off field means above y 1, below y -3.8, outside x -2..2, or inside the zone isMove
        // blocks.
        if (transform.position.y > 1 || transform.position.y < -3.8f
        || transform.position.x < -2 || transform.position.x > 2 || isMove(transform.position))  //화면 벗아남
        {
            if (DataMng.Instance.isDifficultImage == true)  // 맵에 있는 그림퀘를 위해 나아니면 꺼줌
            {
                if (DataMng.Instance.IsDifficultTalking == false) //그림퀘가 말하는중일때는 탭 불가능
                {
                    if (isDifficult(transform.position) && DataMng.Instance.DifficultFoodNumber == Data.ID) //그림이 있는 곳에 가져다 놓음
                    {
                        if (DataMng.Instance.IsFestival == false)
                        {
                            DataMng.Instance.IsDifficult = false;
                            EventMng.Instance.DifficultOff();
                            DataMng.Instance.Customer.GetComponent<CustomerMng>().Customer_Pick_MoneyUp(new Vector3(0.75f, 2.66f, 0), Data.Price * 2, 1);

                            if (DataMng.Instance.CurrentMapConverter() != 5)
                            {
                                // The mood score rises by 5 only while it is under 100. For
                                // example, 30 becomes 35 and sets Nomal, and 65 becomes 70 and
                                // sets Happy; results under 35 leave the state unchanged. Slot 5
                                // is skipped.
                                if (DataMng.Instance.CustomerStateValue[DataMng.Instance.CurrentMapConverter()] < 100)
                                {
                                    DataMng.Instance.CustomerStateValue[DataMng.Instance.CurrentMapConverter()] += 5;
                                    if (DataMng.Instance.CustomerStateValue[DataMng.Instance.CurrentMapConverter()] >= 35 && DataMng.Instance.CustomerStateValue[DataMng.Instance.CurrentMapConverter()] < 70)
                                    {
                                        DataMng.Instance.CustomerState[DataMng.Instance.CurrentMapConverter()] = eCustomerState.Nomal;
                                    }
                                    else if (DataMng.Instance.CustomerStateValue[DataMng.Instance.CurrentMapConverter()] >= 70)
                                    {
                                        DataMng.Instance.CustomerState[DataMng.Instance.CurrentMapConverter()] = eCustomerState.Happy;
                                    }
                                }
                            }
                        }
                        else
                        {
                            EventMng.Instance.DifficultOff();
                            DataMng.Instance.Customer.GetComponent<CustomerMng>().Customer_Pick_MoneyUp(new Vector3(0.75f, 2.66f, 0), Data.Price * 2, 1);
                        }
                        DifficulPush();
                        return;
                    }
                    else
                    {
                        // A wrong drop outside the picture goes back to its pickup point. A wrong
                        // drop on the picture jumps to a random spot and angers the customer, and
                        // if the requested ID is outside this map's nine IDs, ErrorDifficultPath
                        // is called as well.
                        if (!isDifficult(transform.position))
                        {
                            WallJumpingAppear();
                            mTouch = TouchPhase.Canceled;
                            return;
                        }
                        else if (DataMng.Instance.DifficultFoodNumber >= (int)DataMng.Instance.CurrentMap && DataMng.Instance.DifficultFoodNumber < (int)DataMng.Instance.CurrentMap + 9)
                        {
                            WallJumpingAppearOriginal();
                            mTouch = TouchPhase.Canceled;
                        }
                        else
                        {
                            DataMng.Instance.Customer.ErrorDifficultPath();
                            WallJumpingAppearOriginal();
                            mTouch = TouchPhase.Canceled;
                        }

                        EventMng.Instance.CustomerAngry();
                        return;
                    }
                }
                else
                {
                    WallJumpingAppear();
                    mTouch = TouchPhase.Canceled;
                    return;
                }
            }
            else
            {
                WallJumpingAppear();
                mTouch = TouchPhase.Canceled;
                return;
            }
        }

        // For 0.3 seconds OnTriggerStay2D may merge this food; then TouchEnd returns it to
        // Canceled and re-arms isAddOn.
        mTouch = TouchPhase.Ended;
        StartCoroutine(TouchEnd());
    }

    /// <summary>
    /// A magnet hold stops the move and the wander loop; mTouch as Moved also keeps the wander loop
    /// from acting if it is restarted before release.
    /// </summary>
    public void IsMagnetOn()
    {
        mFoodMoving.Kill();
        StopCoroutine(mMyMoveUpdate);
        mTouch = TouchPhase.Moved;
    }

    /// <summary>
    /// Start of a drag. It is ignored on inactive foods or before the entry jump finishes, so no
    /// pickup position is recorded then.
    /// </summary>
    public void DoPause()
    {
        if (!gameObject.activeSelf || !IsFirstJumping)
        {
            return;
        }

        mTouchPos = transform.position;
        mFoodMoving.Kill();
        mTouch = TouchPhase.Moved;
    }

    IEnumerator TouchEnd()
    {
        yield return new WaitForSeconds(0.3f);
        mTouch = TouchPhase.Canceled;
        FoodMng.Instance.isAddOn = true;
    }

    #endregion

    #region[isMove]
    /// <summary>
    /// True only inside the strip x -0.8..1.1 below y -2.25. Move targets and drops there are
    /// rejected.
    /// </summary>
    bool isMove(Vector3 Pos)
    {
        bool a = false;
        if (Pos.x > -0.8f && Pos.x < 1.1)
        {
            a = true;
        }
        else
        {
            a = false;
        }

        if (a && Pos.y < -2.25f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True only inside x -0.5..2.5 and y 1.5..3.2, the area DoReStart treats as the picture.
    /// </summary>
    bool isDifficult(Vector3 Pos)
    {
        bool a = false;
        if (Pos.x > -0.5f && Pos.x < 2.5f)
        {
            a = true;
        }
        else
        {
            a = false;
        }

        if (a && Pos.y > 1.5f && Pos.y < 3.2f)
        {
            return true;
        }

        return false;
    }
    #endregion
}

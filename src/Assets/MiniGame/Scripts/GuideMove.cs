/*
 * Moves the guide back and forth between x = -3 and x = 3 at MiniGameMng.GuideSpeed, and on a
 * click while the manager allows a drop it plays the pan-turn animation; FoodCreate hands the drop
 * itself to Mng.
 */
using UnityEngine;

public class GuideMove : MonoBehaviour
{
    public MiniGameMng Mng;
    bool misLeft;
    public Sprite FristPanImg;
    Animator mMyAni;
    public RuntimeAnimatorController AnimatorController;
    private void OnEnable()
    {
        misLeft = true;
        mMyAni = GetComponent<Animator>();
        mMyAni.runtimeAnimatorController = AnimatorController;
        GetComponent<SpriteRenderer>().sprite = FristPanImg;
    }
    public void FoodCreate()
    {
        Mng.FoodCreate();
    }
    Touch mTempTouch;
    public MiniGameMng MiniGameManager;
    private void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            // CreateOn is cleared here and set again by MiniGameObjCtrl once the dropped item
            // stops, so clicks start only one drop at a time.
            if(MiniGameManager.CreateOn)
            {
                MiniGameManager.CreateOn = false;
                mMyAni.Play("Mini_Pan_Turn");
            }
        }
        if (misLeft)
        {
            transform.Translate(Vector3.left * MiniGameManager.GuideSpeed * Time.deltaTime);
            if (transform.position.x < -3)
                misLeft = false;
        }
        else
        {
            transform.Translate(Vector3.right * MiniGameManager.GuideSpeed * Time.deltaTime);
            if (transform.position.x > 3)
                misLeft = true;
        }
    }
}

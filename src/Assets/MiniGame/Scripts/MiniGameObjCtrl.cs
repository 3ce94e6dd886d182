/*
 * Controls one ingredient: after a drop it checks its own body each physics step and, once it has
 * stopped, freezes it and lets the manager offer the next item. Touching Food-tagged objects may
 * raise the camera and plays the stack sound once per enable; touching the Finish-tagged object
 * ends the round and takes the item off the score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MiniGameObjCtrl : MonoBehaviour
{
    Rigidbody2D myRigid;
    WaitForFixedUpdate myUpdate;
    public MiniGameMng MiniGameManager;
    public bool isFire;

    bool isSound;
    private void Awake() {
        myRigid = transform.GetComponent<Rigidbody2D>();
        myUpdate = new WaitForFixedUpdate();
    }

    private void OnEnable() {
        isSound = true;
        isFire = false;
        myRigid.bodyType = RigidbodyType2D.Dynamic;
        StartCoroutine(CollisionCheck());
    }

    public void MiniGameManagerInit(MiniGameMng Mng)
    {
        MiniGameManager = Mng;
    }

    IEnumerator CollisionCheck()
    {
        while(true)
        {
            yield return myUpdate;
            // The waiting pan item also has zero velocity, since the manager moves it by position
            // with gravity off, so isFire is what tells a dropped item apart.
            if (myRigid.velocity == Vector2.zero && isFire == true)
            {
                myRigid.bodyType = RigidbodyType2D.Kinematic;
                MiniGameManager.CreateOn = true;
                MiniGameManager.FoodActiveOn();
                break;
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.CompareTag("Food"))
        {
            // Example: with the camera at y 3.4, an item above y 1.9 tweens the camera to 4.9.
            if (transform.position.y > MiniGameManager.GameCamera.transform.position.y - 1.5f)
            {
                MiniGameManager.GameCamera.transform.DOMoveY(MiniGameManager.GameCamera.transform.position.y + 1.5f, 1.0f);
            }
            if (isSound == true)
            {
                SoundMng.Instance.Play_Mini_Stack();
                isSound = false;
            }
        }
        else if (collision.transform.CompareTag("Finish"))
        {
            if (MiniGameManager.GameEnd == false)
            {
                MiniGameManager.IsGameEnd = true;
                gameObject.SetActive(false);
            }
            else
                gameObject.SetActive(false);
            MiniGameManager.mCreateSize--;
            MiniGameManager.ScoreText.text = MiniGameManager.mCreateSize.ToString();
        }
    }
}

/*
 * Lets the player drag an item onto a Finish-tagged target in the fourth step. A click starts a
 * per-frame follow of the mouse, and the trigger callbacks keep a flag saying whether the item
 * overlaps a Finish collider. Releasing over the target swaps the customer from angry to happy,
 * calls TutorialCtrl.Tutorial04Clear and hides the item; releasing elsewhere just stops the
 * follow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TutorialCustomerCtrl : MonoBehaviour
{
    public GameObject _Mask;

    public GameObject Customer_Angry;
    public GameObject Customer_Happy;

    public TutorialCtrl _TutorialCtrl;

    /// <summary>
    /// True while overlapping a Finish-tagged collider. Stay sets it again on every physics step
    /// and Exit clears it.
    /// </summary>
    private bool IsColiision;
    public void Food_Click()
    {
        _Mask.SetActive(false);
        StartCoroutine(MouseMove());
    }
    // Start is called before the first frame update
    void Start()
    {
        IsColiision = false;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Finish"))
        {
            IsColiision = true;
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Finish"))
        {
            IsColiision = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Finish"))
        {
            IsColiision = false;
        }
    }
    IEnumerator MouseMove()
    {
        while (true)
        {
            // The screen position is converted to world space with z forced to 0, so the item
            // stays on the 2D plane.
            Vector3 mMousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            mMousePos = Camera.main.ScreenToWorldPoint(mMousePos);
            mMousePos.z = 0;
            transform.position = mMousePos;

            if (Input.GetMouseButtonUp(0))
            {
                if (IsColiision)
                {
                    Customer_Angry.SetActive(false);
                    Customer_Happy.SetActive(true);
                    _TutorialCtrl.Tutorial04Clear();
                    gameObject.SetActive(false);
                    break;
                }
                else
                {
                    // Released away from the target: the loop ends and the item stays where it was
                    // dropped, and another Food_Click is needed to drag it again.
                    break;
                }
            }
            yield return null;
        }
    }
}

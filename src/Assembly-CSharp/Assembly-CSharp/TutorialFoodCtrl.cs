/*
 * Drag-and-drop for the second step. Food_Click hides the mask and starts a coroutine that moves
 * this object with the mouse every frame. The trigger callbacks remember the last Finish-tagged
 * collider and whether it is still overlapped. On mouse release over it, this object and the
 * target are hidden, ResultFood is shown and TutorialCtrl.Tutorial02Clear is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TutorialFoodCtrl : MonoBehaviour
{
    public GameObject ResultFood;
    public GameObject Mask;

    public TutorialCtrl _TutorialCtrl;
    /// <summary>
    /// Last Finish-tagged collider touched. Exit also updates it, so it is only used while
    /// IsColiision is true.
    /// </summary>
    GameObject TargetFood;
    private bool IsColiision;
    // Start is called before the first frame update
    void Start()
    {
        IsColiision = false;
    }
    public void Food_Click()
    {
        Mask.SetActive(false);
        StartCoroutine(MouseMove());
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Finish"))
        {
            TargetFood = collision.gameObject;
            IsColiision = true;
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Finish"))
        {
            TargetFood = collision.gameObject;
            IsColiision = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Finish"))
        {
            TargetFood = collision.gameObject;
            IsColiision = false;
        }
    }
    IEnumerator MouseMove()
    {
        while (true)
        {
            Vector3 mMousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            mMousePos = Camera.main.ScreenToWorldPoint(mMousePos);
            mMousePos.z = 0;
            transform.position = mMousePos;

            if (Input.GetMouseButtonUp(0))
            {
                if (IsColiision)
                {
                    gameObject.SetActive(false);
                    TargetFood.SetActive(false);
                    ResultFood.SetActive(true);
                    _TutorialCtrl.Tutorial02Clear();
                }

                // Any release ends the drag, hit or miss. After a miss the object stays where it
                // was dropped until Food_Click starts a new drag.
                break;
            }
            yield return null;
        }
    }
}

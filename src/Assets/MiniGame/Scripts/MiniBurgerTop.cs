/*
 * Resets its rotation on each enable and plays the stack sound only on the first collision after
 * that enable.
 */
using UnityEngine;

public class MiniBurgerTop : MonoBehaviour
{
    private bool IsFristCollision;
    private void OnEnable() {
        IsFristCollision = false;
        transform.rotation = Quaternion.identity;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(!IsFristCollision) {
            IsFristCollision = true;
            SoundMng.Instance.Play_Mini_Stack();
        }
    }
}

/*
 * Every frame the sprite is placed at a base point offset from PosX and PosY, and it drifts up and
 * right by 0.01 units per frame. The drift restarts from the base point once the sprite's alpha
 * reaches zero.
 */
using UnityEngine;

public class DustMoveCtrl : MonoBehaviour
{
    public Transform PosX;
    public Transform PosY;

    SpriteRenderer mSprite;
    float MovePower;
    private void Start()
    {
        mSprite = GetComponent<SpriteRenderer>();
        MovePower = 0.01f;
    }

    private void Update()
    {
        transform.position = new Vector3(PosX.position.x + 0.7f + MovePower, PosY.position.y + 7.5f + MovePower, 0);
        MovePower += 0.01f;
        if (mSprite.color.a <= 0)
        {
            MovePower = 0.01f;
        }
    }
}

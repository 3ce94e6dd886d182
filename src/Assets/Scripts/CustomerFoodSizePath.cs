/*
 * Shows a sprite on FoodSprite, scaled so the longer side of its rect spans 130 units; a 260×130
 * sprite gets scale 0.5, and square sprites go by width.
 */
using UnityEngine;

public class CustomerFoodSizePath : MonoBehaviour
{
    SpriteRenderer mFoodSprite;
    public GameObject FoodSprite;
    private void Awake() {
        mFoodSprite = FoodSprite.GetComponent<SpriteRenderer>();
    }
    public void FoodSpriteChange(Sprite img)   // 기본적으로 스프라이트를 대입해도 적긍한 크기로 바뀜
    {
        // Fetched again here so the call works even before Awake has run.
        mFoodSprite = FoodSprite.GetComponent<SpriteRenderer>();
        double sizex;
        double sizey;
        double sizez;
        if (img.rect.width<img.rect.height)
        {
            sizey = 130.0 / img.rect.height;
            sizex = sizey;
            sizez = 1;
        }
        else
        {
            sizex = 130.0 / img.rect.width;
            sizey = sizex;
            sizez = 1;
        }
        mFoodSprite.sprite = img;
        FoodSprite.transform.localScale = new Vector3((float)sizex, (float)sizey, (float)sizez);
    }
}

/*
 * Resizes its UI Image on enable and start: SetNativeSize first, then a uniform scale so the
 * longer side of the sprite matches SizeY for tall sprites or SizeX otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FoodImageSizePath : MonoBehaviour
{
    public int SizeX;
    public int SizeY;
    Image img;

    private void OnEnable() {
        SizePath();
    }
    private void Start() {
        SizePath();
    }

    public void SizePath()
    {
        img = GetComponent<Image>();
        if(img.sprite.rect.width < img.sprite.rect.height)
        {
            sizeYPath();
        }
        else
        {
            sizeXPath();
        }
    }

    private void sizeYPath() // Y 축의 길이가 길 경우 Y 축에 맞춤
    {
        img.SetNativeSize();
        double sizeX;
        double sizeY;
        sizeY = (double)SizeY / img.sprite.rect.height;
        sizeX = sizeY;
        transform.localScale = new Vector3((float)sizeX,(float)sizeY,1);
    }

    private void sizeXPath() // X 축의 길이가 길 경우 X 축에 맞춤
    {
        double sizeX;
        double sizeY;
        img.SetNativeSize();
        // Example: a 200×100 sprite with SizeX 100 gets scale 0.5, so it shows 100 units wide.
        sizeX = (double)SizeX /img.sprite.rect.width;
        sizeY = sizeX ;
        transform.localScale = new Vector3((float)sizeX,(float)sizeY,1);
    }

}

/*
 * The ButtonDown handler closes the application through Application.Quit.
 */
using UnityEngine;

public class HakerCtrl : MonoBehaviour {


    public void ButtonDown()
    {
        Application.Quit();
    }

}

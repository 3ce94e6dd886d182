/*
 * Spins this object clockwise at 180 degrees per second around the z axis.
 */
using UnityEngine;

public class MagnetImageRotationCtrl : MonoBehaviour {

	void Update () {
        transform.Rotate(Vector3.back * 180 * Time.deltaTime );
	}
}

/*
 * Only stores a plot position, where -1 means none assigned.
 */
using UnityEngine;

public class LandSpeedControl : MonoBehaviour {

    public int position = -1;
}

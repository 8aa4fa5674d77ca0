/*
 * Holds one inspector-assigned UI Slider and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderRaise : MonoBehaviour
{
    public Slider slider;
}

using UnityEngine;
using UnityEngine.UI;

public class TimeTurn : MonoBehaviour
{
    public Image imageTime;
    public float maxAmount = 0.8f;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void setPercent(float percent)
    {
        // Fill tops out at maxAmount, not 1. E.g. percent 1 with 0.8 fills 80% of the ring.
        this.imageTime.fillAmount = percent * maxAmount;
    }
}

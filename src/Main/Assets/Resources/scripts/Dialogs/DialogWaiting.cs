using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DialogWaiting : MyDialogs
{
    public Image load;
    float timeShow = 0;
    // Use this for initialization
    void Awake()
    {
        Sequence sequence = DOTween.Sequence();
        // Built in Awake so the spinner exists before the first OnShow. FastBeyond360 makes -360 a
        // full turn each second instead of no turn.
        sequence.Append(load.transform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.FastBeyond360).SetEase(Ease.Linear)).SetLoops(-1);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Update only runs while the dialog is active, so the timer counts only while it is shown.
        timeShow += Time.deltaTime;
        if (timeShow > 15)
        {
            timeShow = 0;
            OnHide();
        }
    }


    public override void OnShow()
    {
        // Resets the timer so each show gets the full 15 seconds.
        timeShow = 0;
        gameObject.SetActive(true);
    }
}

/*
 * Shows floating text that jumps up, waits three seconds, fades over half a second and then
 * destroys its own game object.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TextEff : MonoBehaviour
{
    public Text text;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public virtual void startEff(string _text)
    {
        this.text.text = _text;
        Vector3 position = transform.position;
        // Dropping 50 and then tweening to +100 leaves a net rise of 50 above the start.
        position.y = position.y - 50f * CONST.RATIO;
        transform.position = position;
        transform.DOMoveY(position.y + 100f * CONST.RATIO, 0.3f, false);
        this.text.DOFade(0f, 0.5f).SetDelay(3f).OnComplete(() => Destroy(gameObject));
    }
}

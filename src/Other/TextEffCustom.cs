/*
 * Grows the text from zero to full scale in 0.3 seconds instead of moving it, then fades and
 * destroys itself the same way as the base effect.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TextEffCustom : TextEff
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    public override void startEff(string _text)
    {
        this.text.text = _text;
        this.text.transform.localScale = Vector3.zero;
        this.text.transform.DOScale(Vector3.one, 0.3f);
        this.text.DOFade(0f, 0.5f).SetDelay(3f).OnComplete(() => Destroy(gameObject));
    }
}

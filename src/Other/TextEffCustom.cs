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
        ShortcutExtensions.DOScale(this.text.transform, Vector3.one, 0.3f);
        ShortcutExtensions46.DOFade(this.text, 0f, 0.5f).SetDelay<Tweener>(3f).OnComplete<Tweener>(() => UnityEngine.Object.Destroy(base.gameObject));
    }
}

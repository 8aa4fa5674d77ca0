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
        Vector3 position = base.transform.position;
        position.y = position.y - 50f * CONST.RATIO;
        base.transform.position = position;
        ShortcutExtensions.DOMoveY(base.transform, position.y + 100f * CONST.RATIO, 0.3f, false);
        ShortcutExtensions46.DOFade(this.text, 0f, 0.5f).SetDelay<Tweener>(3f).OnComplete<Tweener>(() => UnityEngine.Object.Destroy(base.gameObject));
    }
}

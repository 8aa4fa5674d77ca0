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
        Vector3 vector3 = base.transform.position;
        vector3.y = vector3.y - 50f * CONST.RATIO;
        base.transform.position = vector3;
        ShortcutExtensions.DOMoveY(base.transform, vector3.y + 100f * CONST.RATIO, 0.3f, false);
        Tweener tweener = ShortcutExtensions46.DOFade(this.text, 0f, 0.5f).SetDelay<Tweener>(3f);
        tweener.OnComplete<Tweener>(() => UnityEngine.Object.Destroy(base.gameObject));
    }
}

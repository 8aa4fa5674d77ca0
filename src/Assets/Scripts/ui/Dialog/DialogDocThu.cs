/*
 * Dialog that shows one passed-in text after the base dialog is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogDocThu : MyDialogs
{

    public Text text;

    void Start()
    {

    }

    void Update()
    {

    }

    public void OnShow(String _text)
    {
        base.OnShow();
        text.text = _text;
    }
}

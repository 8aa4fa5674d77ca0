using UnityEngine;
using UnityEngine.UI;

public class DialogThayAvatar : MyDialogs
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Avatar changes use profile field 2. Field 0 is the phone number and field 1 the display
    /// name, both in DialogTextField.
    /// </summary>
    public void clickButton(int index)
    {
        OnHide();
        SendData.onUpdateProfile(2,index.ToString());
    }
}

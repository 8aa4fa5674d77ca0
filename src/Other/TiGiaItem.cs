/*
 * Shows one name and value pair by writing both strings into its two Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class TiGiaItem : MonoBehaviour
{
    public Text textName;

    public Text textValue;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void set(string name, string value)
    {
        this.textName.text = name;
        this.textValue.text = value;
    }
}

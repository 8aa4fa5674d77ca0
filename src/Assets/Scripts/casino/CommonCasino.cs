using UnityEngine;

// The table's shared prefabs: the text effects shown over a player
public class CommonCasino : MonoBehaviour
{
    public GameObject prefabCustomTextEff;
    public GameObject prefabMoneyTextEff;
}

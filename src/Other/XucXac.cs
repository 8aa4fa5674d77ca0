/*
 * Shows three dice faces from six sprites loaded once in Awake. setInfo only activates and fills
 * the three images, while show also activates the whole object and fires the animator's start
 * trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class XucXac : MonoBehaviour
{
    public Animator anim;

    public Image imageXX1;

    public Image imageXX2;

    public Image imageXX3;

    private Sprite[] xx;

    private void Awake()
    {
        // Index is face minus one, so faces 1 to 6 use sprites 0 to 5, loaded from
        // SpritePath.TX_XUCXAC followed by 1 to 6.
        this.xx = new Sprite[6];
        for (int i = 0; i < 6; i++)
        {
            Debug.Log(SpritePath.TX_XUCXAC + (i + 1));
            this.xx[i] = Resources.Load<Sprite>(SpritePath.TX_XUCXAC + (i + 1));
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void setInfo(ResultTaiXiu resultTaiXiu)
    {
        // A face of 0 or below means there is no result, so nothing changes; callers must keep
        // faces within 1 to 6 because the sprite index is face - 1.
        if (resultTaiXiu.face1 <= 0 || resultTaiXiu.face2 <= 0 || resultTaiXiu.face3 <= 0)
        {
            return;
        }
        this.imageXX1.gameObject.SetActive(true);
        this.imageXX2.gameObject.SetActive(true);
        this.imageXX3.gameObject.SetActive(true);
        this.imageXX1.sprite = this.xx[resultTaiXiu.face1 - 1];
        this.imageXX2.sprite = this.xx[resultTaiXiu.face2 - 1];
        this.imageXX3.sprite = this.xx[resultTaiXiu.face3 - 1];
    }

    public void show(sbyte face1, sbyte face2, sbyte face3)
    {
        if (face1 <= 0 || face2 <= 0 || face3 <= 0)
        {
            return;
        }
        gameObject.SetActive(true);
        this.imageXX1.sprite = this.xx[face1 - 1];
        this.imageXX2.sprite = this.xx[face2 - 1];
        this.imageXX3.sprite = this.xx[face3 - 1];
        // The start animation is triggered only while the animator's object is active in the
        // scene.
        if (this.anim.gameObject.activeInHierarchy)
        {
            this.anim.SetTrigger("start");
        }
    }
}

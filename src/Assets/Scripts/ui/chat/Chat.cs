/*
 * Shows one chat message as a text bubble or an animated emoticon. Each setTextChat call kills any
 * running DOTween sequence and builds a new one that pops the element in, animates or holds it,
 * fades it out, then deactivates the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Chat : MonoBehaviour
{
  public Image bkgTextChat;
  public Text textChat;
  public Image imageEmo;
  public Sequence chatTween;
  public float imageStartY;
    // Use this for initialization
    void Start ()
  {
        
  }

  // Update is called once per frame
  void Update ()
  {
        
  }

  public void setTextChat(string msg) {
    // The emoticon's resting height is captured while still unset and then reused, so a bob that
    // was cut off cannot shift the baseline.
    if(imageStartY == 0) { imageStartY = imageEmo.transform.position.y; }
    // Killing the old sequence keeps its final deactivate callback from hiding this new message.
    if(chatTween != null && chatTween.IsPlaying()) {
      chatTween.Kill();
    }
    chatTween = DOTween.Sequence();
    float repeat = 3f;
    gameObject.SetActive(true);
    bool emo = msg.StartsWith("emo");
    bkgTextChat.gameObject.SetActive(!emo);
    textChat.gameObject.SetActive(!emo);
    imageEmo.gameObject.SetActive(emo);
    if(emo) {
      Sprite emoSprite = Resources.Load<Sprite>(SpritePath.EMO + msg);
      // Unknown emoticon names fall back to emo1; if that is missing too, nothing is shown.
      if(emoSprite == null) { emoSprite = Resources.Load<Sprite>(SpritePath.EMO + "emo1"); }
      // Turn off chat
      if(emoSprite == null) { gameObject.SetActive(false); return; }
      imageEmo.sprite = emoSprite;

      // Earlier runs end faded, scaled, rotated or moved, so these are reset before animating.
      imageEmo.color = new Vector4(1, 1, 1, 1);
      imageEmo.transform.position = new Vector3(imageEmo.transform.position.x, imageStartY, imageEmo.transform.position.z);
      imageEmo.transform.localScale = Vector3.zero;
      imageEmo.transform.rotation = Quaternion.Euler(Vector3.zero);
      chatTween.Append(imageEmo.transform.DOScale(Vector3.one, 0.2f));
      if(CONST.CHAT_ANIMATION_1.IndexOf(emoSprite.name) != -1) {
        // Each loop adds one second, so an emoticon lasts 0.2 + 3 × 1 + 0.2 = 3.4 seconds,
        // matching the text path's 0.2 pop, 3 second hold and 0.2 fade.
        for(int i = 0; i < repeat; i++) {
          chatTween.Append(imageEmo.transform.DOScale(1.2f, 0.5f));
          chatTween.Append(imageEmo.transform.DOScale(1f, 0.5f));
        }
      } else if(CONST.CHAT_ANIMATION_2.IndexOf(emoSprite.name) != -1) {
        for(int i = 0; i < repeat; i++) {
          chatTween.Append(imageEmo.transform.DORotate(new Vector3(0, 0, -20), 0.5f));
          chatTween.Append(imageEmo.transform.DORotate(new Vector3(0, 0, 20), 0.5f));
        }
      } else {
        for(int i = 0; i < repeat; i++) {
          chatTween.Append(imageEmo.transform.DOMoveY(imageStartY + 30 * CONST.RATIO, 0.5f));
          chatTween.Append(imageEmo.transform.DOMoveY(imageStartY, 0.5f));
        }
      }
      chatTween.Append(imageEmo.DOFade(0, 0.2f));
    } else {
      textChat.text = msg;
      bkgTextChat.color = Color.white;
      bkgTextChat.transform.localScale = Vector3.zero;
      chatTween.Append(bkgTextChat.transform.DOScale(Vector3.one, 0.2f));
      chatTween.AppendInterval(repeat);
      chatTween.Append(bkgTextChat.DOFade(0, 0.2f));
    }
    chatTween.AppendCallback(() => {
      gameObject.SetActive(false);
    });
  }
}

/*
 * A draggable floating button that opens and closes a panel of mini game shortcuts with scale and
 * rotation tweens. Every frame it also drives the auto-spin timers for two games, shows a badge
 * with the remaining spin count, and counts down a timer set by onWait. Start must run before
 * dragging or opening, because it sets screenRect and _R, which the position clamps use.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MiniGame : MonoBehaviour {
	/// <summary>
	/// The offset from the pointer to the object at drag start, so the object keeps its place under
	/// the pointer instead of jumping.
	/// </summary>
	private float offsetX;
	private float offsetY;
	public Image imageEff;
	private Rect screenRect;
	/// <summary>
	/// Half of imageEff's preferred width times RATIO. It is the margin that keeps the button
	/// inside the screen.
	/// </summary>
	private float _R;
	public GameObject group;
	private bool isShow;

	public Text textTime;
	public Text textNumQS;
	public Image imageBKGNum;

	private float timeQuayMiniPoker = 0;
	private float timeQuayTrungPhucSinh = 0;

	/// <summary>
	/// Seconds left on the displayed countdown. It is set by onWait and shown only while above
	/// zero.
	/// </summary>
	private float timeTX = 0;

	// Use this for initialization
	void Start () {
		this.screenRect = new Rect (0, 0, Screen.width, Screen.height);
		this._R = imageEff.preferredWidth / 2 * CONST.RATIO;
		Sequence mySequence = DOTween.Sequence ();
		// A linear full turn each second, looped forever with SetLoops(-1).
		Tween t= imageEff.transform.DORotate (new Vector3 (0, 0, -360), 1, RotateMode.FastBeyond360).SetEase (Ease.Linear);
        mySequence.Append(t).SetLoops(-1);
		group.gameObject.SetActive (false);
		isShow = false;
	}

	public void openMiniGame(){		
		// Killing the group's tweens stops a running hide, so its OnComplete never deactivates the
		// group while it is opening.
		DOTween.Kill (group.transform);
		isShow = true;
		group.SetActive (true);
		// Opens from scale 0 and a 180° turn, tweening to full size and no rotation over 0.5 s.
		group.transform.localScale = Vector3.zero;
		group.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 180));
		group.transform.DOScale (1, 0.5f);
		group.transform.DORotate (Vector3.zero, 0.5f);
		rePos ();
	}

	public void hideMiniGame(){
		DOTween.Kill (group.transform);
		isShow = false;
		group.transform.DORotate (new Vector3 (0, 0, -180), 0.5f);
		// The group is deactivated only when the shrink finishes.
		group.transform.DOScale (0, 0.5f).OnComplete (() => {
			group.SetActive (false);
		});
	}

	public void onClick(){
		if (isShow) {
			hideMiniGame ();
		}
		else {
			openMiniGame ();
		}
	}

	// Update is called once per frame
	void Update () {
		// Each auto timer grows only while its toggle is on. When it passes 4 seconds it is reset
		// to 0, dropping any overshoot, and a spin is triggered. Turning the toggle off pauses the
		// timer without resetting it.
		if (GameController.Instance ().dialogManager.getMiniPoker ().tgAuto.isOn) {
			timeQuayMiniPoker += Time.deltaTime;
			if (timeQuayMiniPoker > 4) {
				timeQuayMiniPoker = 0;
				SendData.startMiniPoker ((sbyte)GameController.Instance ().dialogManager.getMiniPoker ().typeBet);
			}
		}

		if (GameController.Instance ().dialogManager.getTrungPhucSinh ().tgAuto.isOn) {
			timeQuayTrungPhucSinh += Time.deltaTime;
			if (timeQuayTrungPhucSinh > 4) {
				timeQuayTrungPhucSinh = 0;
				GameController.Instance ().dialogManager.getTrungPhucSinh ().startSpin ();
			}
		}

		if (InfoGame.mainInfo.soLuotQuay > 0) {
			imageBKGNum.gameObject.SetActive (true);
			textNumQS.text = "" + InfoGame.mainInfo.soLuotQuay;
		} else {
			imageBKGNum.gameObject.SetActive (false);
		}

		if (timeTX > 0) {
			timeTX -= Time.deltaTime;
			// The seconds are truncated before formatting, so 3.7 shows as 3.
			textTime.text = FormatUtil.formatTime ((int)timeTX);
			textTime.gameObject.SetActive (true);
		} else {
			textTime.gameObject.SetActive (false);
		}
	}

	public void onWait(int timeWait){
		timeTX = timeWait;
	}
	public void BeginDrag(){
		offsetX = transform.position.x - Input.mousePosition.x;
		offsetY = transform.position.y - Input.mousePosition.y;
	}

	public void OnDrag(){
		Vector3 pos = new Vector3 (Input.mousePosition.x + offsetX , Input.mousePosition.y + offsetY);
		// Clamps the center to stay _R inside the screen. With width 800 and _R 50, x stays within
		// 50 to 750.
		if (pos.x < screenRect.x + _R) {
			pos.x = screenRect.x + _R;
		}
		if (pos.y < screenRect.y + _R) {
			pos.y = screenRect.y + _R;
		}
		if (pos.x > screenRect.x + screenRect.width - _R) {
			pos.x = screenRect.x + screenRect.width - _R;
		}
		if (pos.y > screenRect.y + screenRect.height - _R) {
			pos.y = screenRect.y + screenRect.height - _R;
		}

		transform.position = pos;
	}

	public void openQuaySo(){
		GameController.Instance().dialogManager.getQuaySo().OnShow();
	}

	public void openMiniPoker(){
		GameController.Instance().dialogManager.getMiniPoker().OnShow();
	}

	public void openTaiXiu(){
		GameController.Instance().dialogManager.getTaiXiu().OnShow();
	}

	public void openTrungPhucSinh(){
		GameController.Instance().dialogManager.getTrungPhucSinh().OnShow();
	}

	private void rePos(){
		bool isChanged = false;
		// The margin here is the full button width plus 30 × RATIO. With _R 40 and RATIO 1 it is
		// 110, so a pointer at x 60 moves to 110.
		float _Ri = this._R * 2 + 30 * CONST.RATIO;
		// Clamps the current pointer position, not the object's own position.
		Vector3 pos = new Vector3 (Input.mousePosition.x,Input.mousePosition.y);
		if (pos.x < screenRect.x + _Ri) {
			isChanged = true;
			pos.x = screenRect.x + _Ri;
		}

		if (pos.y < screenRect.y + _Ri) {
			isChanged = true;
			pos.y = screenRect.y + _Ri;
		}
		if (pos.x > screenRect.x + screenRect.width - _Ri) {
			isChanged = true;
			pos.x = screenRect.x + screenRect.width - _Ri;
		}
		if (pos.y > screenRect.y + screenRect.height - _Ri) {
			isChanged = true;
			pos.y = screenRect.y + screenRect.height - _Ri;
		}

		// Moves over 0.3 s only when some clamp changed the point.
		if (isChanged) {
			transform.DOMove (pos, 0.3f);
		}
	}
}

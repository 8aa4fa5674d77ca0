using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MiniPokerCards : MonoBehaviour {
	public CellCard[] cells;
	public bool isSpin;
	// Use this for initialization
	void Start () {
		isSpin = false;
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void startSpin(sbyte[] result){
		// isSpin stays true for a fixed 2 seconds, however long the cells take.
		StartCoroutine (_endSpin());
		for(int i=0;i<cells.Length;i++) {
			// result needs at least one entry per cell, or this throws.
			cells[i].startSpin(i,result[i]);
		}
	}

	IEnumerator _endSpin(){
		isSpin = true;
		yield return new WaitForSeconds (2);
		isSpin = false;
	}
}

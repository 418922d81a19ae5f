/*
 * Shows the item box opaque, with a CharParent line of coin, drink and 1UP counts from
 * Game_WarpJudge, or hides it as transparent with empty text.
 */
using UnityEngine;

public class Game_ItemBox : MonoBehaviour {

	private SpriteRenderer	ibSR;
	private CharParent		ibCP;

	void Awake() {
		ibSR	= GetComponent<SpriteRenderer>();
		ibCP	= GetComponent<CharParent>();
	}

	// アイテムボックスの表示 (所持しているコイン, ドリンク, 残機)
	public void ShowIB(bool f) {
		if(f) {
			ibSR.color	= new Color(1, 1, 1, 1);
			ibCP.SetText("COIN " + Game_WarpJudge.coin.ToString("D3") + "  DRINK " + Game_WarpJudge.pdrink.ToString() + "/" + Game_WarpJudge.sdrink.ToString() + "  1UP " + Game_WarpJudge.zanki.ToString(), 1, 1, 1);
		} else {
			ibSR.color	= new Color(1, 1, 1, 0);
			ibCP.SetText("", 1, 1, 1);
		}
	}
}

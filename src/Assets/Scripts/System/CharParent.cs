/*
 * Draws a string as one child sprite per character, 0.08 units apart, and rebuilds all children on
 * each SetText.
 */
using UnityEngine;

public class CharParent : MonoBehaviour {
	public Sprite[] font;	//' ' から '~' までの文字
	public string text = "";

	public void SetText(string str, float r, float g, float b) {
		for(int i = transform.childCount - 1; i >= 0; i--){
			Destroy(transform.GetChild(i).gameObject);
		}
		text = str;
		for(int i = 0; i < str.Length; i++){
			GameObject charGO = new GameObject("char");
			charGO.transform.parent = transform;
			charGO.transform.localPosition = new Vector3(i * 0.08f, 0f, 0f);
			SpriteRenderer charSR = charGO.AddComponent<SpriteRenderer>();
			// A character outside ' '..'~' keeps an empty sprite but still takes its slot.
			if(' ' <= str[i] && str[i] <= '~'){
				charSR.sprite = font[str[i] - ' '];
			}
			charSR.color = new Color(r, g, b, 1f);
		}
	}
}

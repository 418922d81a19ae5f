/*
 * Fades a black sprite over 30 frames. Other scripts set a static flag and poll it until it
 * clears.
 */
using UnityEngine;

public class FadeChange : MonoBehaviour {
	public static bool isFadeIn = false;
	public static bool isFadeOut = false;

	private float alfa = 1f;
	private SpriteRenderer fadeSR;

	void Start () {
		fadeSR = GetComponent<SpriteRenderer>();
	}

	void Update () {
		//30フレームで黒から明ける / 黒へ落ちる
		if(isFadeIn){
			alfa -= 1f / 30f;
			if(alfa <= 0f){
				alfa = 0f;
				isFadeIn = false;
			}
		}else if(isFadeOut){
			alfa += 1f / 30f;
			if(alfa >= 1f){
				alfa = 1f;
				isFadeOut = false;
			}
		}
		fadeSR.color = new Color(0f, 0f, 0f, alfa);
	}
}

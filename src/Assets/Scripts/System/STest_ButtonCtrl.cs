/*
 * Runs the sound test screen. Start labels the screen, stops any BGM and shows both track counters
 * at 00. While pbn is -1, clicks step through or play a BGM or SE track. OK starts the same
 * 105-frame countdown as stage select: it blinks the button, fades out at 45 and returns to the
 * title at 0, keeping the SoundManager across the load.
 */
using UnityEngine;

public class STest_ButtonCtrl : MonoBehaviour {
	/// <summary>
	/// Counters shown as two digits: bgmtrack runs from 0 to 18 and setrack from 0 to 36.
	/// </summary>
	private int bgmtrack;
	private int setrack;

	private int pbn;
	private int pbc;
	private Vector2 tp;
	private Collider2D col;

	private CharParent charPBGM;
	private CharParent charPSE;
	private SpriteRenderer buttonSR;
	private SoundManager soundM;

	void Start () {
		GameObject.Find("CharParent_STestNC").GetComponent<CharParent>().SetText("SOUND TEST MODE", 1f, 1f, 1f);
		GameObject.Find("CharParent_BGMNC").GetComponent<CharParent>().SetText("BGM", 0.5f, 0.5f, 0.75f);
		GameObject.Find("CharParent_SENC" ).GetComponent<CharParent>().SetText("SE",  0.75f, 0.5f, 0.5f );
		charPBGM = GameObject.Find("CharParent_BGMTrack").GetComponent<CharParent>();
		charPSE  = GameObject.Find("CharParent_SETrack" ).GetComponent<CharParent>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		soundM.bgmStop();

		bgmtrack = 0;
		setrack = 0;
		charPBGM.SetText(bgmtrack.ToString("D2"), 1f, 1f, 1f);
		charPSE.SetText(setrack.ToString("D2") , 1f, 1f, 1f);

		pbn   = -1;
		pbc   = 105;
		FadeChange.isFadeIn = true;
	}

	void Update () {
		if(pbn == -1){
			if(Input.GetMouseButtonDown(0)){
				tp  = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				col = Physics2D.OverlapPoint(tp);
				if(col != null){
					if(col.gameObject.tag == "Button_OK"){
						//OK
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						soundM.sePlay(2, 0.75f);
						pbn = 0;
					}else if(col.gameObject.tag == "Button_BNext"){
						// Wraps through 19 values; adding 18 modulo 19 steps back one, so 0 goes
						// to 18.
						bgmtrack = (bgmtrack + 1) % 19;
						charPBGM.SetText(bgmtrack.ToString("D2"), 1f, 1f, 1f);
					}else if(col.gameObject.tag == "Button_BPrev"){
						bgmtrack = (bgmtrack + 18) % 19;
						charPBGM.SetText(bgmtrack.ToString("D2"), 1f, 1f, 1f);
					}else if(col.gameObject.tag == "Button_BPlay"){
						// Entry 0 means silence, so entries 1 to 18 play clips 0 to 17.
						if(bgmtrack == 0){
							soundM.bgmStop();
						}else{
							soundM.bgmPlay(bgmtrack - 1, 0.50f);
						}
					}else if(col.gameObject.tag == "Button_SNext"){
						// Wraps through all 37 SE clips, and Prev takes 0 back to 36.
						setrack = (setrack + 1) % 37;
						charPSE.SetText(setrack.ToString("D2") , 1f, 1f, 1f);
					}else if(col.gameObject.tag == "Button_SPrev"){
						setrack = (setrack + 36) % 37;
						charPSE.SetText(setrack.ToString("D2") , 1f, 1f, 1f);
					}else if(col.gameObject.tag == "Button_SPlay"){
						soundM.sePlay(setrack, 0.75f);
					}
				}
			}
		}else{
			// Same timing as stage select: six blinks down to 45, the fade-out at 45 and the title
			// scene at 0.
			pbc--;
			if(pbc>45){
				if((pbc - 45) % 10 == 9){
					buttonSR.color = new Color(0.50f, 0.50f, 0.50f, 1f);
				}else if((pbc - 45) % 10 == 4){
					buttonSR.color = new Color(1f, 1f, 1f, 1f);
				}
			}else if(pbc == 45){
				FadeChange.isFadeOut = true;
			}else if(pbc <= 0){
				soundM.bgmStop();
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				Application.LoadLevel("title");
			}
		}
	}
}

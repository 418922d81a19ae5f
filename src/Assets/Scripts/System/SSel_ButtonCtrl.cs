/*
 * Drives the stage-select screen. Start builds the tile field from a CSV and the progress held in
 * Game_WarpJudge, labels the current stage, scrolls the field and markers to it, then fades in.
 * While pbn is -1, Update handles clicks: picking one of five character buttons, stepping the
 * stage, or choosing start, shop or OK. A chosen action stores its index in pbn and hands control
 * to a countdown in pbc. The countdown blinks the pressed button, starts the fade-out and then
 * loads the next scene, saving progress first for OK. Clicks are ignored once the countdown runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SSel_ButtonCtrl : MonoBehaviour {
	/// <summary>
	/// Holds the field layout read in Start; row 0 is a header whose third cell gives the height,
	/// and the rows after it hold three cells per field column.
	/// </summary>
	private CSVReader csvCB = new CSVReader();

	/// <summary>
	/// Field size in tiles; the width grows with the furthest reached stage.
	/// </summary>
	private int fldw;
	private int fldh;

	/// <summary>
	/// Pending action: -1 while waiting for input, otherwise 0 start, 1 shop or 2 OK, matching the
	/// switch at the end of the countdown.
	/// </summary>
	private int pbn;
	/// <summary>
	/// Frames left in the exit countdown, starting at 105: 60 frames of blinking, the fade-out at
	/// 45, then the scene change at 0.
	/// </summary>
	private int pbc;
	private Vector2 tp;
	private Collider2D col;

	private CharParent stagesCP;
	private BGParent stagesBGP;
	private SpriteRenderer buttonSR;
	/// <summary>
	/// Sprites of the five character buttons, indexed the same way as Game_MyCtrl.mychr.
	/// </summary>
	private SpriteRenderer[] charaSR = new SpriteRenderer[5];
	private Transform[] marchTR = new Transform[2];

	private SoundManager soundM;

	void Start () {
		charaSR[0] = GameObject.Find("button_mona").GetComponent<SpriteRenderer>();
		charaSR[1] = GameObject.Find("button_giko").GetComponent<SpriteRenderer>();
		charaSR[2] = GameObject.Find("button_moraler").GetComponent<SpriteRenderer>();
		charaSR[3] = GameObject.Find("button_ci").GetComponent<SpriteRenderer>();
		charaSR[4] = GameObject.Find("button_fusa").GetComponent<SpriteRenderer>();
		stagesCP = GameObject.Find("CharParent_Stage").GetComponent<CharParent>();
		stagesBGP = GameObject.Find("BGParent_StageSel").GetComponent<BGParent>();
		marchTR[0] = GameObject.Find("StageSel_march0").transform;
		marchTR[1] = GameObject.Find("StageSel_march1").transform;

		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		soundM.bgmPlay(1, 0.5f);

		pbn = -1;
		pbc = 105;

		// Only the stored character is lit here; the click handlers below dim all five before
		// lighting one.
		charaSR[Game_MyCtrl.mychr].color = new Color(1f, 1f, 1f, 1f);

		// Labels stay seven characters wide because the space is dropped once the number has two
		// digits: stage 8 shows "STAGE 9", stage 9 shows "STAGE10", and stage 16 shows " EXTRA ".
		if(Game_WarpJudge.stage == 16){
			stagesCP.SetText(" EXTRA ", 1f, 1f, 1f);
		}else if(Game_WarpJudge.stage >= 9){
			stagesCP.SetText("STAGE" + (Game_WarpJudge.stage + 1).ToString(), 1f, 1f, 1f);
		}else{
			stagesCP.SetText("STAGE " + (Game_WarpJudge.stage + 1).ToString(), 1f, 1f, 1f);
		}

		csvCB.CSVRead("Stages/stagesel_field");
		// Each stage takes 13 columns, plus 10 more. With the extra flag the width is 16 * 13 + 10
		// = 218, the full field; otherwise cstage is capped at 15, so cstage 3 gives 3 * 13 + 10 =
		// 49.
		if(Game_WarpJudge.estagef >= 1){
			fldw = 218;
		}else{
			fldw = Mathf.Min(Game_WarpJudge.cstage, 15) * 13 + 10;
		}
		fldh = int.Parse(csvCB.csvDatas[0][2]);

		stagesBGP.ChangeScr(fldw, fldh);
		// CSV row fldh - h is drawn at field row h, so the last CSV row lands at h = 0 and CSV row
		// 1 at the top. Column w reads cells w*3+1 and w*3+2 and combines them as second * 32 +
		// first, so 5 and 3 give 3 * 32 + 5 = 101.
		for(int h=0; h<fldh; h++){
			for(int w=0; w<fldw; w++){
				stagesBGP.SetChip(w,h, int.Parse(csvCB.csvDatas[fldh - 1 - h + 1][w * 3 + 2]) * 32 + int.Parse(csvCB.csvDatas[fldh - 1 - h + 1][w * 3 + 1]),1f,1f,1f);
			}
		}

		// Places one marker tile per reached stage, at most 16, at column b*13+9 of row 6; cstage
		// 3 gives columns 9, 22, 35 and 48. Tile 415 marks a stage whose sclbtnf flag is set and
		// 414 one whose flag is clear.
		for(int b=0; b<Mathf.Min(Game_WarpJudge.cstage + 1, 16); b++){
			if(Game_WarpJudge.sclbtnf[b]){
				stagesBGP.SetChip(b * 13 + 9, 6, 415,1f,1f,1f);
			}else{
				stagesBGP.SetChip(b * 13 + 9, 6, 414,1f,1f,1f);
			}
		}
		// Each stage shifts the field 2.08 units left, which is 13 columns of 0.16 units; stage 2
		// gives x = -4.16 - 0.80 = -4.96.
		stagesBGP.OfsBG(new Vector3(Game_WarpJudge.stage * -2.08f - 0.80f, -0.6f, 0f));

		// The two markers move by the same 2.08 per stage, so they stay in place against the
		// field.
		marchTR[0].position = new Vector3(Game_WarpJudge.stage * -2.08f + 31.72f, -0.04f, 0f);
		marchTR[1].position = new Vector3(Game_WarpJudge.stage * -2.08f + 33.56f, -0.20f, 0f);

		FadeChange.isFadeIn = true;
	}

	void Update () {
		// Input is read only while no action is pending.
		if(pbn == -1){
			if(Input.GetMouseButtonDown(0)){
				// The click is converted to world space and matched against the 2D collider under
				// it; a click on empty space does nothing.
				tp  = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				col = Physics2D.OverlapPoint(tp);
				if(col != null){
					// Each of the five tags below selects a character by index: it sets mychr,
					// dims all five buttons to half brightness and lights the chosen one, so
					// exactly one button is lit afterwards.
					if(col.gameObject.tag == "Button_NewGame"){
						soundM.sePlay(0, 0.75f);
						Game_MyCtrl.mychr = 0;
						for(int b=0; b<5; b++){
							charaSR[b].color = new Color(0.50f, 0.50f, 0.50f, 1f);
						}
						charaSR[Game_MyCtrl.mychr].color = new Color(1f, 1f, 1f, 1f);
					}else if(col.gameObject.tag == "Button_Continue"){
						soundM.sePlay(0, 0.75f);
						Game_MyCtrl.mychr = 1;
						for(int b=0; b<5; b++){
							charaSR[b].color = new Color(0.50f, 0.50f, 0.50f, 1f);
						}
						charaSR[Game_MyCtrl.mychr].color = new Color(1f, 1f, 1f, 1f);
					}else if(col.gameObject.tag == "Button_Manual"){
						soundM.sePlay(0, 0.75f);
						Game_MyCtrl.mychr = 2;
						for(int b=0; b<5; b++){
							charaSR[b].color = new Color(0.50f, 0.50f, 0.50f, 1f);
						}
						charaSR[Game_MyCtrl.mychr].color = new Color(1f, 1f, 1f, 1f);
					}else if(col.gameObject.tag == "Button_STest"){
						soundM.sePlay(0, 0.75f);
						Game_MyCtrl.mychr = 3;
						for(int b=0; b<5; b++){
							charaSR[b].color = new Color(0.50f, 0.50f, 0.50f, 1f);
						}
						charaSR[Game_MyCtrl.mychr].color = new Color(1f, 1f, 1f, 1f);
					}else if(col.gameObject.tag == "Button_Delete"){
						soundM.sePlay(0, 0.75f);
						Game_MyCtrl.mychr = 4;
						for(int b=0; b<5; b++){
							charaSR[b].color = new Color(0.50f, 0.50f, 0.50f, 1f);
						}
						charaSR[Game_MyCtrl.mychr].color = new Color(1f, 1f, 1f, 1f);
					}else if(col.gameObject.tag == "Button_SPrev"){
						//Stage Prev
						soundM.sePlay(0, 0.75f);
						// Steps back one stage, clamped at 0; from the extra stage 16 this goes to
						// 15.
						Game_WarpJudge.stage = Mathf.Max(Game_WarpJudge.stage - 1, 0);
						if(Game_WarpJudge.stage == 16){
							stagesCP.SetText(" EXTRA ", 1f, 1f, 1f);
						}else if(Game_WarpJudge.stage >= 9){
							stagesCP.SetText("STAGE" + (Game_WarpJudge.stage + 1).ToString(), 1f, 1f, 1f);
						}else{
							stagesCP.SetText("STAGE " + (Game_WarpJudge.stage + 1).ToString(), 1f, 1f, 1f);
						}
						stagesBGP.OfsBG(new Vector3(Game_WarpJudge.stage * -2.08f - 0.79f, -0.60f, 0f));
						// This second call sets the final offset, the same -0.80 that Start uses.
						stagesBGP.OfsBG(new Vector3(Game_WarpJudge.stage * -2.08f - 0.80f, -0.60f, 0f));

						marchTR[0].position = new Vector3(Game_WarpJudge.stage * -2.08f + 31.72f, -0.04f, 0f);
						marchTR[1].position = new Vector3(Game_WarpJudge.stage * -2.08f + 33.56f, -0.20f, 0f);
					}else if(col.gameObject.tag == "Button_SNext"){
						//Stage Next
						soundM.sePlay(0, 0.75f);
						// Stage 16 is reached only from stage 15 or higher with the extra flag
						// set. Otherwise the next stage is capped both by the furthest reached
						// stage and by 15, so stage 4 with cstage 4 stays at 4.
						if(Game_WarpJudge.stage >= 15 && Game_WarpJudge.estagef >= 1){
							Game_WarpJudge.stage = 16;
						}else{
							Game_WarpJudge.stage = Mathf.Min(Game_WarpJudge.stage + 1, Game_WarpJudge.cstage, 15);
						}
						if(Game_WarpJudge.stage == 16){
							stagesCP.SetText(" EXTRA ", 1f, 1f, 1f);
						}else if(Game_WarpJudge.stage >= 9){
							stagesCP.SetText("STAGE" + (Game_WarpJudge.stage + 1).ToString(), 1f, 1f, 1f);
						}else{
							stagesCP.SetText("STAGE " + (Game_WarpJudge.stage + 1).ToString(), 1f, 1f, 1f);
						}
						stagesBGP.OfsBG(new Vector3(Game_WarpJudge.stage * -2.08f - 0.81f, -0.60f, 0f));
						stagesBGP.OfsBG(new Vector3(Game_WarpJudge.stage * -2.08f - 0.80f, -0.60f, 0f));

						marchTR[0].position = new Vector3(Game_WarpJudge.stage * -2.08f + 31.72f, -0.04f, 0f);
						marchTR[1].position = new Vector3(Game_WarpJudge.stage * -2.08f + 33.56f, -0.20f, 0f);
					}else if(col.gameObject.tag == "Button_Start"){
						//Stage Start
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						soundM.sePlay(1, 0.75f);
						pbn = 0;
					}else if(col.gameObject.tag == "Button_Shop"){
						//Go to Shop
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						soundM.sePlay(1, 0.75f);
						pbn = 1;
					}else if(col.gameObject.tag == "Button_OK"){
						//OK
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						soundM.sePlay(2, 0.75f);
						pbn = 2;
					}
				}
			}
		}else{
			// Blinks while pbc is above 45. At 104, 94, … 54 (remainder 9) the button turns grey,
			// and at 99, 89, … 49 (remainder 4) it turns white again, giving six blinks in 60
			// frames.
			pbc--;
			if(pbc>45){
				if((pbc - 45) % 10 == 9){
					buttonSR.color = new Color(0.50f, 0.50f, 0.50f, 1f);
				}else if((pbc - 45) % 10 == 4){
					buttonSR.color = new Color(1f, 1f, 1f, 1f);
				}
			}else if(pbc == 45){
				// The fade-out gets 45 frames before the scene changes.
				FadeChange.isFadeOut = true;
			}else if(pbc <= 0){
				// The SoundManager object is kept alive across the load and its BGM is stopped
				// before pbn picks the target scene.
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				soundM.bgmStop();
				switch(pbn){
					case 0:
						Game_WarpJudge.area = -1;
						Application.LoadLevel("game");
						break;
					case 1:
						Application.LoadLevel("ishop");
						break;
					case 2:
						// Saves progress into PlayerPrefs under a per-slot prefix built from
						// savedn, with 0 giving "File_A_", 1 giving "File_B_" and so on.
						PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_CStage", Game_WarpJudge.cstage);
						PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_EStageF", Game_WarpJudge.estagef);
						PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_Coin", Game_WarpJudge.coin);
						PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_Zanki", Game_WarpJudge.zanki);
						PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_PDrink", Game_WarpJudge.pdrink);
						PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_SDrink", Game_WarpJudge.sdrink);
						PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_FallG", Game_WarpJudge.fallg);
						PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_LifeUp", Game_WarpJudge.lifeup);
						PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_AtkUp", Game_WarpJudge.atkup);
						// Boolean flags are stored as 1 or 0, because PlayerPrefs holds only ints,
						// floats and strings.
						if(Game_WarpJudge.wpnp[0]){
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_WpnP_R", 1);
						}else{
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_WpnP_R", 0);
						}
						if(Game_WarpJudge.wpnp[1]){
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_WpnP_Y", 1);
						}else{
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_WpnP_Y", 0);
						}
						if(Game_WarpJudge.wpnp[2]){
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_WpnP_S", 1);
						}else{
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_WpnP_S", 0);
						}
						if(Game_WarpJudge.wpnp[3]){
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_WpnP_G", 1);
						}else{
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_WpnP_G", 0);
						}
						if(Game_WarpJudge.wpnp[4]){
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_WpnP_K", 1);
						}else{
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_WpnP_K", 0);
						}
						if(Game_WarpJudge.exitp){
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_ExitP", 1);
						}else{
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_ExitP", 0);
						}
						if(Game_WarpJudge.cchange){
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_CChange", 1);
						}else{
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_CChange", 0);
						}
						if(Game_WarpJudge.spow){
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_SPow", 1);
						}else{
							PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_SPow", 0);
						}
						// All 16 stage flags are written with a two-digit suffix, so stage 3
						// becomes "_SclBtnF_03".
						for(int s=0; s<16; s++){
							if(Game_WarpJudge.sclbtnf[s]){
								PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_SclBtnF_" + s.ToString("D2"), 1);
							}else{
								PlayerPrefs.SetInt("File_" + ((char)(Game_WarpJudge.savedn + 65)).ToString() + "_SclBtnF_" + s.ToString("D2"), 0);
							}
						}
						// Save writes the keys before the title scene is loaded.
						PlayerPrefs.Save();
						Application.LoadLevel("title");
						break;
				}
			}
		}
	}
}

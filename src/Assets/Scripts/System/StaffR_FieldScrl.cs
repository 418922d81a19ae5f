/*
 * Runs the credits roll, with one frame counter srt advancing each Update. Every 32 frames it
 * reads the next b_staff line and spawns a centred text prefab for a non-empty line; the end
 * marker instead shows the closing texts and sets endf. Alongside this it spawns character sprites
 * from b_object on their listed frames. Once endf is set, a click plays a sound and a 46-frame
 * countdown fades out and loads the stage select.
 */
using UnityEngine;

public class StaffR_FieldScrl : MonoBehaviour {
	private int pbn;
	private int pbc;

	private int srt;
	private bool endf;

	private CSVReader csvCB = new CSVReader();
	/// <summary>
	/// One entry per 32 frames, with empty strings as gaps and "*****" ending the roll; the marker
	/// must stay the last entry, or indexing runs past the array.
	/// </summary>
	private string[] b_staff = new string[] {
		"",
		"",
		"",
		"MONA\'S ADVENTURE VI",
		"",
		"CAST",
		"",
		"",
		"",
		"",
		"",
		"MONA",
		"",
		"",
		"",
		"GIKO",
		"",
		"",
		"",
		"MORALER",
		"",
		"",
		"",
		"CI",
		"",
		"",
		"",
		"FUSAGIKO",
		"",
		"",
		"",
		"",
		"PYONPON",
		"",
		"",
		"",
		"SLIDEM",
		"",
		"",
		"",
		"UCYCLE-C",
		"",
		"",
		"",
		"USSILE",
		"",
		"",
		"",
		"PYONCHRO",
		"",
		"",
		"",
		"PYONCHUK",
		"",
		"",
		"",
		"UCYCLE-Y",
		"",
		"",
		"",
		"PYONDON",
		"",
		"",
		"",
		"KONIRANG",
		"",
		"",
		"",
		"TOKILAP",
		"",
		"",
		"",
		"RAJET",
		"",
		"",
		"",
		"USASWORD",
		"",
		"",
		"",
		"BUNNYMITE",
		"",
		"",
		"",
		"USARKY",
		"",
		"",
		"",
		"RABBIRILL",
		"",
		"",
		"",
		"USA JIEN",
		"",
		"",
		"",
		"PYONROW",
		"",
		"",
		"",
		"RABBIPRESS",
		"",
		"",
		"",
		"TOTSUWALL",
		"",
		"",
		"",
		"CARROTMAN",
		"",
		"",
		"",
		"AKAUSAN",
		"",
		"",
		"",
		"BUNNY MARIMO",
		"",
		"",
		"",
		"BUNNY ICE",
		"",
		"",
		"",
		"",
		"RABBIUS MK-I",
		"",
		"",
		"",
		"RABBIUS MK-II",
		"",
		"",
		"",
		"RABBIUS MK-III",
		"",
		"",
		"",
		"RABBIUS MK-IV",
		"",
		"",
		"",
		"RABBIUS MK-V",
		"",
		"",
		"",
		"",
		"MARCH RABBIT",
		"",
		"",
		"",
		"GANA",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"STAFF",
		"",
		"",
		"",
		"",
		"PLANNER",
		"",
		"ralvedor",
		"",
		"",
		"",
		"MAIN PROGRAMMER",
		"",
		"ralvedor",
		"",
		"",
		"",
		"GRAPHIC DESIGNER",
		"",
		"ralvedor",
		"",
		"",
		"",
		"STAGE EDITOR",
		"",
		"ralvedor",
		"",
		"",
		"",
		"SOUND EDITOR",
		"",
		"(C) HARU SAKAMI",
		"(C) ON-JIN",
		"(C) PANICPUMPKIN",
		"",
		"",
		"",
		"SPECIAL THANKS",
		"",
		"5-CHANNEL",
		"MAPARRANGER",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"*****",
	};

	/// <summary>
	/// Triples of spawn frame, srChr index and flip flag (0 unflipped, 1 flipped), 35 in all to
	/// match the loop below; the triple 688, 3, 1 shows srChr[3] mirrored at frame 688.
	/// </summary>
	private int[] b_object = new int[] {
		304,  0, 1,
		432,  1, 1,
		560,  2, 1,
		688,  3, 1,
		816,  4, 1,
		976 , 5, 1,
		1104, 6, 1,
		1232, 7, 1,
		1360, 8, 1,
		1488, 9, 1,
		1616,10, 1,
		1744,11, 1,
		1872,12, 1,
		2000,13, 1,
		2128,14, 0,
		2256,15, 1,
		2384,16, 0,
		2512,17, 1,
		2640,18, 0,
		2768,19, 1,
		2896,20, 1,
		3024,21, 1,
		3152,22, 0,
		3280,23, 0,
		3408,24, 1,
		3536,25, 0,
		3664,26, 1,
		3792,27, 1,
		3952,28, 1,
		4080,29, 1,
		4208,30, 1,
		4336,31, 1,
		4464,32, 0,
		4608,33, 1,
		4752,34, 0,
	};

	public Sprite[] srChr;
	private SoundManager soundM;

	void Start () {
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		soundM.bgmPlay(16, 0.50f);

		pbn = -1;
		// Starts at 46, so the first decrement reaches 45 and the fade-out begins right after the
		// click.
		pbc = 46;

		srt = -1;
		endf = false;
		FadeChange.isFadeIn = true;
	}

	void Update () {
		// After the roll ends, only the exit input and the countdown run.
		if(endf){
			if(pbn == -1){
				if(Input.GetMouseButtonDown(0)){
					soundM.sePlay(2, 0.75f);
					pbn = 0;
				}
			}else{
				pbc--;
				if(pbc == 45){
					FadeChange.isFadeOut = true;
				}else if(pbc <= 0){
					DontDestroyOnLoad(GameObject.Find("SoundManager"));
					Application.LoadLevel("ssel");
				}
			}
		}else{
			srt++;
			if(srt % 32 == 0){
				if(b_staff[srt / 32] == "*****"){
					endf = true;
					GameObject.Find("CharParent_TFP").GetComponent<CharParent>().SetText("THANKS FOR PLAYING!!", 1f, 1f, 1f);
					GameObject.Find("CharParent_PB").GetComponent<CharParent>().SetText    ("PRESENTED BY"     , 1f, 1f, 1f);
					GameObject.Find("CharParent_TJ").GetComponent<CharParent>().SetText    ("BRINOBEX"        , 0.25f, 1f, 1f);
				}else if(b_staff[srt / 32] != ""){
					GameObject gobjscr = Resources.Load("Prefabs/CharParent_SR") as GameObject;
					GameObject gloadscr = Instantiate(gobjscr);
					// Centres the text on x = 0 at 0.08 units per character, so a 4-letter line
					// starts at -0.12; -1.52 is the same spawn height the cast sprites use.
					gloadscr.transform.position = new Vector3(-(b_staff[srt / 32].Length - 1) * 0.04f, -1.52f, 0f);
					gloadscr.GetComponent<CharParent>().SetText(b_staff[srt / 32], 1f, 1f, 1f);
				}
			}
			// Every b_object entry is checked each frame, and an entry fires only on the exact
			// frame equal to its first value.
			for(int o = 0; o < 35; o++){
				if(srt == b_object[o * 3 + 0]){
					GameObject gobjscr = Resources.Load("Prefabs/CastObject_SR") as GameObject;
					GameObject gloadscr = Instantiate(gobjscr);
					gloadscr.transform.position = new Vector3(0f, -1.52f, 0f);
					gloadscr.GetComponent<SpriteRenderer>().sprite = srChr[b_object[o * 3 + 1]];
					if(b_object[o * 3 + 2] == 0){
						gloadscr.GetComponent<SpriteRenderer>().flipX = false;
					}else{
						gloadscr.GetComponent<SpriteRenderer>().flipX = true;
					}
				}
			}
		}
	}
}

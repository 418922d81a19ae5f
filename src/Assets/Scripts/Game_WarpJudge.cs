/*
 * Runs the game scene's area flow and keeps the run's shared state in statics. Start refills life
 * and power only on a fresh stage (area -1); then AreaStart resets the player statics, loads the
 * area through Game_StageInit and starts the fade in. Update steps gamef from 0 (waiting for the
 * fade in) to 1 (play, with miss and warp checks) to 2 (waiting for the fade out, then picking the
 * next scene). OnBoss closes the boss room's walls through SetShut, which writes each chip into
 * both the drawn map and Game_StageInit's arrays.
 */
using UnityEngine;

public class Game_WarpJudge : MonoBehaviour {

	public static int		gamef;				// 0:開始前 1:プレイ中 2:エリアを出る
	public static int		missc;
	public static int		coin;
	public static int		lifeup;
	public static int		pdrink;
	public static int		sdrink;
	/// <summary>
	/// Set back to 2 on game over, when a miss takes it below 0.
	/// </summary>
	public static int		zanki	= 2;
	public static int		area	= -1;		// -1:ステージ開始 -3:ステージクリア
	public static int		atkup;
	public static int		stage;
	public static int		cstage;
	public static int		estagef;
	public static int		fallg;
	public static int		savedn;
	public static bool		pausef;
	public static bool		iboxf;
	public static bool		missf;
	public static bool		sclbtnsf;
	public static bool		bossf;
	public static bool		exitp;
	public static bool		cchange;
	public static bool		spow;
	public static bool[]	wpnp	= new bool[5];
	public static bool[]	sclbtnf	= new bool[16];
	/// <summary>
	/// One entry per stage 0 to 16, filled from each area file's header by Game_StageInit.Load.
	/// </summary>
	public static int[]		sclarea	= new int[17];
	public static GameObject bossob;

	// キャラクタごとの攻撃時間, ジャンプ力, 走る速さ (モナー, ギコ, モララー, しぃ, フサギコ)
	private int[]			pfatst	= { 15, 18, 12, 15, 12 };
	private float[]			pfjht	= { 5.5f, 5.25f, 5.5f, 5.0f, 5.75f };
	private float[]			pfrst	= { 2.0f, 2.0f, 1.75f, 2.0f, 2.25f };

	private int				warpa;				// ワープ先のエリア (-1:なし)
	private float			bossl;				// ボスの最大ライフ
	private Transform[]		guageTR = new Transform[3];
	private CharParent		zankiCP;
	private Game_FieldScrl	fieldFS;
	private SoundManager	soundM;

	void Start() {
		guageTR[0]	= GameObject.Find("Guage_Life").transform;
		guageTR[1]	= GameObject.Find("Guage_Pow").transform;
		guageTR[2]	= GameObject.Find("Guage_Boss").transform;
		zankiCP		= GameObject.Find("CharParent_Zanki").GetComponent<CharParent>();
		fieldFS		= GetComponent<Game_FieldScrl>();
		soundM		= GameObject.Find("SoundManager").GetComponent<SoundManager>();

		// After a warp or a miss, area is already 0 or more, so this refill is skipped and power
		// carries over.
		if(area == -1) {
			area				= 0;
			sclbtnsf			= false;
			Game_MyCtrl.mylife	= lifeup + 8;
			Game_MyCtrl.mypow	= 0.0f;
		}
		AreaStart();
	}

	// エリアの開始
	void AreaStart() {
		gamef		= 0;
		pausef		= false;
		iboxf		= false;
		missf		= false;
		missc		= 0;
		bossf		= false;
		bossob		= null;
		warpa		= -1;

		// mychr indexes the per-character tables, so it must be 0 to 4.
		Game_MyCtrl.pfats	= pfatst[Game_MyCtrl.mychr];
		Game_MyCtrl.pfjh	= pfjht[Game_MyCtrl.mychr];
		Game_MyCtrl.pfrs	= pfrst[Game_MyCtrl.mychr];
		Game_MyCtrl.myatn	= 0;
		Game_MyCtrl.myatt	= 0;
		Game_MyCtrl.myatch	= 0;
		Game_MyCtrl.myatcn	= 0;
		Game_MyCtrl.mymuts	= 0;
		Game_MyCtrl.mydam	= 0;
		Game_MyCtrl.mymutd	= 0;
		Game_MyCtrl.myj		= 1;
		Game_MyCtrl.mydj	= 0;
		Game_MyCtrl.mys		= false;
		Game_MyCtrl.myh		= 1;
		Game_MyCtrl.mycvx	= 0.0f;
		Game_MyCtrl.mycvy	= 0.0f;
		Game_MyCtrl.mylift	= null;

		new Game_StageInit().StageInit();
		fieldFS.BGScr(true);
		fieldFS.LakeA();

		DrawGuage(0);
		DrawGuage(1);
		DrawGuage(2);
		DrawZanki(zanki);
		// Music track 2 + stage % 10, so stage 13 plays track 5.
		soundM.bgmPlay(2 + stage % 10, 0.5f);
		FadeChange.isFadeIn = true;
	}

	void Update() {
		int		i;

		if(gamef == 0) {
			if(! FadeChange.isFadeIn) {
				gamef = 1;
			}
		} else if(gamef == 1) {
			if(missf) {
				if(missc <= 0) {
					FadeChange.isFadeOut	= true;
					gamef					= 2;
				}
			} else if(! pausef && ! iboxf) {
				// ワープ判定
				for(i = 0; i < Game_StageInit.fldwpc; i++) {
					// Compares the cell under the player: myx 200 and myy 47 give cell (12, 2).
					// The first matching warp wins.
					if(Mathf.FloorToInt(Game_MyCtrl.myx / 16) == Game_StageInit.fldwp[i,0] && Mathf.FloorToInt(Game_MyCtrl.myy / 16) == Game_StageInit.fldwp[i,1]) {
						soundM.sePlay(3, 0.75f);
						warpa					= Game_StageInit.fldwp[i,2];
						FadeChange.isFadeOut	= true;
						gamef					= 2;
						break;
					}
				}
			}
		} else if(gamef == 2) {
			if(! FadeChange.isFadeOut) {
				// Kept so the sound manager survives the scene load below.
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				// Checked in this order: stage clear (area -3), then miss, then warp. With none of
				// these, the ending branch runs.
				if(area == -3) {
					ScrCheck();
				} else if(missf) {
					zanki--;
					if(zanki < 0) {
						// ゲームオーバー
						zanki	= 2;
						soundM.bgmStop();
						Application.LoadLevel("ssel");
					} else {
						Game_MyCtrl.mylife	= lifeup + 8;
						Application.LoadLevel("game");
					}
				} else if(warpa >= 0) {
					area = warpa;
					// A warp into area 1 of stage 15 shows story scene 3 before the area loads.
					if(stage == 15 && area == 1) {
						// 決戦前のデモを経てボスのエリアへ
						soundM.bgmStop();
						Application.LoadLevel("storyd_3");
					} else {
						Application.LoadLevel("game");
					}
				} else {
					// 三月ウサギを倒した: エンディングへ
					estagef = 1;
					cstage	= 15;
					soundM.bgmStop();
					Application.LoadLevel("storyd_4");
				}
			}
		}
	}

	// ステージクリア
	void ScrCheck() {
		if(stage < 16) {
			sclbtnf[stage]	= sclbtnf[stage] || sclbtnsf;
			// A clear of stage 3 with cstage 2 gives 4, and a clear of stage 15 leaves 15, the
			// cap.
			cstage			= Mathf.Min(Mathf.Max(cstage, stage + 1), 15);
		}
		soundM.bgmStop();
		Application.LoadLevel("ssel");
	}

	// ゲージの描画 (0:ライフ 1:パワー 2:ボス)
	public void DrawGuage(int n) {
		float	f = 0.0f;

		switch(n) {
		case 0:
			// Life is measured out of lifeup + 8: lifeup 2 and life 5 give 5/10 = 0.5. Negative
			// life draws an empty bar.
			f = Mathf.Max(Game_MyCtrl.mylife, 0) / (float)(lifeup + 8);
			break;
		case 1:
			// Power is out of 10 and is not clamped.
			f = Game_MyCtrl.mypow / 10.0f;
			break;
		case 2:
			// The bar stays empty unless a boss with positive max life is set.
			if(bossob != null && bossl > 0) {
				f = Mathf.Max(bossob.GetComponent<Game_EnemyCtrl>().GetLife(), 0.0f) / bossl;
			}
			break;
		}
		guageTR[n].localScale = new Vector3(f, 1, 1);
	}

	public void DrawZanki(int z) {
		zankiCP.SetText("x" + z.ToString(), 1, 1, 1);
	}

	// ボス戦の開始: ボス部屋の壁 (閉鎖セル 4, 5) を閉じる
	public void OnBoss(int boss, GameObject ob, float life) {
		int		i, j;

		bossf	= true;
		bossob	= ob;
		bossl	= life;
		for(i = 0; i < Game_StageInit.fldshc; i++) {
			// Only boss walls (kinds 4 and 5) not yet closed are handled; fldshf marks each one
			// closed.
			if(Game_StageInit.fldsh[i,3] >= 4 && ! Game_StageInit.fldshf[i]) {
				Game_StageInit.fldshf[i] = true;
				for(j = 0; j < Game_StageInit.fldsh[i,2]; j++) {
					if(Game_StageInit.fldsh[i,3] == 4) {
						// Kind 4 runs right from its cell using chip 5; kind 5 runs down using
						// chip 6.
						SetShut(j + Game_StageInit.fldsh[i,0], Game_StageInit.fldsh[i,1], 5);
					} else {
						SetShut(Game_StageInit.fldsh[i,0], -j + Game_StageInit.fldsh[i,1], 6);
					}
				}
			}
		}
		DrawGuage(2);
		if(boss == 5) {
			soundM.bgmPlay(13, 0.5f);
		} else {
			soundM.bgmPlay(12, 0.5f);
		}
	}

	void SetShut(int x, int y, int chip) {
		GetComponent<BGParent>().SetChip(x, y, chip, 1, 1, 1);
		// The map arrays take the same chip with a solid hit kind, so the wall blocks as well as
		// shows.
		Game_StageInit.fld[y * Game_StageInit.fldw + x]		= chip;
		Game_StageInit.fldhit[y * Game_StageInit.fldw + x]	= Game_StageInit.HSOLID;
	}
}

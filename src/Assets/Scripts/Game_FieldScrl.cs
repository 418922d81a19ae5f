/*
 * Keeps the play-field view on the player ship each frame: BGScr moves the static pixel offsets
 * scrx and scry one pixel at a time until the ship is near the screen centre, the field edge is
 * reached, or the stage's auto-scroll amount for the frame is used up. Each time a step lands on a
 * 16-pixel tile boundary, field enemies whose tile has just reached a margin outside the screen
 * are spawned once through Game_EnemyBorn. The offsets are then applied to the main and back
 * background layers and to the rain and lake sprites, with the back layer wrapped by a period that
 * depends on the background. Update runs this only while the game is unpaused and the ship is
 * alive. It also calls ShutClose, which seals or reopens closure cells when the ship crosses a
 * threshold or the boss dies, and RainA, which steps the weather frames.
 */
using UnityEngine;

///////////////////////////////////////////////////////
//フィールドのスクロールに関するクラスです。シューティング部分をゲームにしている根幹クラスです。
///////////////////////////////////////////////////////
public class Game_FieldScrl : MonoBehaviour{
	/// <summary>
	/// Pixel offsets of the view's left and top edges (scrx, scry), plus frame counters: autosc
	/// flips between 0 and 1 on each scrolling frame, trainc runs 0–159 and rainc runs 0–23.
	/// Because they are static, they are shared and other classes read them through the type name.
	/// </summary>
	public static int scrx, scry, autosc, trainc, rainc;
	/// <summary>
	/// Indices 0–6 are used by RainA and indices 7–8 by LakeA, so the array needs at least nine
	/// entries.
	/// </summary>
	public Sprite[] Rain_Chr;										// 天候のスプライト達
	/// <summary>
	/// mainBGP receives the cell changes made by ShutClose; backBGP is the back layer whose offset
	/// is wrapped.
	/// </summary>
	private BGParent mainBGP, backBGP;
	private Transform rainTR, lakeTR;
	private SpriteRenderer rainSR, lakeSR;
	private Game_EnemyBorn enpEB;
	
	/// <summary>
	/// Caches the scene objects by name once. Each named object must exist when Awake runs, because
	/// GetComponent on a null Find result throws.
	/// </summary>
	private void Awake(){
		//自分とおおもとのコードのインスタンス化
		mainBGP = GameObject.Find("BGParent_Main").GetComponent<BGParent>();
		backBGP = GameObject.Find("BGParent_Back").GetComponent<BGParent>();
		rainTR = GameObject.Find("Rain").transform;
		rainSR = GameObject.Find("Rain").GetComponent<SpriteRenderer>();
		lakeTR = GameObject.Find("Lake").transform;
		lakeSR = GameObject.Find("Lake").GetComponent<SpriteRenderer>();
		enpEB = GameObject.Find("EnemyParent").GetComponent<Game_EnemyBorn>();
	}
	
	// Update is called once per frame
	private void Update(){
		// When paused or when iboxf is set, nothing moves or animates this frame, not even the
		// weather.
		if(!Game_WarpJudge.pausef && !Game_WarpJudge.iboxf){
			if(!Game_WarpJudge.missf){								// ミス状態ではない（つまり自機が生きている）とき
				BGScr(false);										// 背景のスクロール
				ShutClose();										// 閉鎖セルが消える時に対応するやつ
			}else if(Game_StageInit.bbg==(int)E.bbg.train){			// 自機が無く、且つ電車背景のとき
				// After a miss the view stays where it is, but on the train background the scenery
				// keeps sliding: trainc keeps counting, so the back layer, rain and lake move at
				// the same rates as in BGScr.
				trainc = (trainc + 1) % 160;					// 雨と湖のスクロールのカウント
				backBGP.OfsBG(new Vector3((-(trainc*10 - Mathf.Floor(trainc*10/160)*10f*16) - 200)*0.01f, (-Game_FieldScrl.scry - 120)*0.01f, 0));
				rainTR.position = new Vector3((-(trainc*10 - Mathf.Floor(trainc*10/16)*16f) - 200)*0.01f, (-(Game_FieldScrl.scry - Mathf.Floor(Game_FieldScrl.scry/16)*16f) - 120)*0.01f, 0);
				lakeTR.position = new Vector3((-(trainc*10 - Mathf.Floor(trainc*10/8)*8f) - 200)*0.01f, (Mathf.Min(-Game_FieldScrl.scry + Game_StageInit.lakeh*16, 248) - 120)*0.01f, 0);
			}
			RainA();												// 雨のアニメーションと湖のセット
		}
	}
	
	
	// 背景のスクロールのメソッドです
	public void BGScr(bool bornf){
		// When bornf is true, the view is being placed for a newly shown field: a vertical or
		// horizontal auto-scroll snaps to its start edge, the other axis follows the ship, and
		// afterwards every enemy in the whole spawn window is created, not only those on the
		// leading edge. bg[0] holds the direction of the last one-pixel step, and bg[1] holds the
		// screen edge where enemies are checked.
		int[] bg = new int[2];
		int gasc = 0;													// 残り何マスオートスクロールするか
		if(Game_WarpJudge.gamef==1 && !bornf){							// ゲームモードが１かつ背景の出現ではない時
			// gasc alternates between the ceiling and the floor of (autoscr+3)/6, so the average
			// speed is (autoscr+3)/6 pixels per frame. For example, autoscr 4 gives 7/6, so steps
			// of 2 and 1 on alternate frames; autoscr 0 gives 0.5, so 1 then 0. autoscr%3 picks
			// the direction: 0 is down, 1 is right, 2 is up. Outside gamef 1, or when bornf is
			// true, gasc stays 0 and the auto-scroll axis does not move.
			autosc = (autosc+1) % 2;									// オートスクロールのインターバル用
			if(Game_StageInit.autoscr != -1){							// オートスクロールが存在するとき
				if(autosc == 0){									// 横の場合の縦:2/6マス、縦の場合の横:2/6マス
					gasc = Mathf.CeilToInt((Game_StageInit.autoscr+3)/6f);
				}else{													// 横の場合の縦:1/6マス、縦の場合の横:1/6マス
					gasc = Mathf.FloorToInt((Game_StageInit.autoscr+3)/6f);
				}
			}
		}
		
		// Each pass moves scry by one pixel, so no tile boundary tested below is skipped. The
		// ship-following branch stops when myy - scry is 119 or 120, or when scry reaches the top
		// (0) or the bottom limit fldh*16-240; for example, fldh 30 stops at scry 240.
		while(true){													// 無限ループによる自機が画面中央に来るまでのスクロール
			bg[0] = 0;														// 一時変数の初期化
			// autoscr%3 of 0 scrolls downward, so the view starts at the top; 2 scrolls upward, so
			// it starts at the bottom.
			if(bornf && Game_StageInit.autoscr != -1 && Game_StageInit.autoscr%3 != 1){	// 背景の出現時かつオートスクロールㇵ存在し横ではない時
				if(Game_StageInit.autoscr%3 == 0){
					Game_FieldScrl.scry = 0;
				}else{
					Game_FieldScrl.scry = Game_StageInit.fldh*16 - 240;
				}
				break;
			}else if(Game_StageInit.autoscr == -1 || Game_StageInit.autoscr%3 == 1){	// オートスクロールが存在しないか横の時
				if(119 <= Game_MyCtrl.myy - scry  &&  Game_MyCtrl.myy - scry < 121){	// 自機が中央近くにいるとき
					break;
				}else if(Game_MyCtrl.myy - scry >= 121 && Game_StageInit.fldh*16 -241 < scry){	// 自機が中央近くに行く前に底辺に着く時
					break;
				}else if(Game_MyCtrl.myy - scry < 119 && scry <= 0){				// 自機が中央に向かうのに天井に到達する時
					break;
				}else if(Game_MyCtrl.myy - scry >= 121){										// 画面に乗っていて自機が中央より上にいる時
					bg[0]--;	Game_FieldScrl.scry++;
				}else if(Game_MyCtrl.myy - scry < 119){											// 画面に乗っていて自機が中央より下にいる時
					bg[0]++;	Game_FieldScrl.scry--;
				}
			}else{													// オートスクロールが上方向または下方向の時
				// Vertical auto-scroll ignores the ship on this axis and spends gasc one-pixel
				// steps, stopping early at the field edge it is heading toward.
				if(gasc <= 0){															// オートスクロールしきった時
					break;
				}else if(Game_StageInit.autoscr%3 == 0 && Game_StageInit.fldh*16 -241 < scry){	// オートスクロール終了前に底辺に着く時
					break;
				}else if(Game_StageInit.autoscr%3 != 0 && scry <= 0){							// オートスクロール終了前に天井に到達する時
					break;
				}else if(Game_StageInit.autoscr%3 == 0){										// 通常通りオートスクロールする時(下方向)
					bg[0]--;	Game_FieldScrl.scry++;
				}else{																			// 通常通りオートスクロールする時(上方向)
					bg[0]++;	Game_FieldScrl.scry--;
				}
			}
			
			// A break leaves the loop before this point, so this code runs only after a real step,
			// with bg[0] equal to -1 or +1.
			if(!bornf){													// 背景の出現時ではない時
				if(bg[0] < 0){												// 環境が下に動く時
					bg[1] = 320;													// 衝突判定は画面の下端の外側
				}else{														// 環境が上に動く時
					bg[1] = -96;													// 衝突判定は画面の上端の外側
				}
				// Enemies are tested only when scry is tile-aligned, and only those whose row lies
				// exactly at bg[1] in screen pixels: 320 when the view moves down, -96 when it
				// moves up. The column must also fall within -96..480. fldenf marks an entry as
				// spawned, so each entry is created once. Entries with a negative type, and types
				// 45 to 51 during a boss fight, are skipped.
				if(scry%16 == 0){											// 画面が1マス動いた時
					for(int i=0;  i<Game_StageInit.fldenc;  i++){					// 背景上すべての敵爆弾に対して
						if(45 <= Game_StageInit.flden[i,2] && Game_StageInit.flden[i,2] < 52 && Game_WarpJudge.bossf){		// ボスかつ現在ボス戦中の時
							continue;													// 次の敵爆弾にパス
						}else if(Game_StageInit.flden[i,1]*16 - scry == bg[1] &&		// 縦が同期ししかも横が範囲内であり
						-96 <= Game_StageInit.flden[i,0]*16 - scrx &&
						Game_StageInit.flden[i,0]*16 - scrx <= 480 &&
						0 <= Game_StageInit.flden[i,2] && !Game_StageInit.fldenf[i]){	// 出現判定ではなく生存判定の時
							Game_StageInit.fldenf[i] = true;								// 出現判定にして
							// The spawn point is the tile centre, which is the tile index times 16
							// plus 8.
							enpEB.EnemyBorn(i, Game_StageInit.flden[i,2], Game_StageInit.flden[i,0]*16f + 8, Game_StageInit.flden[i,1]*16f + 8, false, 0,0, null);			// 敵爆弾を出現させます
						}
					}
				}
			}
			// gasc counts down only for steps on the auto-scroll axis, so the axis that follows
			// the ship is not limited.
			if(!bornf && Game_StageInit.autoscr != -1 && Game_StageInit.autoscr%3 != 1){	// 背景の出現時ではなく、オートスクロールが存在し横ではない時
				gasc--;														// オートスクロール残余の減算
			}
		}
		
		
		// Same stepping for scrx, with the centre band at 199–200 and the right limit at
		// fldw*16-400. Horizontal auto-scroll only moves right and starts at scrx 0.
		while(true){													// 無限ループによる自機が画面中央に来るまでのスクロール
			bg[0] = 0;														// 一時変数の初期化
			if(bornf && Game_StageInit.autoscr != -1 && Game_StageInit.autoscr%3 == 1){		// 背景の出現時かつオートスクロールㇵ存在し横の時
				Game_FieldScrl.scrx = 0;
				break;
			}else if(Game_StageInit.autoscr == -1 || Game_StageInit.autoscr%3 != 1){	// オートスクロールが存在しないか横ではない時
				if(199 <= Game_MyCtrl.myx - scrx  &&  Game_MyCtrl.myx - scrx < 201){	// 自機が中央近くにいるとき
					break;
				}else if(Game_MyCtrl.myx - scrx >= 201 && Game_StageInit.fldw*16-401 < scrx){		// 自機が中央近くに行く前に端に着く時
					break;
				}else if(Game_MyCtrl.myx - scrx < 199 && scrx <= 0){					// 自機が中央に向かうのに端に到達する時
					break;
				}else if(Game_MyCtrl.myx - scrx >= 201){										// 画面に乗っていて自機が中央より右にいる時
					bg[0]--;	Game_FieldScrl.scrx++;
				}else if(Game_MyCtrl.myx - scrx < 199){											// 画面に乗っていて自機が中央より左にいる時
					bg[0]++;	Game_FieldScrl.scrx--;
				}
			}else{													// オートスクロールが右方向の時
				if(gasc <= 0){															// オートスクロールしきった時
					break;
				}else if(Game_StageInit.fldw*16-401 < scrx){									// オートスクロール終了前に端に着く時
					break;
				}else{																			// 通常通りオートスクロールする時(右方向)
					bg[0]--;	Game_FieldScrl.scrx++;
				}
			}
			
			if(!bornf){												// 背景の出現時ではない時
				if(bg[0] < 0){												// 環境が左に動く時
					bg[1] = 480;													// 衝突判定は画面の右端の外側
				}else{														// 環境が右に動く時
					bg[1] = -96;													// 衝突判定は画面の左端の外側
				}
				// Mirrors the vertical test using columns: enemies are checked at 480 when the
				// view moves right and at -96 when it moves left, with rows within -96..320.
				if(scrx%16 == 0){											// 画面が1マス動いた時
					for(int i=0;  i<Game_StageInit.fldenc;  i++){					// 背景上すべての敵爆弾に対して
						if(45 <= Game_StageInit.flden[i,2] && Game_StageInit.flden[i,2] < 52 && Game_WarpJudge.bossf){		// ボスかつ現在ボス戦中の時
							continue;													// 次の敵爆弾にパス
						}else if(Game_StageInit.flden[i,0]*16 - scrx == bg[1] &&		// 横が同期ししかも縦が範囲内であり
						-96 <= Game_StageInit.flden[i,1]*16 - scry &&
						Game_StageInit.flden[i,1]*16 - scry <= 320 &&
						0 <= Game_StageInit.flden[i,2] && !Game_StageInit.fldenf[i]){	// 出現判定ではなく生存判定の時
							Game_StageInit.fldenf[i] = true;								// 出現判定にして
							enpEB.EnemyBorn(i, Game_StageInit.flden[i,2], Game_StageInit.flden[i,0]*16f + 8, Game_StageInit.flden[i,1]*16f + 8, false, 0,0, null);			// 敵爆弾を出現させます
						}
					}
				}
			}
			
			if(!bornf && Game_StageInit.autoscr != -1 && Game_StageInit.autoscr%3 == 1){	// 背景の出現時ではなく、オートスクロールが存在し横の時
				gasc--;														// オートスクロール残余の減算
			}
		}
		
		// For a newly shown field the edge test becomes a window test: every unspawned enemy whose
		// tile corner lies within -96..480 horizontally and -96..320 vertically in screen pixels
		// is created.
		if(bornf){													// 背景の出現時の時
			for(int i=0;  i<Game_StageInit.fldenc;  i++){					// 背景上すべての敵爆弾に対して
				if(45 <= Game_StageInit.flden[i,2] && Game_StageInit.flden[i,2] < 52 && Game_WarpJudge.bossf){		// ボスかつ現在ボス戦中の時
					continue;													// 次の敵爆弾にパス
				}else if(-96 <= Game_StageInit.flden[i,1]*16 - scry &&
				Game_StageInit.flden[i,1]*16 - scry <= 320 &&
				-96 <= Game_StageInit.flden[i,0]*16 - scrx &&
				Game_StageInit.flden[i,0]*16 - scrx <= 480 &&
				0 <= Game_StageInit.flden[i,2] && !Game_StageInit.fldenf[i]){	// 出現判定ではなく生存判定の時
					Game_StageInit.fldenf[i] = true;								// 出現判定にして
					enpEB.EnemyBorn(i, Game_StageInit.flden[i,2], Game_StageInit.flden[i,0]*16f + 8, Game_StageInit.flden[i,1]*16f + 8, false, 0,0, null);			// 敵爆弾を出現させます
				}
			}
		}
		
		// 背景の視覚的インポジション
		GetComponent<BGParent>().OfsBG(new Vector3((-scrx - 200)*0.01f, (-scry - 120)*0.01f, 0));
		// The main layer above uses the raw offsets. Pixels are scaled by 0.01, and the -200/-120
		// terms put the view's centre at the origin. trainc advances only on normal scrolling
		// frames.
		if(!bornf){													// 背景の出現時ではない時
			trainc = (trainc + 1) % 160;								// 水滴のインターバル
		}
		// Back layers repeat, so their offset is wrapped into one pattern period that differs per
		// background. For donjon the period is 13 tiles (208 px): scrx 500 gives 500 - 2*208 = 84,
		// so the x offset is (-84-200)*0.01 = -2.84. Layers without a y wrap scroll fully on that
		// axis, and the train layer ignores scrx and slides by trainc*10 mod 160.
		switch(Game_StageInit.bbg){
		case (int)E.bbg.donjon: case (int)E.bbg.forest: case (int)E.bbg.greenhouse: case (int)E.bbg.door:
			backBGP.OfsBG(new Vector3((-(scrx - Mathf.Floor(scrx/(13*16)) * 13*16) - 200)*0.01f, (-scry - 120)*0.01f, 0));
			break;
		case (int)E.bbg.stone:
			backBGP.OfsBG(new Vector3((-(scrx - Mathf.Floor(scrx/(5*16)) * 5*16) - 200)*0.01f, (-(scry - Mathf.Floor(scry/(5*16)) * 5*16) - 120)*0.01f, 0));
			break;
		case (int)E.bbg.cave: case (int)E.bbg.rock: case (int)E.bbg.machine: case (int)E.bbg.abyss:
			backBGP.OfsBG(new Vector3((-(scrx - Mathf.Floor(scrx/16) * 16) - 200)*0.01f, (-(scry - Mathf.Floor(scry/16) * 16) - 120)*0.01f, 0));
			break;
		case (int)E.bbg.ruins:
			backBGP.OfsBG(new Vector3((-(scrx - Mathf.Floor(scrx/(6*16)) * 6*16) - 200)*0.01f, (-(scry - Mathf.Floor(scry/(5*16)) * 5*16) - 120)*0.01f, 0));
			break;
		case (int)E.bbg.lake:
			backBGP.OfsBG(new Vector3((-(scrx - Mathf.Floor(scrx/(10*16)) * 10*16) - 200)*0.01f, (-scry - 120)*0.01f, 0));
			break;
		case (int)E.bbg.train:					// 電車の時
			backBGP.OfsBG(new Vector3((-(trainc*10 - Mathf.Floor(trainc*10/160) * 10*16) - 200)*0.01f, (-scry - 120)*0.01f, 0));
			break;
		case (int)E.bbg.space:
			backBGP.OfsBG(new Vector3((-(scrx - Mathf.Floor(scrx/16) * 16) - 200)*0.01f, (-scry - 120)*0.01f, 0));
			break;
		case (int)E.bbg.cmachine:
			backBGP.OfsBG(new Vector3((-(scrx - Mathf.Floor(scrx/32) * 32) - 200)*0.01f, (-(scry - Mathf.Floor(scry/32) * 32) - 120)*0.01f, 0));
			break;
		default: break;
		}
		
		// Rain repeats every 16 px and the lake surface every 8 px horizontally; on the train, the
		// x phase comes from trainc instead of scrx. The lake top sits at lakeh*16 field pixels,
		// converted to screen pixels and capped at 248.
		if(Game_StageInit.bbg==(int)E.bbg.train){					// 背景が電車の時
			rainTR.position = new Vector3((-(trainc*10 - Mathf.Floor(trainc*10/16) * 16) - 200)*0.01f, (-(scry - Mathf.Floor(scry/16) * 16) - 120)*0.01f, 0);
			lakeTR.position = new Vector3((-(trainc*10 - Mathf.Floor(trainc*10/8) * 8) - 200)*0.01f, (Mathf.Min(-scry + Game_StageInit.lakeh*16, 248) - 120)*0.01f, 0);
		}else{																// 通常の背景の時
			rainTR.position = new Vector3((-(scrx - Mathf.Floor(scrx/16) * 16) - 200)*0.01f, (-(scry - Mathf.Floor(scry/16) * 16) - 120)*0.01f, 0);
			lakeTR.position = new Vector3((-(scrx - Mathf.Floor(scrx/8) * 8) - 200)*0.01f, (Mathf.Min(-scry + Game_StageInit.lakeh*16, 248) - 120)*0.01f, 0);
		}
	}
	
	
	
	// 雨のアニメーションのメソッドです
	public void RainA(){
		// rainc cycles 0–23, and the sprite changes on 0, 4, …, 20. Rain uses (rainc%12)/4+1,
		// which gives 1,2,3,1,2,3, so a new frame every 4 frames. Snow uses rainc/8+4, which gives
		// 4,4,5,5,6,6, so each frame is held for 8 frames. Sun always shows sprite 0.
		rainc = (rainc + 1) % 24;											// 雨のアニメーションのインターバル
		if(rainc%4 == 0){													// 画面が4フレーム進むおきに
			switch(Game_StageInit.brain){													// 晴れの時
			case (int)E.brain.sun:
				rainSR.sprite = Rain_Chr[0];
				break;
			case (int)E.brain.rain:												// 雨の時
				rainSR.sprite = Rain_Chr[(rainc%12)/4 + 1];
				break;
			case (int)E.brain.snow:												// 雪の時
				rainSR.sprite = Rain_Chr[rainc/8 + 4];
				break;
			default: break;
			}
		}
	}
	
	
	
	// 湖の画像をセットする時
	public void LakeA(){
		// Chooses the lake sprite and its transparency from laken: lake1 at alpha 0.5, lake2 at
		// 0.75. Any other value leaves the renderer unchanged.
		switch(Game_StageInit.laken){										// 湖のエディター番号が
		case (int)E.laken.lake1:												// 湖1の時
			lakeSR.sprite = Rain_Chr[7];											// 湖1の画像
			lakeSR.color = new Color(1f,1f,1f,0.5f);
			break;
		case (int)E.laken.lake2:												// 湖2の時
			lakeSR.sprite = Rain_Chr[8];											// 湖2の画像
			lakeSR.color = new Color(1f,1f,1f,0.75f);
			break;
		default: break;
		}
	}
	
	
	
	// 閉鎖セルが消える時に対応するやつです
	public void ShutClose(){
		// Each fldsh row holds a start column, start row, cell count and mode. Modes 0–3 seal the
		// run once when the ship crosses a threshold; modes 4 and 5 reopen it once the boss's life
		// is 0 or below. Sealing writes the chip, the fld value and HSOLID into fldhit, all
		// indexed as row*fldw+col, and spawns type 79 on each cell.
		for(int i=0;  i<Game_StageInit.fldshc;  i++){							// 登録している閉鎖セルの数だけループ
			// Mode 0 is a horizontal run going right from the start column. It is sealed once myy
			// exceeds row*16+31; for example, row 10 seals when myy is above 191.
			if(Game_StageInit.fldsh[i,3]==0){							// 右に閉鎖セルを消す方が左にあり下向きに行く時
				if(Game_MyCtrl.myy > (Game_StageInit.fldsh[i,1]+1)*16+15 &&			// 自機が閉鎖セルの下端を越し閉鎖ㇵ未出現の時
				!Game_StageInit.fldshf[i]){
					Game_StageInit.fldshf[i] = true;						// 出現判定を出現済みに
					for(int j=0;  j<Game_StageInit.fldsh[i,2];  j++){		// 閉鎖セルの横の数だけループ
						mainBGP.SetChip(j+ Game_StageInit.fldsh[i,0], Game_StageInit.fldsh[i,1],
						5, 1f, 1f, 1f);							// 閉鎖セル画像のセット
						Game_StageInit.fld[Game_StageInit.fldsh[i,1]*Game_StageInit.fldw + j + Game_StageInit.fldsh[i,0]] = 5;			// 背景の2次元配列を出現後の状態に
						Game_StageInit.fldhit[Game_StageInit.fldsh[i,1]*Game_StageInit.fldw + j + Game_StageInit.fldsh[i,0]] = Game_StageInit.HSOLID;		// 背景の2次元配列を出現後の状態に
						enpEB.EnemyBorn(-1, 79,
						(j + Game_StageInit.fldsh[i,0])*16f + 8, Game_StageInit.fldsh[i,1]*16f + 8, false, 0,0, null);		// 煙セルを出現させます
					}
				}
			}else if(Game_StageInit.fldsh[i,3]==1){						// 下に閉鎖セルを消す方が上にあり右向きに行く時
				// Mode 1 is a vertical run going upward from the start row (row, row-1, …). It is
				// sealed when myx exceeds col*16+23; for example, column 10 seals once myx is
				// above 183.
				if(Game_MyCtrl.myx > (Game_StageInit.fldsh[i,0]+1)*16+7 &&							// 自機が閉鎖セルの右端を越し閉鎖ㇵ未出現の時
				!Game_StageInit.fldshf[i]){
					Game_StageInit.fldshf[i] = true;						// 出現判定を出現済みに
					for(int j=0;  j<Game_StageInit.fldsh[i,2];  j++){		// 閉鎖セルの縦の数だけループ
						mainBGP.SetChip(Game_StageInit.fldsh[i,0], -j+Game_StageInit.fldsh[i,1],
						6, 1f, 1f, 1f);							// 閉鎖セル画像のセット
						Game_StageInit.fld[(-j+Game_StageInit.fldsh[i,1])*Game_StageInit.fldw + Game_StageInit.fldsh[i,0]] = 6;			// 背景の2次元配列を出現後の状態に
						Game_StageInit.fldhit[(-j+Game_StageInit.fldsh[i,1])*Game_StageInit.fldw + Game_StageInit.fldsh[i,0]] = Game_StageInit.HSOLID;		// 背景の2次元配列を出現後の状態に
						enpEB.EnemyBorn(-1, 79,
						Game_StageInit.fldsh[i,0]*16f + 8, (-j+Game_StageInit.fldsh[i,1])*16f + 8, false, 0,0, null);		// 煙セルを出現させます
					}
				}
			}else if(Game_StageInit.fldsh[i,3]==2){						// 右に閉鎖セルを消す方が右にあり下向きに行く時
				// Mode 2 seals the same horizontal run as mode 0, but only when myy drops below
				// row*16-7.
				if(Game_MyCtrl.myy < Game_StageInit.fldsh[i,1]*16-7 &&				// 自機が閉鎖セルの上端から7ピクセル手前を越し閉鎖ㇵ未出現の時
				!Game_StageInit.fldshf[i]){
					Game_StageInit.fldshf[i] = true;						// 出現判定を出現済みに
					for(int j=0;  j<Game_StageInit.fldsh[i,2];  j++){		// 閉鎖セルの横の数だけループ
						mainBGP.SetChip(j+ Game_StageInit.fldsh[i,0], Game_StageInit.fldsh[i,1],
						5, 1f, 1f, 1f);							// 閉鎖セル画像のセット
						Game_StageInit.fld[Game_StageInit.fldsh[i,1]*Game_StageInit.fldw + j + Game_StageInit.fldsh[i,0]] = 5;			// 背景の2次元配列を出現後の状態に
						Game_StageInit.fldhit[Game_StageInit.fldsh[i,1]*Game_StageInit.fldw + j + Game_StageInit.fldsh[i,0]] = Game_StageInit.HSOLID;		// 背景の2次元配列を出現後の状態に
						enpEB.EnemyBorn(-1, 79,
						(j + Game_StageInit.fldsh[i,0])*16f + 8, Game_StageInit.fldsh[i,1]*16f + 8, false, 0,0, null);		// 煙セルを出現させます
					}
				}
			}else if(Game_StageInit.fldsh[i,3]==3){						// 下に閉鎖セルを消す方が下にあり左向きに行く時
				// Mode 3 seals the same upward vertical run as mode 1, but only when myx drops
				// below col*16-7.
				if(Game_MyCtrl.myx < Game_StageInit.fldsh[i,0]*16-7 &&				// 自機が閉鎖セルの左端から7ピクセル手前を越し閉鎖ㇵ未出現の時
				!Game_StageInit.fldshf[i]){
					Game_StageInit.fldshf[i] = true;						// 出現判定を出現済みに
					for(int j=0;  j<Game_StageInit.fldsh[i,2];  j++){		// 閉鎖セルの縦の数だけループ
						mainBGP.SetChip(Game_StageInit.fldsh[i,0], -j+Game_StageInit.fldsh[i,1],
						6, 1f, 1f, 1f);							// 閉鎖セル画像のセット
						Game_StageInit.fld[(-j+Game_StageInit.fldsh[i,1])*Game_StageInit.fldw + Game_StageInit.fldsh[i,0]] = 6;			// 背景の2次元配列を出現後の状態に
						Game_StageInit.fldhit[(-j+Game_StageInit.fldsh[i,1])*Game_StageInit.fldw + Game_StageInit.fldsh[i,0]] = Game_StageInit.HSOLID;		// 背景の2次元配列を出現後の状態に
						enpEB.EnemyBorn(-1, 79,
						Game_StageInit.fldsh[i,0]*16f + 8, (-j+Game_StageInit.fldsh[i,1])*16f + 8, false, 0,0, null);		// 煙セルを出現させます
					}
				}
			}else if(Game_StageInit.fldsh[i,3]==4){						// 右に閉鎖セルを消す方がボス（対応不能）の時
				// Modes 4 and 5 act only on an entry whose flag is already true, and they clear
				// it, so the reopening runs once. The boss object is checked for null before its
				// Game_EnemyCtrl is read. Cells go back to chip 0, fld 0 and HOPEN.
				if(Game_WarpJudge.bossob != null && Game_WarpJudge.bossf &&	// ボス破壊完了していて且つ閉鎖ㇵ出現済みの時
				Game_WarpJudge.bossob.GetComponent<Game_EnemyCtrl>().GetLife() <= 0 &&
				Game_StageInit.fldshf[i]){
					Game_StageInit.fldshf[i] = false;						// 出現判定を未出現に
					for(int j=0;  j<Game_StageInit.fldsh[i,2];  j++){		// 閉鎖セルの横の数だけループ
						mainBGP.SetChip(j+ Game_StageInit.fldsh[i,0], Game_StageInit.fldsh[i,1], 0, 1f, 1f, 1f);		// 対応する画像の消去
						Game_StageInit.fld[Game_StageInit.fldsh[i,1]*Game_StageInit.fldw + j + Game_StageInit.fldsh[i,0]] = 0;		// 背景の2次元配列を初期状態に
						Game_StageInit.fldhit[Game_StageInit.fldsh[i,1]*Game_StageInit.fldw + j + Game_StageInit.fldsh[i,0]] = Game_StageInit.HOPEN;		// 背景の2次元配列を初期状態に
						enpEB.EnemyBorn(-1, 79,
						(j + Game_StageInit.fldsh[i,0])*16f + 8, Game_StageInit.fldsh[i,1]*16f + 8, false, 0,0, null);		// 煙セルを出現させます
					}
				}
			}else if(Game_StageInit.fldsh[i,3]==5){						// 下に閉鎖セルを消す方がボス（対応不能）の時
				// Vertical counterpart of mode 4, walking upward from the start row.
				if(Game_WarpJudge.bossob != null && Game_WarpJudge.bossf &&	// ボス破壊完了していて且つ閉鎖ㇵ出現済みの時
				Game_WarpJudge.bossob.GetComponent<Game_EnemyCtrl>().GetLife() <= 0 &&
				Game_StageInit.fldshf[i]){
					Game_StageInit.fldshf[i] = false;						// 出現判定を未出現に
					for(int j=0;  j<Game_StageInit.fldsh[i,2];  j++){		// 閉鎖セルの縦の数だけループ
						mainBGP.SetChip(Game_StageInit.fldsh[i,0], -j+Game_StageInit.fldsh[i,1], 0, 1f, 1f, 1f);		// 対応する画像の消去
						Game_StageInit.fld[(-j+Game_StageInit.fldsh[i,1])*Game_StageInit.fldw + Game_StageInit.fldsh[i,0]] = 0;		// 背景の2次元配列を初期状態に
						Game_StageInit.fldhit[(-j+Game_StageInit.fldsh[i,1])*Game_StageInit.fldw + Game_StageInit.fldsh[i,0]] = Game_StageInit.HOPEN;		// 背景の2次元配列を初期状態に
						enpEB.EnemyBorn(-1, 79,
						Game_StageInit.fldsh[i,0]*16f + 8, (-j+Game_StageInit.fldsh[i,1])*16f + 8, false, 0,0, null);		// 煙セルを出現させます
					}
				}
			}
		}
	}
}

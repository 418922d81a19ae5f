/*
 * Handles this enemy's 2D trigger contacts during play. OnTriggerStay2D runs each physics step
 * while a collider overlaps. It rebuilds the hitbox size into the px, py, w and h fields, then
 * handles boss-death contact, the player touching an item or enemy, lifts and moving floors, and
 * hits from attack objects, which go through DamageEnemy. DamageEnemy reads px, py, w and h, so
 * they must be set before it is called. OnTriggerEnter2D may forward a first contact to
 * OnTriggerStay2D and then repeats the lift and floor snapping. All of this shares static state in
 * Game_WarpJudge and Game_MyCtrl.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Game_EnemyCtrl : MonoBehaviour{

	/*==========================*/
	/* 接触判定					*/
	/*==========================*/
	void OnTriggerStay2D(Collider2D col){

		// crouch is 1 when Game_MyCtrl.mys is true, which raises the moving floor's bottom edge by
		// 8. minusl and spcf hold the damage and flag passed to DamageEnemy in the attack branch.
		int		crouch;
		float	minusl = 0f;
		bool	spcf = false;

		if (col.gameObject == null){ return; }
		// An enn 19 enemy whose ena[1] is 0 ignores every contact.
		if (enn == 19 && ena[1] == 0f){ return; }

		/*----------------------------------*/
		/* ゲーム中 							*/
		/*----------------------------------*/
		if (Game_WarpJudge.gamef == 1){

			/* 判定領域サイズ */
			px = (int)enBC.offset.x;
			// The collider offset and size are cut to ints so all later edge tests use whole
			// units.
			py = (int)enBC.offset.y;
			w = (int)(enBC.size.x);
			h = (int)(enBC.size.y);
			// A scale of 0.01 counts as base size. Any other scale multiplies the size by
			// scale*100, so size.x 30 at scale 0.02 gives w = 60.
			if (gameObject.transform.localScale.x != 0.01f){
				w = (int)(w * gameObject.transform.localScale.x * 100f);
			}
			if (gameObject.transform.localScale.y != 0.01f){
				h = (int)(h * gameObject.transform.localScale.y * 100f);
			}
			// While paused or while iboxf is set, no contact has any effect.
			if(Game_WarpJudge.pausef == false && Game_WarpJudge.iboxf == false){

				/* ボス死亡判定 */
				if (enn == 56 || enn == 57){
					if(col.gameObject.tag == "My"){
						// The threshold is ent >= 10 for enn 56 and ent >= 15 for enn 57, or
						// ena[0] equal to 16. endie makes myatcn drop at most once for this
						// object.
						if(ent >= (enn - 56) * 5 + 10 || ena[0] == 16f){
							if(endie == false){
								endie = true;
								Game_MyCtrl.myatcn--;
							}
							// Once myatcn reaches zero, myatt goes up by one before this object is
							// destroyed.
							if(Game_MyCtrl.myatcn <= 0){
								Game_MyCtrl.myatt++;
							}
							DestroyEnemy();
							return;
						}
					}
				}

				/* 主人公被攻撃判定 */
				if (1 <= enhitt[0] && enhitt[0] < 7){
					if (col.gameObject.tag == "My" && Game_WarpJudge.missf == false){
						// Contact is skipped only when mychr is 2 and myatn is 2 at the same time.
						if (Game_MyCtrl.mychr != 2 || Game_MyCtrl.myatn != 2){

							/* アイテム */
							if(enn == 39){								/* コイン */
								soundM.sePlay(21, 0.75f);
								// The coin count is capped at 990, so 985 plus 10 gives 990.
								Game_WarpJudge.coin = Mathf.Min(Game_WarpJudge.coin + 1, 990);
								Destroy(gameObject);
								return;
							}else if(enn == 40){						/* 10コイン */
								soundM.sePlay(21, 0.75f);
								Game_WarpJudge.coin = Mathf.Min(Game_WarpJudge.coin + 10, 990);
								Destroy(gameObject);
								return;
							}else if(enn == 41){						/* リカバリー */
								// Full life is lifeup + 8. At full life the item is stored in
								// pdrink, capped at 9, instead of healing.
								if(Game_MyCtrl.mylife >= Game_WarpJudge.lifeup + 8){
									soundM.sePlay(24, 0.75f);
									Game_WarpJudge.pdrink = Mathf.Min(Game_WarpJudge.pdrink + 1, 9);
								}else{
									soundM.sePlay(22, 0.75f);
									// Heals 3, capped at full. With lifeup 2 and mylife 9, the
									// result is 10.
									Game_MyCtrl.mylife = Mathf.Min(Game_MyCtrl.mylife + 3, Game_WarpJudge.lifeup + 8);
									bgWJ.DrawGuage(0);
								}
								Destroy(gameObject);
								return;
							}else if(enn == 42){						/* ハイリカバリー */
								// At full life the item is stored in sdrink, capped at 2.
								// Otherwise life is set straight to full.
								if(Game_MyCtrl.mylife >= Game_WarpJudge.lifeup + 8){
									soundM.sePlay(24, 0.75f);
									Game_WarpJudge.sdrink = Mathf.Min(Game_WarpJudge.sdrink + 1, 2);
								}else{
									soundM.sePlay(22, 0.75f);
									Game_MyCtrl.mylife = Game_WarpJudge.lifeup + 8;
									bgWJ.DrawGuage(0);
								}
								Destroy(gameObject);
								return;
							}else if(enn == 43){						/* ZAKI */
								soundM.sePlay(23, 0.75f);
								// zanki is capped at 10 and the display is redrawn with the new
								// value.
								Game_WarpJudge.zanki = Mathf.Min(Game_WarpJudge.zanki + 1, 10);
								bgWJ.DrawZanki(Game_WarpJudge.zanki);
								Destroy(gameObject);
								return;
							}else if(enn == 44){						/* キー */
								// ena[1] acts as a once flag, so the spawn and sclbtnsf are set on
								// the first contact only. The key object is not destroyed.
								if(ena[1] == 0f){
									soundM.sePlay(13, 0.75f);
									enpEB.EnemyBorn(-1, 79, enx + px, eny + py, false, 7f, 0f, null);
									Game_WarpJudge.sclbtnsf = true;
									ena[1] = 1f;
								}
							}else if(enn == 78){						/* 出現ブロック */
								// Setting gamef to 2 stops all later contact handling, since every
								// branch here needs gamef == 1.
								if(ena[1] == 1f){
									FadeChange.isFadeOut = true;
									Game_WarpJudge.gamef = 2;
									Game_WarpJudge.area = -3;			/* ScrCheck()で置かれる */
								}

							/* 一般敵 */
							}else{
								// An enemy already marked endie can no longer hurt the player.
								if(!endie){

									/* 無敵中の被攻撃判定 */
									if (Game_MyCtrl.mymuts > 0){

										/* 敵は被攻撃で死なない */
										if(enhitt[1] != 0){
											// A contact with enhitt[1] == 2, or with eng set and
											// no enmutd left, only plays a sound and deals no
											// damage.
											if (enhitt[1] == 2 || (eng == true && enmutd <= 0)){	/* 移動床・リフトで潰される */
								 				soundM.sePlay(35, 0.5f);

											}else if(enmutd <= 0){				/* プレイヤー死亡 */
												soundM.sePlay(34, 0.75f);
												if (45 <= enn && enn < 52){		/* 一部大物は無敵貫通 */
													DamageEnemy(col, 2.5f, true);
												}else{
													DamageEnemy(col, 128f, true);
												}
											}
										}

									}else{
										/* ラスボスのブラスト消去 */
										if(enn == 51 && ena[1] == 8 && ena[2] == 41f){

											/* フワフワ始動 */
											ena[2] = 40f;
											// encvx keeps its sign but drops to a tiny size, which
											// nearly stops horizontal motion.
											encvx = Mathf.Sign(encvx) * 0.0001f;
											encvy = 0f;
											eng = false;				/* 以降敵殺し可能 */

											/* リーフ 1連100万乱舞 */
											enpEB.EnemyBorn(-1, 77, Game_MyCtrl.myx, Game_MyCtrl.myy, false, 0f, 0f, null);
											enpEB.EnemyBorn(-1, 77, Game_MyCtrl.myx, Game_MyCtrl.myy, false, 1f, 0f, null);
											// Sets up the same miss state as a normal death but
											// uses missc 179 instead of 180.
											Game_MyCtrl.mylife = 0;
											bgWJ.DrawGuage(0);
											Game_MyCtrl.myatn = 0;
											Game_MyCtrl.myatt = 0;
											if(Game_MyCtrl.myj == 2){
												Game_MyCtrl.myj = 1;
											}
											soundM.sePlay(33, 0.75f);
											soundM.bgmStop();
											Game_MyCtrl.mylift = null;
											Game_WarpJudge.missf = true;
											Game_WarpJudge.missc = 179;	/* ミスって死ぬけど死なない */
											// Alpha 0 hides the player sprite. The surviving-hit
											// path sets alpha back to 1.
											myOB.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

										}else if(Game_MyCtrl.mymutd <= 0){
											// The sound index is enhitt[0] + 13, so values 1 to 6
											// map to sounds 14 to 19.
											soundM.sePlay(enhitt[0] - 1 + 14, 0.75f);

											/* 石頭、幽霊時は2つぶつかる */
											if (enn == 55 || (enn == 75 && (int)(ena[0] / 361f) == 1)){
												if (Game_MyCtrl.mychr == 4){
													Game_MyCtrl.mylife -= 4;
												}else{
													Game_MyCtrl.mylife -= 2;
												}
											}else if(Game_MyCtrl.mychr == 4){
												Game_MyCtrl.mylife -= 2;
											}else{
												Game_MyCtrl.mylife--;
											}

											bgWJ.DrawGuage(0);

											/* 力吸収 */
											Game_MyCtrl.myatn = 0;
											Game_MyCtrl.myatt = 0;

											/* 上昇中に直ぐ落ちる */
											if(Game_MyCtrl.myj == 2){
												Game_MyCtrl.myj = 1;
											}

											/* 生存 */
											if(Game_MyCtrl.mylife > 0){
												// enhitt[0] 1 gives mydam 24 and mymutd 120. Values
												// 2 to 4 give 48 and 120. Values 5 and 6 give 72 and
												// 60. mydamn then ranges from 0 to 5.
												if(enhitt[0] == 1){	/* 当たり中 */
													Game_MyCtrl.mydam = 24;
													Game_MyCtrl.mymutd = 120;
												}else if(enhitt[0] < 5){
													Game_MyCtrl.mydam = 48;
													Game_MyCtrl.mymutd = 120;
												}else{
													Game_MyCtrl.mydam = 72;
													Game_MyCtrl.mymutd = 60;
												}
												Game_MyCtrl.mydamn = enhitt[0] - 1;	/* ノックバック方向とアニメパターン */
												myOB.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

											/* 死亡 */
											}else{
												// At zero life the player stops riding any lift and
												// the miss state starts with missc 180.
												soundM.sePlay(20, 0.75f);
												soundM.bgmStop();
												Game_MyCtrl.mylift = null;
												Game_WarpJudge.missf = true;
												Game_WarpJudge.missc = 180;	/* 	ボス以外ミスで死ぬ */
											}
										}

									}
								}
							}
						}
					}
				}

				/*-------------------------------------*/
				/* 特殊な当たり処理						*/
				/*-------------------------------------*/
				/* リフト */
				if (enhitt[0] == 7 && Game_WarpJudge.missf == false){
					if (Game_MyCtrl.mylift == null){
						if (col.tag == "LiftCol" && Game_MyCtrl.myvy <= envy){
							Game_MyCtrl.myy = eny + 18f;
							Game_MyCtrl.mylift = gameObject;
							// Converts to world space as (myx - scrx - 200) * 0.01. For myx 500
							// and scrx 100 that gives 2.0, and the same formula with 120 is used
							// for y.
							myOB.transform.position = new Vector3((Game_MyCtrl.myx - Game_FieldScrl.scrx - 200f) * 0.01f, (Game_MyCtrl.myy - Game_FieldScrl.scry - 120f) * 0.01f, 0f);
						}
					}else if(Game_MyCtrl.mylift == gameObject){
						if (col.tag == "LiftCol"){
							Game_MyCtrl.myy = eny + 18f;
						}
					}
				}

				/* 移動床 */
				if (enhitt[0] == 8 && Game_WarpJudge.missf == false){
					if (Game_MyCtrl.mylift == null){
						if (col.gameObject.tag == "My"){
							if(Game_MyCtrl.mys == true){crouch = 1;}else{crouch = 0;}
							if (-(w / 2 + 7) <= (Game_MyCtrl.myx - Game_MyCtrl.myvx - enx) && (Game_MyCtrl.myx - Game_MyCtrl.myvx - enx) <= (w / 2 + 7)){
								// If the player was below and moving up at least as fast as the
								// floor, they are placed just under it and their vertical carry is
								// zeroed.
								if ((Game_MyCtrl.myy - Game_MyCtrl.myvy - eny) <= (-(h / 2 + 7) + crouch * 8) && Game_MyCtrl.myvy >= envy){
									Game_MyCtrl.myy = eny - (h / 2 + 7) - 1 + crouch * 8;
									Game_MyCtrl.mycvy = 0f;
								}
								// Landing from above clears the jump state and sets mylift. The
								// landing sound plays only if myj was not already 0.
								if ((Game_MyCtrl.myy - Game_MyCtrl.myvy - eny) >= (h / 2 + 15) && Game_MyCtrl.myvy <= envy){
									Game_MyCtrl.myy = eny + (h / 2 + 15) + 1;
									if(Game_MyCtrl.myj != 0){
										soundM.sePlay(6, 0.75f);
									}
									Game_MyCtrl.myj = 0;
									Game_MyCtrl.mydj = 0;
									Game_MyCtrl.myfg = false;
									Game_MyCtrl.mylift = gameObject;
								}
							}
							// Side pushes apply only when the previous vertical position lies
							// within the floor's vertical band.
							if (-(h / 2 + 7) + crouch * 8 <= (Game_MyCtrl.myy - Game_MyCtrl.myvy - eny) && (Game_MyCtrl.myy - Game_MyCtrl.myvy - eny) <= (h / 2 + 15)){
								if ((Game_MyCtrl.myx - Game_MyCtrl.myvx - enx) <= -(w / 2 + 7) && Game_MyCtrl.myvx >= envx){
									Game_MyCtrl.myx = enx - (w / 2 + 7) - 1;
									Game_MyCtrl.mycvx = 0f;
								}
								if ((Game_MyCtrl.myx - Game_MyCtrl.myvx - enx) >= (w / 2 + 7) && Game_MyCtrl.myvx <= envx){
									Game_MyCtrl.myx = enx + (w / 2 + 7) + 1;
									Game_MyCtrl.mycvx = 0f;
								}
							}
						}
					}else if(Game_MyCtrl.mylift == gameObject){
						if (col.gameObject.tag == "LiftCol"){
							Game_MyCtrl.myy = eny + (h / 2 + 15) + 1;
						}
					}
				}

				/* 主人公の攻撃を喰らう敵の処理 */
				if (enhitt[1] != 0){
					if (col.gameObject.tag == "Enemy"){
						if (52 <= col.gameObject.GetComponent<Game_EnemyCtrl>().enn && col.gameObject.GetComponent<Game_EnemyCtrl>().enn < 62 ||
							(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 62 && col.gameObject.GetComponent<Game_EnemyCtrl>().ent > 0 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 80)){

							/* ボスからの配下攻撃時 */
							if (col.gameObject.GetComponent<Game_EnemyCtrl>().GetAct(1) == 1f){
								// enn 76 does not take damage. It stores a damage value in ena[3]
								// from the same table as minusl below and clears enhitt so it
								// stops colliding. It is then launched toward the boss: with the
								// boss at x 300 and itself at 150, encvx is 5.
								if (enn == 76){							/* 地雷	*/
									soundM.sePlay(35, 0.75f);
									ena[0] = 1f;
									ena[1] = 0f;
									ena[2] = 30f;
									if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 52){
										ena[3] = Game_WarpJudge.atkup * 0.1f + 0.75f;
									}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 53){
										ena[3] = Game_WarpJudge.atkup * 0.1f + 1f;
									}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 54){
										ena[3] = Game_WarpJudge.atkup * 0.1f + 1.25f;
									}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 55){
										ena[3] = 5f;
									}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 56){
										ena[3] = Game_WarpJudge.atkup * 0.1f + 0.875f;
									}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 57){
										ena[3] = 5f;
									}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 58 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 59){
										ena[3] = Game_WarpJudge.atkup * 0.1f + 1f;
									}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 60){
										ena[3] = 5f;
									}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 61 || (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 80 && col.gameObject.GetComponent<Game_EnemyCtrl>().GetAct(0) < 2f)){
										ena[3] = Game_WarpJudge.atkup * 0.1f + 1.125f;
									}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 80 && col.gameObject.GetComponent<Game_EnemyCtrl>().GetAct(0) >= 2f){
										ena[3] = 5f;
									}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 62){
										ena[3] = Game_WarpJudge.atkup * 0.1f + 1f;
									}
									enhitt[0] = 0;
									enhitt[1] = 0;
									encvx = (Game_WarpJudge.bossob.GetComponent<Game_EnemyCtrl>().enx - enx) / 30;
									encvy = 5.75f;
									// Attackers 52 to 54 and 59 are removed on contact, and 61 has
									// its velocity zeroed. The return then skips the damage code.
									if((52 <= col.gameObject.GetComponent<Game_EnemyCtrl>().enn && col.gameObject.GetComponent<Game_EnemyCtrl>().enn < 55) || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 59){
										col.gameObject.GetComponent<Game_EnemyCtrl>().DestroyEnemy();				/* キャンと消える */
									}
									if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 61){
										col.gameObject.GetComponent<Game_EnemyCtrl>().SetCVec(new Vector3(0,0,0));	/* 溶ける */
									}
									return;

								}else if(enhitt[1] == 2 || (eng == true && enmutd <= 0)){
									soundM.sePlay(35, 0.5f);
									if((52 <= col.gameObject.GetComponent<Game_EnemyCtrl>().enn && col.gameObject.GetComponent<Game_EnemyCtrl>().enn < 55) || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 59){
										col.gameObject.GetComponent<Game_EnemyCtrl>().DestroyEnemy();
									}
									if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 61){
										col.gameObject.GetComponent<Game_EnemyCtrl>().SetCVec(new Vector3(0,0,0));
									}
									return;
								}
								// Damage needs enmutd to have run out, but the attacker is used up
								// even during that time.
								if(endie == false){
									if (enmutd <= 0){
										soundM.sePlay(34, 0.75f);
										// Light attackers deal atkup * 0.1 plus a base, so atkup 3
										// with enn 53 gives 1.3. Heavy attackers (55, 57, 60, and
										// 80 with GetAct(0) >= 2) deal 5 to enn 45 to 51 and 128
										// to others, and set spcf.
										if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 52){				/* ワイヤー */
											minusl = Game_WarpJudge.atkup * 0.1f + 0.75f;
											spcf = false;
										}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 53){			/* ムージョイルビーム */
											minusl = Game_WarpJudge.atkup * 0.1f + 1f;
											spcf = false;
										}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 54){			/* ソウルボール */
											minusl = Game_WarpJudge.atkup * 0.1f + 1.25f;
											spcf = false;
										}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 55){			/* ブレストファイアパーツ */
											if (45 <= enn && enn < 52){
												minusl = 5;
											}else{
												minusl = 128;
											}
											spcf = true;			/* プレイヤー死亡で死なない */
										}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 56){			/* 剣 */
											minusl = Game_WarpJudge.atkup * 0.1f + 0.875f;
											spcf = false;
										}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 57){			/* 大剣 */
											if (45 <= enn && enn < 52){
												minusl = 5;
											}else{
												minusl = 128;
											}
											spcf = true;
										}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 58 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 59){			/* 電撃 */
											minusl = Game_WarpJudge.atkup * 0.1f + 1f;
											spcf = false;
										}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 60){			/* 暗黒束 */
											if (45 <= enn && enn < 52){
												minusl = 5;
											}else{
												minusl = 128;
											}
											spcf = true;
										}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 61 || (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 80 && col.gameObject.GetComponent<Game_EnemyCtrl>().GetAct(0) < 2f)){			/* 槍 */
											minusl = Game_WarpJudge.atkup * 0.1f + 1.125f;
											spcf = false;
										}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 80 && col.gameObject.GetComponent<Game_EnemyCtrl>().GetAct(0) >= 2f){			/* ハンマー */
											if (45 <= enn && enn < 52){
												minusl = 5;
											}else{
												minusl = 128;
											}
											spcf = true;
										}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 62){			/* 溶岩弾 */
											minusl = Game_WarpJudge.atkup * 0.1f + 1f;
											spcf = false;
										}
										DamageEnemy(col, minusl, spcf);
									}
									if((52 <= col.gameObject.GetComponent<Game_EnemyCtrl>().enn && col.gameObject.GetComponent<Game_EnemyCtrl>().enn < 55) || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 59){
										col.gameObject.GetComponent<Game_EnemyCtrl>().DestroyEnemy();		/* キャンと消える */
									}
									if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 61){
										col.gameObject.GetComponent<Game_EnemyCtrl>().SetCVec(new Vector3(0,0,0));	/* 溶ける */
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/*==========================*/
	/* 被攻撃時					*/
	/*==========================*/
	public void DamageEnemy(Collider2D col, float minusl, bool spcf){

		// ii holds the parameter for the spark spawn, derived from the hitbox size.
		int			ii;

		// Any life left above zero means the enemy survives. Zero or below takes the death branch.
		enlife -= minusl;
		if(enlife > 0f){

			/* 大物 */
			if (45 <= enn && enn < 52){
				bgWJ.DrawGuage(2);
				if(col.gameObject.tag == "My"){
					enmutd = 150;
				}else if((52 <= col.gameObject.GetComponent<Game_EnemyCtrl>().enn && col.gameObject.GetComponent<Game_EnemyCtrl>().enn < 55) ||
						 col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 56){
					enmutd = 75;
				}else if(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 58 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 59 ||
						 col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 61 ||
						 col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 62 ||
						(col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 80 && col.gameObject.GetComponent<Game_EnemyCtrl>().GetAct(0) < 2f)){
					enmutd = 120;
				}else{
					enmutd = 150;
				}
			
			/* 小物 */
			}else{
				// Other enemies always get enmutd 30.
				enmutd = 30;
				if (enn == 10 || enn == 11){		/* シャーク、マンボウ */
					if(enn == 10){
						ena[1] = 1f;
						// For enn 10 the collider becomes 30 by 14 at the origin. The cached px to
						// h values are updated too, so the spark below uses the new size.
						px = 0;
						py = 0;
						w = 30;
						h = 14;
						enBC.offset = new Vector2(px, py);
						enBC.size = new Vector2(w, h);
					}else{
						ena[1] = 2f;
					}
					// enn 10 and 11 stop moving, set ena[2] to 240 and set eng. eng then lets
					// contact with this enemy take the sound-only path.
					ena[2] = 240;
					encvx = 0f;
					encvy = 0f;
					eng = true;				/* 以降敵殺し可能 */
				}
			}

			/* 火花出現 */
			if (enn == 49){		/* フレイムヘッド */
				enpEB.EnemyBorn(-1, 79, (enx + px), (eny + py - 64), false, 3f, 0f, null);
			}else{
				// (w + h) / 32 is integer division. For 30 and 14 that is 1, so ii is 0. For 64
				// and 64 it is 4, so ii is 3. Max keeps ii from going below 0.
				ii = (int)Mathf.Max(Mathf.Round((w + h) / 32) - 1, 0);
				enpEB.EnemyBorn(-1, 79, (enx + px), (eny + py), false, ii, 0f, null);
			}

		/* 被攻撃により死亡 */
		}else{
			// enn 50 and 51 get no death sound or spark here; they get their own sound in the
			// switch.
			if (45 <= enn && enn < 52){
				if(enn != 50 && enn != 51){
					soundM.sePlay(20, 0.75f);
					if(enn == 49){		/* フレイムヘッド */
						enpEB.EnemyBorn(-1, 79, (enx + px), (eny + py - 64), false, 7f, 0f, null);
					}else if(enn != 50 && enn != 51){
						enpEB.EnemyBorn(-1, 79, (enx + px), (eny + py), false, 7f, 0f, null);
					}
				}
				bgWJ.DrawGuage(2);

				// These enemies are marked dead and given a death motion but are not destroyed
				// here.
				endie = true;
				ena[1] = 0f;
				ena[2] = 0f;
				switch(enn){
					case 49:										/* フレイムヘッド */
						encvx = 0f;
						encvy = -1f;
						break;
					case 50:
					case 51:
						soundM.sePlay(36, 0.75f);
						soundM.bgmStop();
						ena[2] = 480;
						encvx = 0f;
						encvy = 0f;
						break;
					default:
						// The enemy is thrown away from the player. If the player is to its right,
						// encvx is -2, and encvy is 4 upward.
						encvx = (-Mathf.Sign(Game_MyCtrl.myx - enx)) * 2f;	/* 死亡後左右へ */
						encvy = 4f;
						break;
				}

			/* 通常敵 */
			}else{
				// Only an enemy with enid 0, without spcf, dying in the area sclarea[stage] spawns
				// a type 78 object. It appears 16 above the hitbox's bottom edge, and its contact
				// is handled in OnTriggerStay2D.
				if(Game_WarpJudge.sclarea[Game_WarpJudge.stage] == Game_WarpJudge.area && enid == 0 && spcf == false){
					soundM.sePlay(13, 0.75f);
					enpEB.EnemyBorn(-1, 78, (enx + px), (eny + py - h/2 + 16), false, 0f, 0, null);
				}
				ii = (int)Mathf.Max(Mathf.Round((w + h) / 32) - 1, 0);
				enpEB.EnemyBorn(-1, 79, (enx + px), (eny + py), false, ii, 0f, null);
				// Power is gained only while mypow is below 10 and this enemy was not already
				// dead. enn under 26 give 1, others 0.5, and both amounts are halved while mymuts
				// > 0.
				if(Game_MyCtrl.mypow < 10){
					if(endie == false){
						if(Game_MyCtrl.mymuts > 0){
							if(enn < 26){
								Game_MyCtrl.mypow += 0.5f;
							}else{
								Game_MyCtrl.mypow += 0.25f;
							}
						}else{
							if(enn < 26){
								Game_MyCtrl.mypow++;
							}else{
								Game_MyCtrl.mypow += 0.5f;
							}
						}
					}
					// Going past 10 is clamped back, so 9.5 + 1 gives 10, with a sound.
					if(Game_MyCtrl.mypow >= 10f){
						soundM.sePlay(23, 0.75f);
						Game_MyCtrl.mypow = 10;
					}
				}
				bgWJ.DrawGuage(1);

				// endie is set before DestroyEnemy so later contacts in the same step skip this
				// enemy.
				endie = true;
				DestroyEnemy();
			}
		}
	}

	/*==========================*/
	/* 判定領域接触				*/
	/*==========================*/
	void OnTriggerEnter2D(Collider2D col){

		int		crouch = 0;

		if (col.gameObject == null){ return; }

		// A first contact is forwarded to OnTriggerStay2D when the other enemy has ent > 0. For
		// colliders not tagged Enemy, it is forwarded when this enemy has ent > 0.
		if (col.gameObject.tag == "Enemy"){
			if (col.gameObject.GetComponent<Game_EnemyCtrl>().ent > 0){
				OnTriggerStay2D(col);
			}
		}else if(ent > 0){
			OnTriggerStay2D(col);
		}

		/*----------------------------------*/
		/* ゲーム中 							*/
		/*----------------------------------*/
		if (Game_WarpJudge.gamef == 1){

			/* 判定領域サイズ */
			px = (int)enBC.offset.x;
			py = (int)enBC.offset.y;
			w = (int)(enBC.size.x);
			h = (int)(enBC.size.y);
			if (gameObject.transform.localScale.x != 0.01f){
				w = (int)(w * gameObject.transform.localScale.x * 100f);
			}
			if (gameObject.transform.localScale.y != 0.01f){
				h = (int)(h * gameObject.transform.localScale.y * 100f);
			}
			if(Game_WarpJudge.pausef == false && Game_WarpJudge.iboxf == false){

				/* 特殊な当たり処理						*/
				/* リフト */
				if (enhitt[0] == 7){
					if (Game_WarpJudge.missf == false){
						if (Game_MyCtrl.mylift == null){
							if (col.tag == "LiftCol" && Game_MyCtrl.myvy <= envy){
								Game_MyCtrl.myy = eny + 18f;
								Game_MyCtrl.mylift = gameObject;
								myOB.transform.position = new Vector3((Game_MyCtrl.myx - Game_FieldScrl.scrx - 200f) * 0.01f, (Game_MyCtrl.myy - Game_FieldScrl.scry - 120f) * 0.01f, 0f);
							}
						}
					}
				}

				/* 移動床 */
				if (enhitt[0] == 8){
					if (Game_WarpJudge.missf == false){
						if (Game_MyCtrl.mylift == null){
							if (col.gameObject.tag == "My"){
								if(Game_MyCtrl.mys == true){crouch = 1;}else{crouch = 0;}
								if (-(w / 2 + 7) <= (Game_MyCtrl.myx - Game_MyCtrl.myvx - enx) && (Game_MyCtrl.myx - Game_MyCtrl.myvx - enx) <= (w / 2 + 7)){
									if ((Game_MyCtrl.myy - Game_MyCtrl.myvy - eny) <= (-(h / 2 + 7) + crouch * 8) && Game_MyCtrl.myvy >= envy){
										Game_MyCtrl.myy = eny - (h / 2 + 7) - 1 + crouch * 8;
										Game_MyCtrl.mycvy = 0f;
									}
									if ((Game_MyCtrl.myy - Game_MyCtrl.myvy - eny) >= (h / 2 + 15) && Game_MyCtrl.myvy <= envy){
										Game_MyCtrl.myy = eny + (h / 2 + 15) + 1;
										if(Game_MyCtrl.myj != 0){
											soundM.sePlay(6, 0.75f);
										}
										Game_MyCtrl.myj = 0;
										Game_MyCtrl.mydj = 0;
										Game_MyCtrl.myfg = false;
										Game_MyCtrl.mylift = gameObject;
									}
								}
								if (-(h / 2 + 7) + crouch * 8 <= (Game_MyCtrl.myy - Game_MyCtrl.myvy - eny) && (Game_MyCtrl.myy - Game_MyCtrl.myvy - eny) <= (h / 2 + 15)){
									if ((Game_MyCtrl.myx - Game_MyCtrl.myvx - enx) <= -(w / 2 + 7) && Game_MyCtrl.myvx >= envx){
										Game_MyCtrl.myx = enx - (w / 2 + 7) - 1;
										Game_MyCtrl.mycvx = 0f;
									}
									if ((Game_MyCtrl.myx - Game_MyCtrl.myvx - enx) >= (w / 2 + 7) && Game_MyCtrl.myvx <= envx){
										Game_MyCtrl.myx = enx + (w / 2 + 7) + 1;
										Game_MyCtrl.mycvx = 0f;
									}
								}
							}
						}
					}
				}
			}
		}
	}
}

/*
 * Runs one player character each frame. It reads nine inputs from touches or from named input axes
 * and buttons, and turns them into held, pressed-this-frame and released-this-frame flags. When
 * Game_WarpJudge.gamef is 1 and neither pause nor the item box is open, it steps the current
 * attack and starts new ones. It then applies walking, crouching, ladders, gravity, the lake
 * check, timers and outside pushes, and resolves collision through Game_SpHitBG before choosing a
 * sprite frame. Player state is held in public static fields so other classes can read it or feed
 * it in (mylift, mylad, myconv, mysenp). The step order matters because the velocities built
 * earlier in Update are what the collision call consumes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_MyCtrl : MonoBehaviour {

	/// <summary>
	/// Character number; the sprite bank for it starts at Chr[mychr * 27], and behaviour branches
	/// on values 0 to 4.
	/// </summary>
	public static int		mychr;
	/// <summary>
	/// Attack length in frames; the phase points come from integer pfats / 3, so pfats 12 gives a
	/// firing frame of 8 for the Attack-button attack.
	/// </summary>
	public static int		pfats;
	/// <summary>
	/// Upward control velocity given by a jump from the ground.
	/// </summary>
	public static float		pfjh;
	/// <summary>
	/// Cap on horizontal control speed, also the base of ladder climbing speed (pfrs / 3).
	/// </summary>
	public static float		pfrs;
	public static int		mylife;
	/// <summary>
	/// Gauge for the Special button: 10 is needed, or 5 when Game_WarpJudge.spow is set.
	/// </summary>
	public static float		mypow;
	/// <summary>
	/// 0 when idle, 1 during the attack started by the Attack button, 2 during the one started by
	/// the Special button.
	/// </summary>
	public static int		myatn;
	/// <summary>
	/// Frame counter within the current attack, compared against multiples of pfats / 3.
	/// </summary>
	public static int		myatt;
	/// <summary>
	/// Aim chosen for character 1 from the held direction keys (0 to 3), used to pick the spawn
	/// point and direction argument.
	/// </summary>
	public static int		myath;
	/// <summary>
	/// Frames the Attack button has been held for character 0; tiers start at 30 and 90, and it is
	/// reset to 0 when the attack fires.
	/// </summary>
	public static int		myatch;
	/// <summary>
	/// A new attack may start only while this is at most 0 (at most 1 for character 3 with
	/// wpnp[3]); each shot of characters 1 and 3 raises it.
	/// </summary>
	public static int		myatcn;
	/// <summary>
	/// Countdown set to 400 by character 4's special; while positive the deadly lake is ignored and
	/// the sprite colour cycles.
	/// </summary>
	public static int		mymuts;
	/// <summary>
	/// Damage countdown; while positive, jumping, attacking and controlled walking are blocked.
	/// </summary>
	public static int		mydam;
	/// <summary>
	/// Damage kind, added to 21 to pick the hurt frame; below 4 it also pushes the player
	/// backwards.
	/// </summary>
	public static int		mydamn;
	/// <summary>
	/// Countdown (60 after character 2's special) during which the sprite blinks and the deadly
	/// lake is ignored.
	/// </summary>
	public static int		mymutd;
	/// <summary>
	/// 0 on the ground, 1 in the air, 2 on a ladder.
	/// </summary>
	public static int		myj;
	/// <summary>
	/// Set once character 3 has used its mid-air jump; cleared when a ladder is grabbed or a lift
	/// carries the player.
	/// </summary>
	public static int		mydj;
	public static bool		mybv;
	public static bool		mys;
	/// <summary>
	/// When true, the extra slow-down for releasing Jump while rising is skipped.
	/// </summary>
	public static bool		myfg;
	/// <summary>
	/// Ice surface: walking acceleration and friction drop to a third.
	/// </summary>
	public static bool		myice;
	/// <summary>
	/// Ladder bits: any of bits 0 and 1 allows grabbing with Up, bit 2 allows grabbing with Down.
	/// </summary>
	public static int		mylad;
	public static bool		mylake;
	/// <summary>
	/// Conveyor-style push, scaled by 1.25 and cleared after each frame, so whatever sets it must
	/// set it every frame.
	/// </summary>
	public static int		myconv;
	/// <summary>
	/// Only its sign is used, adding 1.5 pixels; cleared every frame like myconv.
	/// </summary>
	public static int		mysenp;
	/// <summary>
	/// Facing: 1 for right, -1 for left; it sets flipX and the side on which attacks spawn.
	/// </summary>
	public static int		myh;
	/// <summary>
	/// Position in pixel units; the transform is (myx - scrx - 200) * 0.01, so 100 pixels make one
	/// world unit.
	/// </summary>
	public static float		myx;
	public static float		myy;
	/// <summary>
	/// Total displacement for this frame, rebuilt from zero each frame and passed to the collision
	/// call.
	/// </summary>
	public static float		myvx;
	public static float		myvy;
	/// <summary>
	/// Controlled velocity kept across frames; the collision call writes back the corrected value.
	/// </summary>
	public static float		mycvx;
	public static float		mycvy;
	/// <summary>
	/// Object the player is standing on; its Game_EnemyCtrl.GetVec() is added to the movement each
	/// frame it is set.
	/// </summary>
	public static GameObject mylift;

	/// <summary>
	/// Frame within the character's bank; values of 100 or more pick frame anic % 100 and mirror
	/// it.
	/// </summary>
	private int				anic;
	private int				anit;
	/// <summary>
	/// Collision box offset and size in pixels, read from the BoxCollider2D each frame and changed
	/// when crouching.
	/// </summary>
	private int				px;
	private int				py;
	private int				w;
	private int				h;
	private bool			itsf;
	private int				itc;
	private float			itx;
	private float			ity;
	/// <summary>
	/// Sprite sheet holding 27 frames per character.
	/// </summary>
	public Sprite[]			Chr;
	/// <summary>
	/// One layer mask per button index, tested against touch points.
	/// </summary>
	public LayerMask[]		ckLM;
	/// <summary>
	/// Row 0 is held, row 1 is pressed this frame, row 2 is released this frame; column 0 is Up,
	/// then Down, Left, Right, Jump, Attack, Special, Pause, ItemBox.
	/// </summary>
	private bool[,]			btn = new bool[3,9];
	/// <summary>
	/// Raw held state for this frame and for the previous frame, used to find presses and releases.
	/// </summary>
	private bool[]			itsbtnf = new bool[9];
	private bool[]			itsbtno = new bool[9];
	/// <summary>
	/// Collision result: x and y are the new position, z and w the new control velocity.
	/// </summary>
	private Vector4			shb;
	private Vector3			lip;
	private Vector2			tp;
	private Collider2D		col;
	private SpriteRenderer	mySR;
	private BoxCollider2D	myBC;
	private Game_ItemBox	iboxIB;
	private Game_EnemyBorn	enpEB;
	private Game_WarpJudge	bgWJ;
	private SoundManager	soundM;

	/// <summary>
	/// Looks up the other controllers by object name, so those objects must exist when the scene
	/// starts, and starts with the item box hidden.
	/// </summary>
	void Start() {
		mySR		= GetComponent<SpriteRenderer>();
		myBC		= GetComponent<BoxCollider2D>();
		iboxIB		= GameObject.Find("ItemBox").GetComponent<Game_ItemBox>();
		enpEB		= GameObject.Find("EnemyParent").GetComponent<Game_EnemyBorn>();
		bgWJ		= GameObject.Find("BGParent_Main").GetComponent<Game_WarpJudge>();
		soundM		= GameObject.Find("SoundManager").GetComponent<SoundManager>();
		// Touch or keyboard input is chosen once, here, for the rest of the object's life.
		itsf		= Input.touchSupported;
		iboxIB.ShowIB(false);
	}

	void Update() {
		int	i;

		// Every touch is tested against every button, so several fingers can hold several buttons,
		// and two touches on one button still count once.
		if(itsf) {
			for(i = 0; i < 9; i++) {
				itsbtnf[i] = false;
			}
			itc = Input.touchCount;
			for(i = 0; i < itc; i++) {
				itx = Input.touches[i].position.x;
				ity = Input.touches[i].position.y;
				// Screen pixels are turned into a world point so Physics2D.OverlapPoint can hit
				// the button colliders on that button's layer.
				tp = Camera.main.ScreenToWorldPoint(new Vector3(itx, ity, 0.0f));
				col = Physics2D.OverlapPoint(tp, ckLM[0]);
				if(col != null) {
					// A hit counts only if the collider also carries the matching tag.
					if(col.gameObject.tag == "Button_UpArrow") {
						itsbtnf[0] = true;
					}
				}
				col = Physics2D.OverlapPoint(tp, ckLM[1]);
				if(col != null) {
					if(col.gameObject.tag == "Button_DownArrow") {
						itsbtnf[1] = true;
					}
				}
				col = Physics2D.OverlapPoint(tp, ckLM[2]);
				if(col != null) {
					if(col.gameObject.tag == "Button_LeftArrow") {
						itsbtnf[2] = true;
					}
				}
				col = Physics2D.OverlapPoint(tp, ckLM[3]);
				if(col != null) {
					if(col.gameObject.tag == "Button_RightArrow") {
						itsbtnf[3] = true;
					}
				}
				col = Physics2D.OverlapPoint(tp, ckLM[4]);
				if(col != null) {
					if(col.gameObject.tag == "Button_Jump") {
						itsbtnf[4] = true;
					}
				}
				col = Physics2D.OverlapPoint(tp, ckLM[5]);
				if(col != null) {
					if(col.gameObject.tag == "Button_Attack") {
						itsbtnf[5] = true;
					}
				}
				col = Physics2D.OverlapPoint(tp, ckLM[6]);
				if(col != null) {
					if(col.gameObject.tag == "Button_Special") {
						itsbtnf[6] = true;
					}
				}
				col = Physics2D.OverlapPoint(tp, ckLM[7]);
				if(col != null) {
					if(col.gameObject.tag == "Button_Pause") {
						itsbtnf[7] = true;
					}
				}
				col = Physics2D.OverlapPoint(tp, ckLM[8]);
				if(col != null) {
					if(col.gameObject.tag == "Button_ItemBox") {
						itsbtnf[8] = true;
					}
				}
			}
		} else {
			// Only the sign of each axis is used, so any tilt counts as a full press.
			itsbtnf[0] = Input.GetAxisRaw("Arrow_Y") > 0.0f;
			itsbtnf[1] = Input.GetAxisRaw("Arrow_Y") < 0.0f;
			itsbtnf[2] = Input.GetAxisRaw("Arrow_X") < 0.0f;
			itsbtnf[3] = Input.GetAxisRaw("Arrow_X") > 0.0f;
			itsbtnf[4] = Input.GetButton("Jump");
			itsbtnf[5] = Input.GetButton("Attack");
			itsbtnf[6] = Input.GetButton("Special");
			itsbtnf[7] = Input.GetButton("Pause");
			itsbtnf[8] = Input.GetButton("ItemBox");
		}

		// Edge detection for every button: on the first held frame row 1 is true and the saved
		// state becomes true, so the next frame row 1 is false again; on the first frame after
		// letting go row 2 is true once.
		if(itsbtnf[0]) {
			btn[0,0]	= true;
			btn[1,0]	= ! itsbtno[0];
			btn[2,0]	= false;
			itsbtno[0]	= true;
		} else {
			btn[0,0]	= false;
			btn[1,0]	= false;
			btn[2,0]	= itsbtno[0];
			itsbtno[0]	= false;
		}
		if(itsbtnf[1]) {
			btn[0,1]	= true;
			btn[1,1]	= ! itsbtno[1];
			btn[2,1]	= false;
			itsbtno[1]	= true;
		} else {
			btn[0,1]	= false;
			btn[1,1]	= false;
			btn[2,1]	= itsbtno[1];
			itsbtno[1]	= false;
		}
		if(itsbtnf[2]) {
			btn[0,2]	= true;
			btn[1,2]	= ! itsbtno[2];
			btn[2,2]	= false;
			itsbtno[2]	= true;
		} else {
			btn[0,2]	= false;
			btn[1,2]	= false;
			btn[2,2]	= itsbtno[2];
			itsbtno[2]	= false;
		}
		if(itsbtnf[3]) {
			btn[0,3]	= true;
			btn[1,3]	= ! itsbtno[3];
			btn[2,3]	= false;
			itsbtno[3]	= true;
		} else {
			btn[0,3]	= false;
			btn[1,3]	= false;
			btn[2,3]	= itsbtno[3];
			itsbtno[3]	= false;
		}
		if(itsbtnf[4]) {
			btn[0,4]	= true;
			btn[1,4]	= ! itsbtno[4];
			btn[2,4]	= false;
			itsbtno[4]	= true;
		} else {
			btn[0,4]	= false;
			btn[1,4]	= false;
			btn[2,4]	= itsbtno[4];
			itsbtno[4]	= false;
		}
		if(itsbtnf[5]) {
			btn[0,5]	= true;
			btn[1,5]	= ! itsbtno[5];
			btn[2,5]	= false;
			itsbtno[5]	= true;
		} else {
			btn[0,5]	= false;
			btn[1,5]	= false;
			btn[2,5]	= itsbtno[5];
			itsbtno[5]	= false;
		}
		if(itsbtnf[6]) {
			btn[0,6]	= true;
			btn[1,6]	= ! itsbtno[6];
			btn[2,6]	= false;
			itsbtno[6]	= true;
		} else {
			btn[0,6]	= false;
			btn[1,6]	= false;
			btn[2,6]	= itsbtno[6];
			itsbtno[6]	= false;
		}
		if(itsbtnf[7]) {
			btn[0,7]	= true;
			btn[1,7]	= ! itsbtno[7];
			btn[2,7]	= false;
			itsbtno[7]	= true;
		} else {
			btn[0,7]	= false;
			btn[1,7]	= false;
			btn[2,7]	= itsbtno[7];
			itsbtno[7]	= false;
		}
		if(itsbtnf[8]) {
			btn[0,8]	= true;
			btn[1,8]	= ! itsbtno[8];
			btn[2,8]	= false;
			itsbtno[8]	= true;
		} else {
			btn[0,8]	= false;
			btn[1,8]	= false;
			btn[2,8]	= itsbtno[8];
			itsbtno[8]	= false;
		}

		// With gamef 0 the first frame of the bank is shown upright in plain colour and nothing
		// moves; other gamef values besides 0 and 1 leave the player untouched.
		if(Game_WarpJudge.gamef == 0) {
			mySR.sprite		= Chr[mychr * 27];
			mySR.flipX		= false;
			mySR.flipY		= false;
			mySR.color		= new Color(1, 1, 1, 1);
		} else if(Game_WarpJudge.gamef == 1) {
			// Box read from the collider so the collision call uses the current standing or
			// crouching size.
			px				= (int)(myBC.offset.x);
			py				= (int)(myBC.offset.y);
			w				= (int)(myBC.size.x);
			h				= (int)(myBC.size.y);
			// Displacement is rebuilt from zero each frame; only mycvx and mycvy carry over.
			myvx			= 0.0f;
			myvy			= 0.0f;
			// Pause toggles even while paused, which is how the game is resumed.
			if(btn[1,7]) {
				soundM.sePlay(4, 0.75f);
				Game_WarpJudge.pausef = ! Game_WarpJudge.pausef;
			}
			if(btn[1,8]) {
				// The item box can be closed at any time, but opened only when the player is idle:
				// no attack, no charge, not hurt, on the ground, not crouching and not moving.
				if(Game_WarpJudge.iboxf || (myatn == 0 && myatch <= 0 && myatcn <= 0 && mydam <= 0 && myj == 0 && ! mys && mycvx == 0.0f && mycvy == 0.0f)) {
					soundM.sePlay(4, 0.75f);
					Game_WarpJudge.iboxf = ! Game_WarpJudge.iboxf;
					iboxIB.ShowIB(Game_WarpJudge.iboxf);
				}
			}
			if(! Game_WarpJudge.pausef && ! Game_WarpJudge.iboxf) {
				// Miss sequence: no collision is done, the player simply flies and spins.
				if(Game_WarpJudge.missf) {
					// On the first frame (missc starts at 180) the player is thrown backwards at
					// 1.25 and up at 4, shown with the frame at offset 21.
					if(Game_WarpJudge.missc >= 180) {
						mycvx		= - myh * 1.25f;
						mycvy		= 4.0f;
						mySR.sprite	= Chr[mychr * 27 + 21];
						if(myh == 1) {
							mySR.flipX	= false;
						} else {
							mySR.flipX	= true;
						}
						mySR.color		= new Color(1, 1, 1, 1);
					}
					Game_WarpJudge.missc--;
					// Gravity during the miss is 0.125 per frame, and the sprite turns 12 degrees
					// per frame toward the facing side.
					mycvy -= 0.125f;
					transform.Rotate(new Vector3(0.0f, 0.0f, 12 * myh));
					myvx += mycvx;
					myvy += mycvy;
					myx += myvx;
					myy += myvy;
					// For example myx 250 with scrx 0 gives world x 0.5.
					transform.position		= new Vector3((myx - Game_FieldScrl.scrx - 200.0f) * 0.01f, (myy - Game_FieldScrl.scry - 120.0f) * 0.01f, 0.0f);
				} else {
					// From a ladder the player lets go with no upward speed; from the ground the
					// jump uses pfjh; character 3 alone gets one extra jump at 3.75 while
					// airborne.
					if(btn[1,4] && mydam <= 0 && myatn != 2) {
						if(myj == 2) {
							soundM.sePlay(5, 0.75f);
							myj			= 1;
							mycvy		= 0.0f;
							mylift		= null;
						} else if(myj == 0) {
							soundM.sePlay(5, 0.75f);
							myj			= 1;
							mycvy		= pfjh;
							mylift		= null;
						} else if(mychr == 3 && mydj == 0) {
							soundM.sePlay(5, 0.75f);
							mydj		= 1;
							myj			= 1;
							mycvy		= 3.75f;
							mylift		= null;
						}
					}
					// Variable jump height: while rising without Jump held, this takes a second
					// gravity step on top of the normal one, so on plain ground the rise slows by
					// 0.5 per frame instead of 0.25.
					if(! btn[0,4] && myj != 2 && mycvy > 0.0f && mydam <= 0) {
						myj		= 1;
						if(! myfg) {
							if(mylake && (mychr != 4 || myatn != 1)) {
								mycvy -= 0.125f;
							} else if(! mylake && mychr == 4 && myatn == 1) {
								mycvy -= 0.375f;
							} else {
								mycvy -= 0.25f;
							}
						}
					}

					// 攻撃
					if(myatn == 1) {
						// Character 1's counter stops one frame past its firing frame, and
						// character 2's stops at pfats / 3 * 8.
						if(mychr == 1) {
							if(myatt != pfats / 3 * 2 + 1) {
								myatt++;
							}
						} else if(mychr == 2) {
							if(myatt < pfats / 3 * 8) {
								myatt++;
							}
						} else if(mychr == 4) {
							myatt++;
							// Holding Attack makes character 4 step back 4 frames onto the firing
							// frame, so it fires again every 4 frames; with pfats 12 the count
							// goes 8, 9, 10, 11, back to 8, and never reaches 12.
							if(btn[0,5] && myatt == pfats / 3 * 2 + 4) {
								myatt = myatt - 4;
							}
						} else {
							myatt++;
						}

						// Firing frame; crouching lowers the spawn point by 6 pixels (8 for
						// character 1's upward aim).
						if(myatt == pfats / 3 * 2) {
							float	crouch;

							if(mys) {
								crouch		= 1.0f;
							} else {
								crouch		= 0.0f;
							}
							switch(mychr) {
							case 0:
								soundM.sePlay(7, 0.75f);
								if(myh == 1) {
									// The charge tier picks the kind passed to EnemyBorn: under 30
									// frames gives 52, 30 to 89 gives 53, 90 or more gives 54; the
									// spawn sits 12 pixels ahead of the facing side.
									if(myatch < 30) {
										enpEB.EnemyBorn(-1, 52,  myx + 12,  myy - 3 - crouch * 6,  false,  0, 1, null);
									} else if(myatch < 90) {
										enpEB.EnemyBorn(-1, 53,  myx + 12,  myy - 3 - crouch * 6,  false,  0, 1, null);
									} else {
										enpEB.EnemyBorn(-1, 54,  myx + 12,  myy - 3 - crouch * 6,  false,  0, 1, null);
									}
								} else {
									if(myatch < 30) {
										enpEB.EnemyBorn(-1, 52,  myx - 12,  myy - 3 - crouch * 6,  false,  1, 1, null);
									} else if(myatch < 90) {
										enpEB.EnemyBorn(-1, 53,  myx - 12,  myy - 3 - crouch * 6,  false,  1, 1, null);
									} else {
										enpEB.EnemyBorn(-1, 54,  myx - 12,  myy - 3 - crouch * 6,  false,  1, 1, null);
									}
								}
								break;
							case 1:
								soundM.sePlay(9, 0.75f);
								// With wpnp[1] three shots spawn with neighbouring direction
								// arguments, and myatcn rises by 3 instead of 1.
								if(Game_WarpJudge.wpnp[1]) {
									myatcn += 3;
								} else {
									myatcn++;
								}
								// Aim 0 spawns above the player, while aims 1 to 3 spawn 10 pixels
								// to the facing side with a direction argument that depends on
								// facing.
								switch(myath) {
								case 0:
									enpEB.EnemyBorn(-1, 56,  myx,  myy + 10 - crouch * 8,  false,  7, 1, null);
									if(Game_WarpJudge.wpnp[1]) {
										enpEB.EnemyBorn(-1, 56,  myx,  myy + 10 - crouch * 8,  false,  6, 1, null);
										enpEB.EnemyBorn(-1, 56,  myx,  myy + 10 - crouch * 8,  false,  8, 1, null);
									}
									break;
								case 1:
									if(myh == 1) {
										enpEB.EnemyBorn(-1, 56,  myx + 10,  myy - 3 - crouch * 6,  false,  5, 1, null);
										if(Game_WarpJudge.wpnp[1]) {
											enpEB.EnemyBorn(-1, 56,  myx + 10,  myy - 3 - crouch * 6,  false,  4, 1, null);
											enpEB.EnemyBorn(-1, 56,  myx + 10,  myy - 3 - crouch * 6,  false,  6, 1, null);
										}
									} else {
										enpEB.EnemyBorn(-1, 56,  myx - 10,  myy - 3 - crouch * 6,  false,  9, 1, null);
										if(Game_WarpJudge.wpnp[1]) {
											enpEB.EnemyBorn(-1, 56,  myx - 10,  myy - 3 - crouch * 6,  false,  8, 1, null);
											enpEB.EnemyBorn(-1, 56,  myx - 10,  myy - 3 - crouch * 6,  false,  10, 1, null);
										}
									}
									break;
								case 2:
									if(myh == 1) {
										enpEB.EnemyBorn(-1, 56,  myx + 10,  myy - 3 - crouch * 6,  false,  3, 1, null);
										if(Game_WarpJudge.wpnp[1]) {
											enpEB.EnemyBorn(-1, 56,  myx + 10,  myy - 3 - crouch * 6,  false,  2, 1, null);
											enpEB.EnemyBorn(-1, 56,  myx + 10,  myy - 3 - crouch * 6,  false,  4, 1, null);
										}
									} else {
										enpEB.EnemyBorn(-1, 56,  myx - 10,  myy - 3 - crouch * 6,  false,  11, 1, null);
										if(Game_WarpJudge.wpnp[1]) {
											enpEB.EnemyBorn(-1, 56,  myx - 10,  myy - 3 - crouch * 6,  false,  10, 1, null);
											enpEB.EnemyBorn(-1, 56,  myx - 10,  myy - 3 - crouch * 6,  false,  12, 1, null);
										}
									}
									break;
								case 3:
									if(myh == 1) {
										enpEB.EnemyBorn(-1, 56,  myx + 10,  myy - 3 - crouch * 6,  false,  1, 1, null);
										if(Game_WarpJudge.wpnp[1]) {
											enpEB.EnemyBorn(-1, 56,  myx + 10,  myy - 3 - crouch * 6,  false,  0, 1, null);
											enpEB.EnemyBorn(-1, 56,  myx + 10,  myy - 3 - crouch * 6,  false,  2, 1, null);
										}
									} else {
										enpEB.EnemyBorn(-1, 56,  myx - 10,  myy - 3 - crouch * 6,  false,  13, 1, null);
										if(Game_WarpJudge.wpnp[1]) {
											enpEB.EnemyBorn(-1, 56,  myx - 10,  myy - 3 - crouch * 6,  false,  12, 1, null);
											enpEB.EnemyBorn(-1, 56,  myx - 10,  myy - 3 - crouch * 6,  false,  14, 1, null);
										}
									}
									break;
								}
								break;
							case 2:
								soundM.sePlay(10, 0.75f);
								if(myh == 1) {
									enpEB.EnemyBorn(-1, 58,  myx + 22,  myy + 1 - crouch * 6,  false,  0, 1, null);
									// wpnp[2] adds a second EnemyBorn call of kind 59 nearer the
									// player.
									if(Game_WarpJudge.wpnp[2]) {
										enpEB.EnemyBorn(-1, 59,  myx + 14,  myy - 3 - crouch * 6,  false,  0, 1, null);
									}
								} else {
									enpEB.EnemyBorn(-1, 58,  myx - 22,  myy + 1 - crouch * 6,  false,  1, 1, null);
									if(Game_WarpJudge.wpnp[2]) {
										enpEB.EnemyBorn(-1, 59,  myx - 14,  myy - 3 - crouch * 6,  false,  1, 1, null);
									}
								}
								break;
							case 3:
								soundM.sePlay(7, 0.75f);
								myatcn++;
								if(myh == 1) {
									enpEB.EnemyBorn(-1, 61,  myx + 10,  myy - 3 - crouch * 6,  false,  0, 1, null);
								} else {
									enpEB.EnemyBorn(-1, 61,  myx - 10,  myy - 3 - crouch * 6,  false,  1, 1, null);
								}
								break;
							case 4:
								soundM.sePlay(9, 0.75f);
								enpEB.EnemyBorn(-1, 62,  myx,  myy - 4,  false,  0, 1, null);
								break;
							}

							// Firing uses up the charge, so the release that started the attack
							// cannot start another one.
							myatch = 0;
						}
						if(myatt >= pfats) {
							myatn = 0;
							myatt = 0;
						}
					} else if(myatn == 2) {
						if(mychr == 1) {
							if(myatt != pfats / 3 * 4 + 1) {
								myatt++;
							}
						} else {
							myatt++;
						}

						// Character 2's special fires on the frame where its rise ends.
						if(mychr == 2) {
							if(myatt == pfats / 3 * 8) {
								soundM.sePlay(11, 0.75f);
								if(myh == 1) {
									enpEB.EnemyBorn(-1, 60,  myx + 8,  myy - 4,  false,  0, 1, null);
								} else {
									enpEB.EnemyBorn(-1, 60,  myx - 8,  myy - 4,  false,  1, 1, null);
								}
							}
						} else if(mychr == 4) {
							// Character 4's special lasts one frame: it plays a sound, starts the
							// 400-frame mymuts timer and ends below.
							if(myatt == 1) {
								soundM.sePlay(1, 0.75f);
								mymuts = 400;
							}
						} else {
							if(myatt == pfats / 3 * 4) {
								float	crouch;

								if(mys) {
									crouch = 1.0f;
								} else {
									crouch = 0.0f;
								}
								switch(mychr) {
								case 0:
									soundM.sePlay(8, 0.75f);
									if(myh == 1) {
										enpEB.EnemyBorn(-1, 55,  myx + 18,  myy - 3 - crouch * 6,  false,  0, 1, null);
									} else {
										enpEB.EnemyBorn(-1, 55,  myx - 18,  myy - 3 - crouch * 6,  false,  1, 1, null);
									}
									break;
								case 1:
									soundM.sePlay(10, 0.75f);
									myatcn++;
									switch(myath) {
									case 0:
										enpEB.EnemyBorn(-1, 57,  myx,  myy + 18 - crouch * 8,  false,  7, 1, null);
										break;
									case 1:
										if(myh == 1) {
											enpEB.EnemyBorn(-1, 57,  myx + 18,  myy - 3 - crouch * 6,  false,  5, 1, null);
										} else {
											enpEB.EnemyBorn(-1, 57,  myx - 18,  myy - 3 - crouch * 6,  false,  9, 1, null);
										}
										break;
									case 2:
										if(myh == 1) {
											enpEB.EnemyBorn(-1, 57,  myx + 18,  myy - 3 - crouch * 6,  false,  3, 1, null);
										} else {
											enpEB.EnemyBorn(-1, 57,  myx - 18,  myy - 3 - crouch * 6,  false,  11, 1, null);
										}
										break;
									case 3:
										if(myh == 1) {
											enpEB.EnemyBorn(-1, 57,  myx + 18,  myy - 3 - crouch * 6,  false,  1, 1, null);
										} else {
											enpEB.EnemyBorn(-1, 57,  myx - 18,  myy - 3 - crouch * 6,  false,  13, 1, null);
										}
										break;
									}
									break;
								case 3:
									soundM.sePlay(13, 0.75f);
									// Character 3's special calls ClashEnemys instead of spawning
									// anything.
									enpEB.ClashEnemys();
									break;
								}
							}
						}

						if(mychr == 1) {
							if(myatt >= pfats / 3 * 5) {
								myatn	= 0;
								myatt	= 0;
							}
						} else if(mychr == 2) {
							// Character 2's special ends only once it is back on the ground, then
							// starts 60 frames of blinking through mymutd.
							if(myatt >= pfats / 3 * 8 && myj == 0) {
								myatn	= 0;
								myatt	= 0;
								mymutd	= 60;
							}
						} else if(mychr == 4) {
							if(myatt >= 1) {
								myatn	= 0;
								myatt	= 0;
							}
						} else {
							if(myatt >= pfats / 3 * 7) {
								myatn	= 0;
								myatt	= 0;
							}
						}
					}

					// 攻撃開始
					if(myatn == 0 && mydam <= 0) {
						// An attack starts on a fresh press, or on letting go of Attack while a
						// charge is held, which is how a charged shot is fired.
						if(btn[1,5] || (! btn[0,5] && myatch > 0)) {
							if(myatcn <= 0 || (mychr == 3 && Game_WarpJudge.wpnp[3] && myatcn <= 1)) {
								myatn = 1;
								// Character 1's aim: Up alone is 0, Up with a side is 1, Down with
								// a side is 3, anything else is 2.
								if(mychr == 1) {
									if(btn[0,0]) {
										if(btn[0,2] || btn[0,3]) {
											myath = 1;
										} else {
											myath = 0;
										}
									} else {
										if(btn[0,1]) {
											if(btn[0,2] || btn[0,3]) {
												myath = 3;
											} else {
												myath = 2;
											}
										} else {
											myath = 2;
										}
									}
								}
								// Clears any charge tint when the attack starts.
								mySR.color		= new Color(1, 1, 1, 1);
							}
						}

						// Special needs an idle player with no charge who is on the ground (myj
						// 0); with spow it costs 5, otherwise it empties the gauge.
						if(mypow >= 10.0f || (Game_WarpJudge.spow && mypow >= 5.0f)) {
							if(btn[1,6] && myatch <= 0 && myj <= 0) {
								myatn = 2;
								if(Game_WarpJudge.spow) {
									mypow = Mathf.Max(mypow - 5.0f, 0.0f);
								} else {
									mypow = 0.0f;
								}
								bgWJ.DrawGuage(1);

								switch(mychr) {
								case 1:
									if(btn[0,0]) {
										if(btn[0,2] || btn[0,3]) {
											myath = 1;
										} else {
											myath = 0;
										}
									} else {
										if(btn[0,1]) {
											if(btn[0,2] || btn[0,3]) {
												myath = 3;
											} else {
												myath = 2;
											}
										} else {
											myath = 2;
										}
									}
									break;
								// Character 2's special leaves the ground; its vertical speed is
								// forced further down in Update.
								case 2:
									soundM.sePlay(5, 0.75f);
									myj = 1;
									mylift = null;
									break;
								case 3:
									soundM.sePlay(12, 0.75f);
									break;
								}
							}
						}

						// Charge builds only for character 0 with wpnp[0], and only while idle and
						// holding Attack.
						if(btn[0,5] && mychr == 0 && Game_WarpJudge.wpnp[0] && myatn == 0) {
							myatch++;
						}
					}

					// 移動
					if(mydam <= 0) {
						// Walking adds 0.125 per frame toward the held side, 0.0625 in the lake
						// and about 0.042 on ice, and friction takes the same amount off when no
						// side is held.
						if(myj != 2 && ! mys && myatn != 2) {
							if(btn[0,2]) {
								myh = -1;

								if(mylake) {
									mycvx -= 0.125f / 2;
								} else if(myice) {
									mycvx -= 0.125f / 3;
								} else {
									mycvx -= 0.125f;
								}
							} else if(btn[0,3]) {
								myh = 1;

								if(mylake) {
									mycvx += 0.125f / 2;
								} else if(myice) {
									mycvx += 0.125f / 3;
								} else {
									mycvx += 0.125f;
								}
							} else {
								if(mycvx != 0.0f) {
									if(mylake) {
										mycvx -= Mathf.Sign(mycvx) * 0.125f / 2;
									} else if(myice) {
										mycvx -= Mathf.Sign(mycvx) * 0.125f / 3;
									} else {
										mycvx -= Mathf.Sign(mycvx) * 0.125f;
									}
								}
								// Small speeds snap to zero; on ice 0.1 becomes 0 at once because
								// it is below 0.125.
								if(Mathf.Abs(mycvx) < 0.125f) {
									mycvx = 0.0f;
								}
							}
						} else {
							if(btn[0,2]) {
								myh = -1;
							}
							if(btn[0,3]) {
								myh = 1;
							}
							if(mycvx != 0.0f) {
								if(mylake) {
									mycvx -= Mathf.Sign(mycvx) * 0.125f / 2;
								} else if(myice) {
									mycvx -= Mathf.Sign(mycvx) * 0.125f / 3;
								} else {
									mycvx -= Mathf.Sign(mycvx) * 0.125f;
								}
							}
							if(Mathf.Abs(mycvx) < 0.125f) {
								mycvx = 0.0f;
							}
						}

						// Speed cap: pfrs / 3 in the lake during character 4's attack, pfrs / 2 in
						// the lake or during that attack alone, otherwise pfrs; with pfrs 2 the
						// caps are about 0.67, 1 and 2.
						if(mylake && mychr == 4 && myatn == 1) {
							if(Mathf.Abs(mycvx) > pfrs / 3) {
								mycvx = Mathf.Sign(mycvx) * pfrs / 3;
							}
						} else if(mylake || (mychr == 4 && myatn == 1)) {
							if(Mathf.Abs(mycvx) > pfrs / 2) {
								mycvx = Mathf.Sign(mycvx) * pfrs / 2;
							}
						} else {
							if(Mathf.Abs(mycvx) > pfrs) {
								mycvx = Mathf.Sign(mycvx) * pfrs;
							}
						}
					} else {
						// While hurt, controlled horizontal speed is dropped; knockback is added
						// separately.
						mycvx = 0.0f;
					}

					// しゃがみ
					if(myj == 0) {
						if(myatn != 2) {
							// Crouching shrinks the box from 14 x 22 at offset -4 to 14 x 14 at
							// offset -8; the bottom edge stays at -15 in both, so the feet do not
							// move.
							if(btn[0,1] && ! mys) {
								px = 0;
								py = -8;
								w = 14;
								h = 14;
								// px, py, w and h are set as well, so this frame's collision call
								// uses the new box.
								myBC.offset	= new Vector2(px, py);
								myBC.size	= new Vector2(w, h);
								mys = true;
							} else if(! btn[0,1] && mys) {
								px = 0;
								py = -4;
								w = 14;
								h = 22;
								myBC.offset	= new Vector2(px, py);
								myBC.size	= new Vector2(w, h);
								mys = false;
							}
						}
					} else {
						// Leaving the ground while crouched restores the standing box.
						if(mys) {
							px = 0;
							py = -4;
							w = 14;
							h = 22;
							myBC.offset	= new Vector2(px, py);
							myBC.size	= new Vector2(w, h);
							mys = false;
						}
					}

					// はしご上り下り開始
					if(mydam <= 0 && myatn != 2 && mylad != 0) {
						// On a ladder Up and Down climb at pfrs / 3, and climbing stops while an
						// attack plays.
						if(myj == 2) {
							if(myatn == 0) {
								if(btn[0,0]) {
									mycvy = pfrs / 3;
								} else if(btn[0,1]) {
									mycvy = -pfrs / 3;
								} else {
									mycvy = 0;
								}
							} else {
								mycvy = 0;
							}
						} else {
							// Grabbing needs a fresh Up press on ladder bits 0 or 1, or a fresh
							// Down press on bit 2.
							if(((mylad & 3) != 0 && btn[1,0]) || ((mylad & 4) != 0 && btn[1,1])) {
								myj = 2;
								mydj = 0;
								// Centres the player on a 16-pixel column at x = 16n + 8; for
								// example myx 30 gives round(1.375) = 1 and so x 24.
								myx = Mathf.Round((myx - 7.9921875f) / 16) * 16 + 8;
								// A 1-pixel nudge moves the player onto the ladder, downward when
								// bit 2 is set and upward otherwise.
								if((mylad & 4) != 0) {
									myy--;
								} else {
									myy++;
								}
								mycvx	= 0.0f;
								mycvy	= 0.0f;
								mylift = null;
							}
						}
					}

					// 重力
					if(myj != 2) {
						// Gravity is 0.125 per frame with a fall cap of 3.25 in the lake, 0.375
						// for character 4 attacking out of the lake, and 0.25 otherwise, both
						// capped at 6.5.
						if(mylake && (mychr != 4 || myatn != 1)) {
							mycvy -= 0.125f;
							if(mycvy < -3.25f) {
								mycvy = -3.25f;
							}
						} else if(! mylake && mychr == 4 && myatn == 1) {
							mycvy -= 0.375f;
							if(mycvy < -6.5f) {
								mycvy = -6.5f;
							}
						} else {
							mycvy -= 0.25f;
							if(mycvy < -6.5f) {
								mycvy = -6.5f;
							}
						}
					}

					// This comes after gravity, so the forced fall of 8 during character 2's
					// special is faster than the normal cap.
					if(mychr == 2 && myatn == 2) {
						if(myatt < pfats / 3 * 8) {
							mycvy = 4.625f;
						} else {
							mycvy = -8;
						}
					}

					// 湖判定
					if(myy - 17.0f <= Game_StageInit.lakeh * 16 && Game_StageInit.lakeh >= 0) {
						mylake	= true;
						// In the deadly lake the player dies unless mymuts or mymutd is running or
						// a miss is already under way; missc 180 makes the miss branch launch the
						// body on the next frame.
						if(Game_StageInit.laken == (int)E.laken.lake2 && mymuts <= 0 && mymutd <= 0 && ! Game_WarpJudge.missf) {
							soundM.sePlay(15, 0.75f);
							soundM.sePlay(20, 0.75f);
							soundM.bgmStop();
							mylife = 0;
							myatn = 0;
							myatt = 0;
							mylift = null;
							Game_WarpJudge.missf = true;
							Game_WarpJudge.missc = 180;
						}
					} else {
						mylake	= false;
					}

					// Charge feedback: a sound every 4 frames, louder from 90 frames, and a tint
					// on 2 of every 4 frames, red-pink from 90 and cyan from 30.
					if(myatn == 0 && mydam <= 0) {
						if((myatch % 4) == 1) {
							if(myatch >= 90) {
								soundM.sePlay(0, 0.625f);
							} else if(myatch >= 30) {
								soundM.sePlay(0, 0.3125f);
							}
						}
						if(mymutd <= 0) {
							if((myatch % 4) < 2) {
								if(myatch >= 90) {
									mySR.color		= new Color(1, 0.5f, 0.5f, 1);
								} else if(myatch >= 30) {
									mySR.color		= new Color(0.5f, 1, 1, 1);
								}
							} else {
								mySR.color		= new Color(1, 1, 1, 1);
							}
						}
					}

					// mymutd counts down only while not hurt, and toggles alpha every frame to
					// blink.
					if(mydam > 0) {
						mydam--;
					} else if(mymutd > 0) {
						mymutd--;
						if(Mathf.Abs(mymutd) % 2 == 0) {
							mySR.color		= new Color(1, 1, 1, 1);
						} else {
							mySR.color		= new Color(1, 1, 1, 0);
						}
					}
					if(mymuts > 0) {
						mymuts--;
						// mymuts % 8 / 2 runs 0 to 3: 0 gives white, 2 black, and 1 or 3 grey,
						// each held for 2 frames.
						if(Mathf.Abs(mymuts) % 8 / 2 == 0) {
							mySR.color		= new Color(1, 1, 1, 1);
						} else if(Mathf.Abs(mymuts) % 8 / 2 == 2) {
							mySR.color		= new Color(0, 0, 0, 1);
						} else {
							mySR.color		= new Color(0.5f, 0.5f, 0.5f, 1);
						}
					}

					// Outside pushes do not apply on a ladder.
					if(myj != 2) {
						myvx += myconv * 1.25f;
						if(mysenp != 0) {
							myvx += Mathf.Sign(mysenp) * 1.5f;
						}
					}
					myconv = 0;
					mysenp = 0;

					// Standing on a lift counts as landing: it plays a sound when coming from the
					// air, resets the jump state and adds the lift's own motion.
					if(mylift != null) {
						if(myj == 1) {
							soundM.sePlay(6, 0.75f);
						}
						mycvy = 0.0f;
						myj = 0;
						mydj = 0;
						myfg = false;
						lip = mylift.GetComponent<Game_EnemyCtrl>().GetVec();
						myvx += lip.x;
						myvy += lip.y;
					}

					myvx += mycvx;
					myvy += mycvy;

					// Damage kinds 1 to 3 push the player 0.75 per frame away from the facing
					// side.
					if(mydam > 0 && mydamn < 4) {
						myvx -= myh * 0.75f;
					}

					// Collision takes the box and both velocities and returns the corrected
					// position and control velocity, which replace the current ones.
					shb = new Game_SpHitBG().SpHitBG(-1, myx, myy, px, py, w, h, myvx, myvy, mycvx, mycvy);
					myx = shb.x;
					myy = shb.y;
					mycvx = shb.z;
					mycvy = shb.w;
					transform.position		= new Vector3((myx - Game_FieldScrl.scrx - 200.0f) * 0.01f, (myy - Game_FieldScrl.scry - 120.0f) * 0.01f, 0.0f);

					// キャラチップ
					if(mydam > 0) {
						// Damage kinds 1 to 3 flash between frame 21 + mydamn and frame 21 every 4
						// frames.
						if(1 <= mydamn && mydamn < 4) {
							anit = (anit + 1) % 8;
							if(anit < 4) {
								anic = mydamn + 21;
							} else {
								anic = 21;
							}
						} else {
							anic = mydamn + 21;
						}
					} else if(myj == 0) {
						if(myatn != 0) {
							if(mychr == 1) {
								// Attack frames follow thirds of pfats scaled by myatn: for pfats
								// 12 a normal attack shows 9 before frame 4, 10 before frame 8,
								// then 11; a special uses 8 and 16.
								if(myatt < pfats / 3 * myatn) {
									if(mys) {
										anic = 15;
									} else {
										anic = 9;
									}
								} else if(myatt < pfats / 3 * myatn * 2) {
									if(mys) {
										anic = 15;
									} else {
										anic = 10;
									}
								} else if(myatt < pfats / 3 * myatn * 2 + 2) {
									if(myath == 0) {
										anic = 19;
									} else if(mys) {
										anic = 16;
									} else {
										anic = 11;
									}
								} else {
									if(mys) {
										anic = 15;
									} else {
										anic = 10;
									}
								}
							} else if(mychr == 3 && myatn == 2) {
								if(myatt < pfats / 3 * 4) {
									anic = 19;
								} else {
									anic = 20;
								}
							} else if(mychr == 4 && myatn == 1) {
								if(myatt < pfats / 3) {
									if(mys) {
										anic = 14;
									} else {
										anic = 9;
									}
								} else if(myatt < pfats / 3 * 2) {
									if(mys) {
										anic = 14;
									} else {
										anic = 10;
									}
								} else {
									if(mys) {
										// Offsets 0 to 3 after firing give a 4-frame
										// follow-through; 111, 115 and 116 are frames 11, 15 and
										// 16 mirrored.
										switch(myatt - pfats / 3 * 2) {
										case 0:
											anic = 15;
											break;
										case 1:
											anic = 115;
											break;
										case 2:
											anic = 116;
											break;
										case 3:
											anic = 16;
											break;
										}
									} else {
										switch(myatt - pfats / 3 * 2) {
										case 0:
											anic = 11;
											break;
										case 1:
											anic = 12;
											break;
										case 2:
											anic = 111;
											break;
										case 3:
											anic = 13;
											break;
										}
									}
								}
							} else {
								if(myatt < pfats / 3 * myatn) {
									if(mys) {
										anic = 15;
									} else {
										anic = 9;
									}
								} else if(myatt < pfats / 3 * myatn * 2) {
									if(mys) {
										anic = 15;
									} else {
										anic = 10;
									}
								} else {
									if(mys) {
										anic = 16;
									} else {
										anic = 11;
									}
								}
							}
						} else {
							if(mys) {
								anic = 6;
							} else if(mycvx == 0 && ! btn[0,2] && ! btn[0,3]) {
								anic = 0;
							} else {
								// The walk cycle is 32 frames long, showing frames 1, 2, 3 and 2
								// for 8 frames each.
								anit = (anit + 1) % 32;
								if(anit < 8) {
									anic = 1;
								} else if(anit < 16) {
									anic = 2;
								} else if(anit < 24) {
									anic = 3;
								} else {
									anic = 2;
								}
							}
						}
					} else if(myj == 1) {
						if(myatn != 0) {
							if(mychr == 1) {
								if(myatt < pfats / 3 * myatn) {
									anic = 12;
								} else if(myatt < pfats / 3 * myatn * 2) {
									anic = 13;
								} else if(myatt < pfats / 3 * myatn * 2 + 2) {
									if(myath == 0) {
										anic = 20;
									} else {
										anic = 14;
									}
								} else {
									anic = 13;
								}
							} else if(mychr == 2 && myatn == 2) {
								if(myatt < pfats / 3 * 7) {
									anic = 19;
								} else if(myatt < pfats / 3 * 8) {
									anic = 20;
								} else {
									anic = 14;
								}
							} else if(mychr == 3 && myatn == 2) {
								if(myatt < pfats / 3 * 4) {
									anic = 19;
								} else {
									anic = 20;
								}
							} else if(mychr == 4 && myatn == 1) {
								if(myatt < pfats / 3) {
									anic = 9;
								} else if(myatt < pfats / 3 * 2) {
									anic = 10;
								} else {
									switch(myatt - pfats / 3 * 2) {
									case 0:
										anic = 11;
										break;
									case 1:
										anic = 12;
										break;
									case 2:
										anic = 111;
										break;
									case 3:
										anic = 13;
										break;
									}
								}
							} else {
								if(myatt < pfats / 3 * myatn) {
									anic = 12;
								} else if(myatt < pfats / 3 * myatn * 2) {
									anic = 13;
								} else {
									anic = 14;
								}
							}
						} else {
							// In the air, frame 4 is shown while rising and frame 5 while falling
							// or level.
							if(mycvy > 0) {
								anic = 4;
							} else {
								anic = 5;
							}
						}
					} else if(myj == 2) {
						if(myatn != 0) {
							if(mychr == 1) {
								if(myatt < pfats / 3 * myatn) {
									anic = 17;
								} else if(myatt < pfats / 3 * myatn * 2) {
									anic = 17;
								} else if(myatt < pfats / 3 * myatn * 2 + 2) {
									anic = 18;
								} else {
									anic = 17;
								}
							} else if(mychr == 4 && myatn == 1) {
								if(myatt < pfats / 3) {
									anic = 17;
								} else if(myatt < pfats / 3 * 2) {
									anic = 17;
								} else {
									switch(myatt - pfats / 3 * 2) {
									case 0:
										anic = 18;
										break;
									case 1:
										anic = 19;
										break;
									case 2:
										anic = 20;
										break;
									case 3:
										anic = 19;
										break;
									}
								}
							} else {
								if(myatt < pfats / 3 * myatn) {
									anic = 17;
								} else if(myatt < pfats / 3 * myatn * 2) {
									anic = 17;
								} else {
									anic = 18;
								}
							}
						} else {
							// On a ladder frame 7 is shown when still, and climbing alternates
							// frames 8 and 7 every 8 frames.
							if(mycvy == 0 && ! btn[0,0] && ! btn[0,1]) {
								anic = 7;
							} else {
								anit = (anit + 1) % 16;
								if(anit < 8) {
									anic = 8;
								} else {
									anic = 7;
								}
							}
						}
					}

					// Only the last two digits pick the frame inside the character's 27-frame
					// bank.
					mySR.sprite		= Chr[mychr * 27 + (anic % 100)];
					if(myh == 1) {
						mySR.flipX	= false;
					} else {
						mySR.flipX	= true;
					}
					// A hundreds digit of 1 mirrors the frame on top of the facing flip.
					if(anic / 100 == 1) {
						mySR.flipX	= ! mySR.flipX;
					}
				}
			}
		}
	}
}

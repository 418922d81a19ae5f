/*
 * Sets up an enemy instance from a type number and exposes its state to other scripts. EBorn must
 * run first: it looks up the scene objects, picks the collider box, spawn offsets and the two
 * enhitt codes for the given num, positions the transform, and resets the parameter fields. The
 * Get and Set methods read and write those fields. OnTriggerExit2D reads enBC, which EBorn
 * assigns, to refresh the cached collision box that GetCol returns. It also releases the player's
 * lift reference for enhitt[0] values 7 and 8. DestroyEnemy clears the static boss reference and
 * this enemy's entry in Game_StageInit.fldenf before destroying the object.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Game_EnemyCtrl : MonoBehaviour
{
    /* private functions */

    // Trigger collision
    void OnTriggerExit2D(Collider2D col)
    {
        // Stop early when the exiting collider's GameObject reports null.
        if (col.gameObject == null)
        {
            return;
        }
        // Nothing below runs, not even the cached collision refresh, unless the shared gamef flag
        // is exactly 1.
        if (Game_WarpJudge.gamef != 1)
        {
            return;
        }
        // Cache the collider offset and size, truncated to int, into px, py, w and h for GetCol.
        // This runs before the pause check, so the cache still updates while paused or while iboxf
        // is set.
        px = (int)enBC.offset.x;
        py = (int)enBC.offset.y;
        w = (int)enBC.size.x;
        h = (int)enBC.size.y;
        // A scale of 0.01 counts as the base size, so w and h stay as the raw collider size. Any
        // other scale is applied relative to it. For example, size 30 at scale 0.005 gives 30 *
        // 0.005 * 100 = 15. A scale of 0, such as case 24's y scale, gives 0.
        if (transform.localScale.x != 0.01f)
        {
            w = (int)(w * transform.localScale.x * 100);
        }
        if (transform.localScale.y != 0.01f)
        {
            h = (int)(h * transform.localScale.y * 100);
        }
        // Lift handling is skipped while paused or while iboxf is set.
        if (Game_WarpJudge.pausef || Game_WarpJudge.iboxf)
        {
            return;
        }
        // enhitt[0] == 7 is what EBorn gives the float platforms (num 26 to 38). If the player is
        // not in the missf state and this object is the player's current lift, leaving a collider
        // tagged "LiftCol" clears the lift reference.
        if (enhitt[0] == 7)
        {
            if (!Game_WarpJudge.missf)
            {
                if (Game_MyCtrl.mylift == gameObject)
                {
                    if (col.gameObject.tag == "LiftCol")
                    {
                        Game_MyCtrl.mylift = null;
                    }
                }
            }
        }
        else if (enhitt[0] == 8)
        {
            // Same lift release as the enhitt[0] == 7 branch.
            if (!Game_WarpJudge.missf)
            {
                if (Game_MyCtrl.mylift == gameObject)
                {
                    if (col.gameObject.tag == "LiftCol")
                    {
                        Game_MyCtrl.mylift = null;
                    }
                }
            }
        }
    }

    /* public functions */

    // Born (Initialize) enemy
    public void EBorn(int id, int num, float x, float y, bool die, float act0, float act1, GameObject parent)
    {
        // call objects
        myOB = GameObject.Find("My");
        // GameObject.Find returns null when no object has the given name, so the GetComponent
        // calls below throw. The scene must contain objects named "My", "EnemyParent",
        // "BGParent_Main" and "SoundManager".
        enSR = GetComponent<SpriteRenderer>();
        enBC = GetComponent<BoxCollider2D>();
        enpEB = GameObject.Find("EnemyParent").GetComponent<Game_EnemyBorn>();
        mainBGP = GameObject.Find("BGParent_Main").GetComponent<BGParent>();
        bgWJ = GameObject.Find("BGParent_Main").GetComponent<Game_WarpJudge>();
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        // Each case sets the collider box in unscaled units, may shift the spawn x/y, and writes
        // enhitt[0] and enhitt[1]. A num with no case keeps whatever collider and enhitt values
        // the object already had.
        switch (num)
		{
            case 0: // enemy001 (normal gard)
            case 7: // enemy001b (defense enemy)
            case 17: // enemy052 (defense dash enemy)
                enBC.offset = new Vector2(0, -2);
                enBC.size = new Vector2(14, 18);
                // The adjusted x/y are what get stored in enx/eny and used for the transform
                // position, not the values passed in.
                y = y + 4;
                enhitt[0] = 1;
                enhitt[1] = 1;
                break;
            case 1: // enemy002 (land jump gard)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(14, 6);
                y = y - 4;
                enhitt[0] = 1;
                enhitt[1] = 1;
                break;
            case 2: // enemy003 (fly up)
			case 5:
			case 6:
			case 8:
			case 11:
			case 12:
			case 45:
			case 46:
                enBC.offset = new Vector2(0, -4);
                enBC.size = new Vector2(14, 22);
                y = y + 8;
                enhitt[0] = 1;
                enhitt[1] = 1;
                break;
			case 3: // enemy004
			case 4:
			case 16:
			case 21:
			case 22:
			case 23:
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(14, 14);
                enhitt[0] = 1;
                enhitt[1] = 1;
                break;
			case 9: // enemy008
			case 10:
			case 19:
			case 47:
			case 48:
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(14, 22);
                enhitt[0] = 1;
                enhitt[1] = 1;
                break;
			case 13: // enemy009 (fly verttical)
			case 14:
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(22, 22);
                x = x + 8;
                y = y - 8;
                enhitt[0] = 3;
                enhitt[1] = 2;
                break;
			case 15: // enemy010
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(14, 22);
                y = y + 4;
                enhitt[0] = 1;
                enhitt[1] = 1;
                break;
            case 18: // enemy015 (underside hit gard)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(14, 22);
                y = y + 4;
                enhitt[0] = 1;
                enhitt[1] = 2;
                break;
            case 20: // enemy017 (defense item enemy)
                enBC.offset = new Vector2(0, -4);
                enBC.size = new Vector2(14, 14);
                y = y + 4;
                enhitt[0] = 1;
                enhitt[1] = 1;
                break;
            case 24: // enemy019 (easing platform)
                // The tile under the spawn point is read at index floor(y/16) * fldw +
                // floor(x/16). For example, x = 40 and y = 70 read row 4, column 2, which is 4 *
                // fldw + 2. The index must fall inside fld. Tiles 12, 10 and 13 pick act0 values
                // 1, 0 and 3, and any other tile picks 2. The 46-long collider is offset 24 units
                // toward the chosen side.
                if (Game_StageInit.fld[Mathf.FloorToInt(y / 16) * Game_StageInit.fldw + Mathf.FloorToInt(x / 16)] == 12)
                {
                    enBC.offset = new Vector2(0, -24);
                    enBC.size = new Vector2(10, 46);
                    y = y - 4;
                    act0 = 1;
                }
                else if (Game_StageInit.fld[Mathf.FloorToInt(y / 16) * Game_StageInit.fldw + Mathf.FloorToInt(x / 16)] == 10)
                {
                    enBC.offset = new Vector2(0, 24);
                    enBC.size = new Vector2(10, 46);
                    y = y + 4;
                    act0 = 0;
                }
                else if (Game_StageInit.fld[Mathf.FloorToInt(y / 16) * Game_StageInit.fldw + Mathf.FloorToInt(x / 16)] == 13)
                {
                    enBC.offset = new Vector2(-24, 0);
                    enBC.size = new Vector2(46, 10);
                    x = x - 4;
                    act0 = 3;
                }
                else
                {
                    enBC.offset = new Vector2(24, 0);
                    enBC.size = new Vector2(46, 10);
                    x = x + 4;
                    act0 = 2;
                }
                // The y scale starts at 0, so OnTriggerExit2D computes h as 0 until the scale is
                // changed.
                transform.localScale = new Vector3(0.01f, 0, transform.localScale.z);
                enhitt[0] = 2;
                enhitt[1] = 0;
                break;
            case 25: // enemy020 (right enemy strait)
                // Only tile 13 under the spawn point gives act0 = 1, and any other tile gives 0.
                // The zero-size collider and zero enhitt codes go with it.
                if (Game_StageInit.fld[Mathf.FloorToInt(y / 16) * Game_StageInit.fldw + Mathf.FloorToInt(x / 16)] == 13)
                {
                    act0 = 1;
                } 
                else
                {
                    act0 = 0;
                }
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(0, 0);
                enhitt[0] = 0;
                enhitt[1] = 0;
                break;
            case 26: // enemy021 (float platform)
			case 27:
			case 28:
			case 29:
			case 30:
			case 31:
			case 32:
			case 33:
			case 34:
			case 35:
			case 36:
			case 37:
			case 38:
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(48, 8);
                // The platform is shifted 16 right and 4 up. enhitt[0] = 7 enables the lift
                // release in OnTriggerExit2D.
                x = x + 16;
                y = y + 4;
                enhitt[0] = 7;
                enhitt[1] = 0;
                break;
			case 39: // enemy022 (float platform switch)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(6, 6);
                enhitt[0] = 1;
                enhitt[1] = 0;
                break;
			case 40: // enemy023 (shot bullet east)
			case 43: // enemy023b (shot bullet west)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(14, 14);
                enhitt[0] = 1;
                enhitt[1] = 0;
                break;
			case 41: // enemy023c (bazooka side)
			case 42: // enemy023d (bazooka verttical)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(6, 14);
                enhitt[0] = 1;
                enhitt[1] = 0;
                break;
            case 44: // enemy024 (warp crystal)
                enBC.offset = new Vector2(0, -4);
                enBC.size = new Vector2(64, 40);
                // The tint depends on the current stage. A stage outside 0 to 15 leaves the sprite
                // color unchanged.
                switch (Game_WarpJudge.stage)
                {
                    case 0:
                        enSR.color = new Color(1, 0.4f, 0.4f);
                        break;
                    case 1:
                        enSR.color = new Color(0.88f, 0.52f, 0.4f);
                        break;
                    case 2:
                        enSR.color = new Color(0.76f, 0.64f, 0.4f);
                        break;
                    case 3:
                        enSR.color = new Color(0.64f, 0.76f, 0.4f);
                        break;
                    case 4:
                        enSR.color = new Color(0.52f, 0.88f, 0.4f);
                        break;
                    case 5:
                        enSR.color = new Color(0.4f, 1, 0.4f);
                        break;
                    case 6:
                        enSR.color = new Color(0.4f, 0.88f, 0.52f);
                        break;
                    case 7:
                        enSR.color = new Color(0.4f, 0.76f, 0.64f);
                        break;
                    case 8:
                        enSR.color = new Color(0.4f, 0.64f, 0.76f);
                        break;
                    case 9:
                        enSR.color = new Color(0.4f, 0.52f, 0.88f);
                        break;
                    case 10:
                        enSR.color = new Color(0.4f, 0.4f, 1);
                        break;
                    case 11:
                        enSR.color = new Color(0.52f, 0.4f, 0.88f);
                        break;
                    case 12:
                        enSR.color = new Color(0.64f, 0.4f, 0.76f);
                        break;
                    case 13:
                        enSR.color = new Color(0.76f, 0.4f, 0.64f);
                        break;
                    case 14:
                        enSR.color = new Color(0.88f, 0.4f, 0.52f);
                        break;
                    case 15:
                        enSR.color = new Color(0.6f, 0.6f, 0.6f);
                        break;
                }
                enhitt[0] = 1;
                enhitt[1] = 0;
                break;
            case 49: // enemy027 (arm 1)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(1, 1);
                // The spawn point is moved 160 units left of the given x.
                x = x - 160;
                enhitt[0] = 0;
                enhitt[1] = 0;
                break;
			case 50: // enemy028 (custom love body )
			case 51: // enemy029 (custom love body b)
				enBC.offset = new Vector2(0, -2);
                enBC.size = new Vector2(22, 42);
				y = y + 16;
				enhitt[0] = 1;
				enhitt[1] = 1;
				break;
			case 52: // enemy030 (upconvayor left)
			case 53: // enemy031 (upconvayor right)
				enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(10, 6);
				// For cases 52 to 62 and 80, act1 == 0 gives the listed enhitt codes, and any
				// other act1 zeroes both.
				if (act1 == 0)
				{
					enhitt[0] = 1;
					enhitt[1] = 0;
				} else
				{
					enhitt[0] = 0;
					enhitt[1] = 0;
				}
				break;
			case 54: // enemy032 (upconvayor up)
			case 55: // enemy033 (upconvayor down)
				enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(22, 10);
				if (act1 == 0)
				{
					enhitt[0] = 1;
					enhitt[1] = 0;
				} else
				{
					enhitt[0] = 0;
					enhitt[1] = 0;
				}
				break;
			case 56: // enemy034 (upconvayor corner)
				enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(6, 6);
				if (act1 == 0)
				{
					enhitt[0] = 1;
					enhitt[1] = 0;
				} else
				{
					enhitt[0] = 0;
					enhitt[1] = 0;
				}
				break;
			case 57: // enemy035 (scaffold)
				enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(22, 22);
				if (act1 == 0)
				{
					enhitt[0] = 1;
					enhitt[1] = 2;
				} else
				{
					enhitt[0] = 0;
					enhitt[1] = 0;
				}
				break;
			case 58: // enemy036 (heavy scaffold)
				enBC.offset = new Vector2(0, 0);
				enBC.size = new Vector2(30, 22);
				if (act1 == 0)
				{
					enhitt[0] = 4;
					enhitt[1] = 0;
				} else
				{
					enhitt[0] = 0;
					enhitt[1] = 0;
				}
				break;
			case 59: // enemy036b (heavy scaffold small)
				enBC.offset = new Vector2(0, 0);
				enBC.size = new Vector2(30, 22);
				// Half the base scale of 0.01. OnTriggerExit2D then reports w = 30 * 0.005 * 100 =
				// 15 and h = 11.
				transform.localScale = new Vector3(0.005f, 0.005f, transform.localScale.z);
				if (act1 == 0)
				{
					enhitt[0] = 4;
					enhitt[1] = 0;
				} else
				{
					enhitt[0] = 0;
					enhitt[1] = 0;
				}
				break;
			case 60: // enemy036c (heavy scaffold hard)
				enBC.offset = new Vector2(0, 0);
				enBC.size = new Vector2(30, 46);
				if (act1 == 0)
				{
					enhitt[0] = 4;
					enhitt[1] = 2;
				} else
				{
					enhitt[0] = 0;
					enhitt[1] = 0;
				}
				break;
            case 61: // enemy036d (light scaffold)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(6, 6);
                if (act1 == 0)
                {
                    enhitt[0] = 1;
                    enhitt[1] = 1;
                }
                else
                {
                    enhitt[0] = 0;
                    enhitt[1] = 0;
                }
                break;
            case 62: // enemy037 (air conditioner)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(48, 48);
                // Forces the base scale, so the 48 by 48 collider is reported unscaled.
                transform.localScale = new Vector3(0.01f, 0.01f, transform.localScale.z);
                if (act1 == 0)
                {
                    enhitt[0] = 1;
                    enhitt[1] = 2;
                }
                else
                {
                    enhitt[0] = 0;
                    enhitt[1] = 0;
                }
                break;
			case 63: // enemy038 (fan)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(30, 12);
				enhitt[0] = 1;
				enhitt[1] = 0;
				break;
			case 64: // enemy039 (uni-direction barrier east)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(14, 6);
				enhitt[0] = 4;
				enhitt[1] = 0;
				break;
            case 65: // enemy039b (rotation mark)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(14, 14);
                enhitt[0] = 0;
                enhitt[1] = 0;
                break;
            case 66: // enemy040 (cube body)
			case 67: // enemy040b (cube body b)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(6, 6);
				enhitt[0] = 1;
				enhitt[1] = 1;
				break;
			case 68: // enemy041 (upshot mob)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(14, 14);
				// The integer quotient of act0 / 361 picks the code. Values 0 to 360 give 2, 361
				// to 721 give 3, and anything larger gives 5. For example, act0 = 400 gives 1, so
				// enhitt[0] = 3. A negative act0 above -361 also truncates to 0.
				if ((int)(act0 / 361) == 0)
				{
					enhitt[0] = 2;
				} else if ((int)(act0 / 361) == 1)
				{
					enhitt[0] = 3;
				} else 
				{
					enhitt[0] = 5;
				}
				enhitt[1] = 0;
				break;
			case 69: // enemy042 (head mob)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(22, 14);
				enhitt[0] = 1;
				enhitt[1] = 0;
				break;
			case 70: // enemy043 (shot mob)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(6, 6);
				enhitt[0] = 1;
				enhitt[1] = 2;
				break;
			case 71: // enemy045 (meteo)
                enBC.offset = new Vector2(0, 0);
				// The same act0 / 361 quotient picks the collider size: 6, 10 or 26 square.
				if ((int)(act0 / 361) == 0)
				{
					enBC.size = new Vector2(6, 6);
				} else if ((int)(act0 / 361) == 1)
				{
					enBC.size = new Vector2(10, 10);
				} else
				{
					enBC.size = new Vector2(26, 26);
				}
				enhitt[0] = 5;
				enhitt[1] = 0;
				break;
			case 72: // enemy046 (wind ball)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(14, 6);
				enhitt[0] = 1;
				enhitt[1] = 1;
				break;
			case 73: // enemy047 (short shot mob)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(10, 10);
				enhitt[0] = 2;
				enhitt[1] = 1;
				break;
			case 74: // enemy048 (vanishing)
				enBC.offset = new Vector2(0, 24);
                enBC.size = new Vector2(10, 46);
				// Like case 24, this starts with a zero y scale, so the reported h is 0.
				transform.localScale = new Vector3(0.01f, 0, transform.localScale.z);
				enhitt[0] = 2;
				enhitt[1] = 0;
				break;
			case 75: // enemy049 (spread point)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(10, 10);
				enhitt[0] = 1;
				enhitt[1] = 0;
				break;
			case 76: // enemy050 (mode change point)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(14, 14);
				enhitt[0] = 1;
				enhitt[1] = 1;
				break;
            case 77: // enemy051 (substitute curve point)
                enBC.offset = new Vector2(0, 0);
                enBC.size = new Vector2(1, 1);
                enhitt[0] = 0;
                enhitt[1] = 0;
                break;
            case 78: // enemy053 (shot point ball larger)
                enBC.offset = new Vector2(0, -8);
                enBC.size = new Vector2(6, 14);
                enhitt[0] = 1;
                enhitt[1] = 0;
                break;
            case 79: // enemy054 (shot point ball larger change)
            case 80: // enemy055 (shot point ball larger blackhole)
                enBC.offset = new Vector2(0, 0);
                // num 79 has no collider area and no hit codes. Only num 80 uses act1 to decide
                // its codes.
                if (num == 79)
                {
                    enBC.size = new Vector2(0, 0);
                    enhitt[0] = 0;
                    enhitt[1] = 0;
                } else
                {
                    enBC.size = new Vector2(30, 30);
                    if (act1 == 0)
                    {
                        enhitt[0] = 1;
                        enhitt[1] = 0;
                    }
                    else
                    {
                        enhitt[0] = 0;
                        enhitt[1] = 0;
                    }
                }
                // The scale grows with act0 from the base of 0.01. For example, act0 = 2 gives
                // 0.03, and OnTriggerExit2D reports w = 30 * 0.03 * 100 = 90. act0 = -1 gives a
                // zero scale.
                transform.localScale = new Vector3((act0 + 1) * 0.01f, (act0 + 1) * 0.01f, transform.localScale.z);
                break;
        }

        // position
        transform.position = new Vector3((x - Game_FieldScrl.scrx) * 0.01f, (y - Game_FieldScrl.scry) * 0.01f, 0);

        // Parameter vector sets
        enid = id;
        // The fields below are read by the getters and by other parts of the class. They restart
        // from zero on every EBorn call, so a reused object carries no earlier motion or act
        // state.
        enn = num;
        // enx/eny hold the offset-adjusted x/y in the same units as the stage, while the transform
        // was placed at (x - scroll) * 0.01.
        enx = x;
        eny = y;
		envx = 0;
        envy = 0;
        encvx = 0;
        encvy = 0;
        ent = 0; // frame counter reset
		endie = die;
		// act0 is stored after the switch, so the direction that cases 24 and 25 derive from the
		// tile replaces the passed-in value.
		ena[0] = act0;
		ena[1] = act1;
		ena[2] = 0;
		ena[3] = 0;
		ena[4] = 0;
		eng = false;
		enmutd = 0;
        // The parent object passed in is only stored here.
        enp = parent;
    }

    // Set position
    public void SetPos(Vector3 pos)
    {
        // Only the stored coordinates change: the transform is not moved here, and pos.z is
        // ignored.
        enx = pos.x;
        eny = pos.y;
    }

    // Set vector
    public void SetVec(Vector3 vec)
    {
        // Stores the x/y velocity components, and vec.z is dropped.
        envx = vec.x;
        envy = vec.y;
    }

    // Set collision vector
    public void SetCVec(Vector3 cvec)
    {
        // Stores the collision vector components, and cvec.z is dropped.
        encvx = cvec.x;
        encvy = cvec.y;
    }

    // Get position
    public Vector3 GetPos()
    {
        // z is always 0, whatever was given to SetPos.
        return new Vector3(enx, eny, 0);
    }

    // Get vector
    public Vector3 GetVec()
    {
        return new Vector3(envx, envy, 0);
    }

    // Get collision (bnum == 0 : px, bnum == 1 : py, bnum == 2 : w, bnum == 3 : h)
    public int GetCol(int bnum)
    {
        // Returns the values cached by the last OnTriggerExit2D that passed the gamef check, so
        // they can lag behind collider changes. Any bnum other than 0, 1 or 2, including negative
        // values, returns h.
        if (bnum == 0)
        {
            return px;
        }
        else if (bnum == 1)
        {
            return py;
        }
        else if (bnum == 2)
        {
            return w;
        }
        else
        {
            return h;
        }
    }

    // Get enemy number
    public float GetNum()
    {
        // The stored type number is returned widened to float.
        return enn;
    }

    // Get life
    public float GetLife()
    {
        // enlife is not set by EBorn, so this returns whatever value the field already holds.
        return enlife;
    }

    // Get Die
    public bool GetDie()
    {
        return endie;
    }

    // Get act
    public float GetAct(int n)
    {
        // n must be a valid index into ena. EBorn writes slots 0 to 4.
        return ena[n];
    }

	// Get guard flag
	public bool GetGuard()
	{
		// EBorn resets eng to false, so this returns false until the flag is set again.
		return eng;
	}

    // Get hit tolerance
    public int GetHitT(int n)
    {
        // EBorn writes only indexes 0 and 1.
        return enhitt[n];
    }

    // Destroy enemy
    public void DestroyEnemy()
    {
        // Clear the shared boss reference first, so nothing keeps pointing at a destroyed object.
        if (Game_WarpJudge.bossob == gameObject)
        {
            Game_WarpJudge.bossob = null;
        }
        // An enid of -1 has no entry in Game_StageInit.fldenf. Any other value clears the flag at
        // that index, which must be in range.
        if (enid != -1)
        {
            Game_StageInit.fldenf[enid] = false;
        }
        // Unity's Destroy takes effect after the current update loop, so the object still exists
        // for the rest of this frame.
        Destroy(gameObject);
    }

}

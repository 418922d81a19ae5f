/*
 * Per-type update routines for the enemy controller: lifts that move on a circle, sink or swing
 * along a line, blinking or static pickup sprites, a switch sprite, and four bosses, each call
 * advancing one step. They share the controller's fields: enx/eny hold the position, encvx/encvy a
 * speed kept between steps, envx/envy the displacement rebuilt from zero each step, and ena a
 * scratch array in which bosses keep their state in ena[1] and a countdown in ena[2]. ent == 0
 * marks the setup step, and endie switches a boss into a spinning death fall. Bosses first pick a
 * sprite from state and counter, then run the state logic, spawn objects through enpEB.EnemyBorn
 * and play sounds through soundM.sePlay. Boss1 and Boss2 move through Game_SpHitBG with gravity,
 * while Boss3 and Boss4 move freely inside bounds taken from Game_StageInit.fldsh.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Game_EnemyCtrl:MonoBehaviour {
  /// <summary>
  /// Circles a centre at radius 80, one degree per step. The setup centre is placed so the formula
  /// below returns the current position: at angle 270, sin is -1, the y term becomes +80 and
  /// cancels the -80 offset. enn 34 and 36 raise the angle, other values lower it, so the two
  /// groups turn opposite ways.
  /// </summary>
  void LiftC() {
    if (ent == 0) {
      if (enn == 34 || enn == 35) {
        ena [0] = enx;
        ena [1] = eny - 80;
        ena [2] = 270;
      } else {
        ena [0] = enx;
        ena [1] = eny + 80;
        ena [2] = 90;
      }
      enSR.sprite = Lift_Chr [0];
      enSR.flipX = false;
      enSR.flipY = false;
    }
    envx = 0;
    envy = 0;
    if (!endie) {
      if (enn == 34 || enn == 36) {
        ena [2]++;
      } else {
        ena [2]--;
      }
      // Wraps the angle back into 0..359 for either turning direction.
      if (ena [2] < 0)
        ena [2] += 360;
      if (ena [2] >= 360)
        ena [2] -= 360;
      // Position comes straight from the circle, so rounding never builds up; the change from the
      // old position is stored as this step's speed and displacement.
      float avx = ena [0] + Mathf.Cos (ena [2] * Mathf.Deg2Rad) * 80;
      float avy = ena [1] + Mathf.Sin (ena [2] * Mathf.Deg2Rad) * -80;
      encvx = avx - enx;
      encvy = avy - eny;
      envx = encvx;
      envy = encvy;
      enx = avx;
      eny = avy;
    }
  }
  /// <summary>
  /// Stays still until Game_MyCtrl.mylift refers to this object, then moves 3 units down in y per
  /// step. Because encvy is recomputed every step, it halts as soon as mylift points elsewhere.
  /// </summary>
  void LiftF() {
    if (ent == 0) {
      encvx = 0;
      encvy = 0;
      enSR.sprite = Lift_Chr [0];
      enSR.flipX = false;
      enSR.flipY = false;
    }
    envx = 0;
    envy = 0;
    if (!endie) {
      encvx = 0;
      if (Game_MyCtrl.mylift == gameObject) {
        encvy = -3;
      } else {
        encvy = 0;
      }
      envx += encvx;
      envy += encvy;
      enx += envx;
      eny += envy;
    }
  }
  /// <summary>
  /// Swings along one of eight headings from the spawn point saved in ena[0] and ena[1] on the
  /// setup step.
  /// </summary>
  void LiftL() {
    float ldeg, lrad, avx, avy;
    if (ent == 0) {
      ena [0] = enx;
      ena [1] = eny;
      ena [2] = 0;
      enSR.sprite = Lift_Chr [0];
      enSR.flipX = false;
      enSR.flipY = false;
    }
    envx = 0;
    envy = 0;
    if (!endie) {
      //| 8 directions, 45 deg apart: 26:R, 27:UR, 28:U, 29:UL, 30:L, 31:DL, 32:D, 33:DR |
      //| Goes out 160 from its start that way and back, 1 deg of phase a frame (as LiftC) |
      ena [2]++;
      if (ena [2] >= 360)
        ena [2] -= 360;
      ldeg = (enn - 26) * 45;
      // lrad eases 0 to 160 and back over one turn of the phase: phase 90 gives 80 and phase 180
      // gives 160. With enn 28 (heading 90) and phase 90, the lift sits 80 along +y from its
      // start.
      lrad = (1 - Mathf.Cos (ena [2] * Mathf.Deg2Rad)) * 80;
      avx = ena [0] + Mathf.Cos (ldeg * Mathf.Deg2Rad) * lrad;
      avy = ena [1] + Mathf.Sin (ldeg * Mathf.Deg2Rad) * lrad;
      encvx = avx - enx;
      encvy = avy - eny;
      envx = encvx;
      envy = encvy;
      enx = avx;
      eny = avy;
    }
  }
  /// <summary>
  /// anit wraps 0..9, so the sprite changes every 5 steps. Each coin type owns a pair: enn 39 uses
  /// sprites 0/1 and enn 40 uses 2/3.
  /// </summary>
  void Coin() {
    ////// | 39:Coin1, 40:Coin2 |
    anit = (anit + 1) % 10;
    if (anit < 5) {
      anic = (enn - 39) * 2;
    } else {
      anic = (enn - 39) * 2 + 1;
    }
    enSR.sprite = Coin_Chr [anic];
    enSR.flipX = false;
    enSR.flipY = false;
  }
  /// <summary>
  /// Picks Drink_Chr[enn - 41] once on setup and never changes it afterwards.
  /// </summary>
  void Drink() {
    if (ent == 0) {
      enSR.sprite = Drink_Chr [enn - 41];
      enSR.flipX = false;
      enSR.flipY = false;
    }
  }
  /// <summary>
  /// Uses the same five-step two-frame blink as Coin, with OneUp_Chr[0] and [1].
  /// </summary>
  void OneUp() {
    anit = (anit + 1) % 10;
    if (anit < 5) {
      anic = 0;
    } else {
      anic = 1;
    }
    enSR.sprite = OneUp_Chr [anic];
    enSR.flipX = false;
    enSR.flipY = false;
  }
  /// <summary>
  /// Only reads ena[1], so the shown frame follows any change made to that slot.
  /// </summary>
  void Switch() {
    anic = (int)ena [1];
    enSR.sprite = Switch_Chr [anic];
    enSR.flipX = false;
    enSR.flipY = false;
  }
  /// <summary>
  /// States are 0 stop, 1 run and 2 jump. Life is 40 on stage 16 and 20 elsewhere, and the same
  /// value goes to bgWJ.OnBoss with index 0.
  /// </summary>
  void Boss1() {
    int rdm = 0;
    if (ent == 0) {
      if (Game_WarpJudge.stage == 16) {
        enlife = 40;
        bgWJ.OnBoss (0, gameObject, 40);
      } else {
        enlife = 20;
        bgWJ.OnBoss (0, gameObject, 20);
      }
      encvx = 0;
      encvy = 0;
      ena [1] = 0;
      // A stop counter of 114 gives a pause before the first shot at 70.
      ena [2] = 114;
    }
    envx = 0;
    envy = 0;
    if (!endie) {
      switch ((int)ena [1]) {
      case 0: //| Stop... |
        // Shows frame 0 outside 22..84 and otherwise cycles three frames, 7 steps each, from
        // (counter - 22) / 7. For example, counter 49 gives floor(27/7) = 3, and 3 % 3 = 0 selects
        // sprite 3.
        if (ena [2] > 84 || ena [2] <= 21) {
          anic = 0;
        } else if (Mathf.FloorToInt ((ena [2] - 22) / 7) % 3 == 2) {
          anic = 1;
        } else if (Mathf.FloorToInt ((ena [2] - 22) / 7) % 3 == 1) {
          anic = 2;
        } else if (Mathf.FloorToInt ((ena [2] - 22) / 7) % 3 == 0) {
          anic = 3;
        }
        enSR.sprite = Boss1_Chr [anic];
        if (enx <= Game_MyCtrl.myx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      case 1: //| Run... |
        anic = 4;
        enSR.sprite = Boss1_Chr [anic];
        if (0 <= encvx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      case 2: //| Jump... |
        if (ena [2] == 1) {
          anic = 5;
          enSR.sprite = Boss1_Chr [anic];
          if (0 <= encvx) {
            enSR.flipX = false;
            enSR.flipY = false;
          } else {
            enSR.flipX = true;
            enSR.flipY = false;
          }
        } else {
          anic = 6;
          enSR.sprite = Boss1_Chr [anic];
          if (enx <= Game_MyCtrl.myx) {
            enSR.flipX = false;
            enSR.flipY = false;
          } else {
            enSR.flipX = true;
            enSR.flipY = false;
          }
        }
        break;
      }
    } else { //| Die... |
      anic = 7;
      enSR.sprite = Boss1_Chr [anic];
      if (0 <= encvx) {
        enSR.flipX = true;
        enSR.flipY = false;
      } else {
        enSR.flipX = false;
        enSR.flipY = false;
      }
    }
    if (!endie) {
      switch ((int)ena [1]) {
      case 0: //| Decide: Stop |
        // Fires at 70, 49 and 28: type 66, or 67 with a 5% chance, placed 10 units toward the
        // player and 4 down. The direction argument is 0 when the player is at or right of the
        // boss and 1 otherwise.
        ena [2]--;
        if (ena [2] == 28 || ena [2] == 49 || ena [2] == 70) {
          soundM.sePlay(07, 0.75f);
          if (Random.value < 0.05f) {
            rdm = 1;
          } else {
            rdm = 0;
          }
          if (enx <= Game_MyCtrl.myx) {
            enpEB.EnemyBorn (-1, 66 + rdm, enx + 10, eny - 4, false, 0, 0);
          } else {
            enpEB.EnemyBorn (-1, 66 + rdm, enx - 10, eny - 4, false, 1, 0);
          }
        } else if (ena [2] == 0) {
          // At zero, 20% of the time the stop repeats from 114; otherwise the boss runs at 3.5
          // toward the player. Mathf.Sign returns 1 for 0, so a player at the same x sends it
          // right.
          if (Random.value < 0.2f) {
            ena [2] = 114;
          } else {
            ena [1] = 1;
            ena [2] = 0;
            encvx = Mathf.Sign (Game_MyCtrl.myx - enx) * 3.5f;
            encvy = 0;
          }
        }
        break;
      case 1: //| Decide: Jump |
        // && binds before ||. The run ends once the boss is 96 or more past the player in its
        // running direction, or when encvx is 0, which only the Game_SpHitBG result can produce
        // since run never changes the speed. Example: running right at enx 300 with the player at
        // 200 gives -100 <= -96.
        if (0 < encvx && Game_MyCtrl.myx - enx <= -96 || 0 > encvx && Game_MyCtrl.myx - enx > 96 || encvx == 0) {
          if (Random.value < 0.3f) {
            soundM.sePlay(05, 0.75f);
            ena [1] = 2;
            ena [2] = 1;
            // Horizontal jump speed is the offset to the player divided by 28 and clamped to ±16;
            // 140 units gives 5 per step. Starting at 7.125, gravity brings encvy to exactly
            // -0.125 after 29 steps, unless the collision step alters it.
            encvx = Mathf.Min (Mathf.Max (-16, (Game_MyCtrl.myx - enx) / 28), 16);
            encvy = 7.125f;
          } else {
            // A stop counter of 99 makes the next shots come after 29, 50 and 71 steps.
            ena [1] = 0;
            ena [2] = 99;
            encvx = 0;
            encvy = 0;
          }
        }
        break;
      case 2: //| Jump... ( [2]=1(TakeOff) or [2]=0(Fall) ) |
        if (ena [2] == 1) {
          // The exact float compare works because every speed here is a multiple of 0.125, which
          // binary floats hold exactly.
          if (encvy == -0.125f) {
            ena [2] = 0;
            encvx = 0;
            // The fall starts at -6.625, the same value the gravity clamp holds, so during the
            // fall only the Game_SpHitBG result can bring encvy to 0 and end the jump.
            encvy = -6.625f;
          }
        } else if (encvy == 0) {
          soundM.sePlay(13, 0.75f);
          // Landing spawns two type 69 objects 8 below the boss with direction arguments 0 and 1.
          enpEB.EnemyBorn (-1, 69, enx, eny - 8, false, 0, 0);
          enpEB.EnemyBorn (-1, 69, enx, eny - 8, false, 1, 0);
          ena [1] = 0;
          ena [2] = 99;
          encvx = 0;
          encvy = 0;
        }
        break;
      }
      // Gravity of 0.25 per step with a floor of -6.625, applied in every live state after the
      // state logic.
      encvy -= 0.25f;
      if (encvy < -6.625f) {
        encvy = -6.625f;
      }
      envx += encvx;
      envy += encvy;
      // Game_SpHitBG returns the corrected position in x/y and the carried speed in z/w. All four
      // are written back, so the boss keeps whatever comes back.
      shb = new Game_SpHitBG().SpHitBG (enn, enx, eny, px, py, w, h, envx, envy, encvx, encvy);
      enx = shb.x;
      eny = shb.y;
      encvx = shb.z;
      encvy = shb.w;
    } else {
      // Spins 12 degrees per step against the sign of encvx and falls at 0.125 per step with no
      // cap, moving without Game_SpHitBG.
      transform.Rotate (new Vector3 (0, 0, 12 * -Mathf.Sign (encvx)));
      encvy -= 0.125f;
      envx += encvx;
      envy += encvy;
      enx += envx;
      eny += envy;
    }
  }
  /// <summary>
  /// States are 0 stop, 1 wait, 2 swing, 3 roll, 4 go left and 5 go right. It uses the same two
  /// passes, gravity and collision as Boss1. Life is 24, or 40 on stage 16, with OnBoss index 1.
  /// </summary>
  void Boss2() {
    if (ent == 0) {
      if (Game_WarpJudge.stage == 16) {
        enlife = 40;
        bgWJ.OnBoss (1, gameObject, 40);
      } else {
        enlife = 24;
        bgWJ.OnBoss (1, gameObject, 24);
      }
      encvx = 0;
      encvy = 0;
      ena [1] = 0;
      ena [2] = 30;
    }
    envx = 0;
    envy = 0;
    if (!endie) {
      switch ((int)ena [1]) {
      case 0: //| Stop... |
        anic = 0;
        enSR.sprite = Boss2_Chr [anic];
        if (enx <= Game_MyCtrl.myx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      case 1: //| Wait... |
        anic = 1;
        enSR.sprite = Boss2_Chr [anic];
        if (0 <= encvx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      case 2: //| Swing... |
        // As the counter falls, sprites 2, 3 and 4 follow in turn every 9 steps. For example,
        // counter 20 gives floor 2, which selects sprite 2.
        switch (Mathf.FloorToInt (ena [2] / 9) % 3) {
        case 2:
          anic = 2;
          break;
        case 1:
          anic = 3;
          break;
        case 0:
          anic = 4;
          break;
        }
        enSR.sprite = Boss2_Chr [anic];
        if (enx <= Game_MyCtrl.myx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      case 3: //| Rolling... |
        if (ena [2] > 30) {
          anic = 2;
        } else if (ena [2] > 15) {
          anic = 3;
        } else {
          anic = 4;
        }
        enSR.sprite = Boss2_Chr [anic];
        if (enx <= Game_MyCtrl.myx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      case 4: //| GotoLeft... |
      case 5: //| GotoRight... |
        // Sprite 1 shows on the outward leg (counter 1) and sprite 5 on the way back.
        if (ena [2] == 1) {
          anic = 1;
        } else {
          anic = 5;
        }
        enSR.sprite = Boss2_Chr [anic];
        if (0 <= encvx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      }
    } else { //| Die... |
      anic = 6;
      enSR.sprite = Boss2_Chr [anic];
      if (0 <= encvx) {
        enSR.flipX = true;
        enSR.flipY = false;
      } else {
        enSR.flipX = false;
        enSR.flipY = false;
      }
    }
    if (!endie) {
      switch ((int)ena [1]) {
      case 0: //| Decide: Stop |
        ena [2]--;
        if (ena [2] == 0) {
          // 80% of the time the boss waits for 105 to 150 steps in multiples of 5; otherwise it
          // heads for a side.
          if (Random.value < 0.8f) {
            ena [1] = 1;
            ena [2] = Random.Range (0, 10) * 5 + 105;
            encvx = 0;
            encvy = 0;
          } else {
            // At or right of column (fldsh[0,0] * 2 + 25) * 8 the boss goes right at 4, otherwise
            // left at -4, so it picks the side it is already on. With fldsh[0,0] = 0 the line is x
            // 200.
            if ((Game_StageInit.fldsh [0, 0] * 2 + 25) * 8 <= enx) {
              ena [1] = 5;
              encvx = 4;
            } else {
              ena [1] = 4;
              encvx = -4;
            }
            ena [2] = 1;
            encvy = 0;
          }
        }
        break;
      case 1: //| Wait... |
        ena [2]--;
        // Drifts toward the player, changing speed by 0.25 per step within ±3.
        encvx = Mathf.Min (Mathf.Max (-3, encvx + Mathf.Sign (Game_MyCtrl.myx - enx) * 0.25f), 3);
        if (ena [2] == 0) {
          if (Random.value < 0.5f) {
            ena [1] = 2;
            // A swing lasts 3 to 10 blocks of 27 steps and fires once per block, when the counter
            // is 9 mod 27. That gives 3 to 10 type 52 shots placed 12 units ahead.
            ena [2] = (Random.Range (0, 8) + 3) * 27;
            encvx = 0;
            encvy = 0;
          } else {
            ena [1] = 3;
            // A roll lasts 45 steps and fires a single type 55 shot at counter 15, 18 units ahead.
            ena [2] = 45;
            encvx = 0;
            encvy = 0;
          }
        }
        break;
      case 2: //| Swing... |
        ena [2]--;
        if (ena [2] % 27 == 9) {
          soundM.sePlay(07, 0.75f);
          if (enx <= Game_MyCtrl.myx) {
            enpEB.EnemyBorn (-1, 52, enx + 12, eny - 3, false, 0, 0);
          } else {
            enpEB.EnemyBorn (-1, 52, enx - 12, eny - 3, false, 1, 0);
          }
        } else if (ena [2] == 0) {
          ena [1] = 0;
          ena [2] = 45;
          encvx = 0;
          encvy = 0;
        }
        break;
      case 3: //| Rolling... |
        ena [2]--;
        if (ena [2] == 15) {
          soundM.sePlay(08, 0.75f);
          if (enx <= Game_MyCtrl.myx) {
            enpEB.EnemyBorn (-1, 55, enx + 18, eny - 3, false, 0, 0);
          } else {
            enpEB.EnemyBorn (-1, 55, enx - 18, eny - 3, false, 1, 0);
          }
        } else if (ena [2] == 0) {
          ena [1] = 0;
          ena [2] = 45;
          encvx = 0;
          encvy = 0;
        }
        break;
      case 4: //| GotoLeft... | 
      case 5: //| GotoRight... | 
        if (ena [2] == 1) {
          // On the outward leg encvx only changes through Game_SpHitBG. Once that result is 0 or
          // reversed, the boss heads back at 1.5.
          if (ena [1] == 4 && 0 <= encvx || ena [1] == 5 && encvx < 0) {
            ena [2] = 0;
            if (ena [1] == 4) {
              encvx = 1.5f;
            } else {
              encvx = -1.5f;
            }
            encvy = 0;
          }
        } else if (ena [2] == 0) {
          // Fires type 71 with argument 90, 10 above the boss, when ent is a multiple of 9 and ent
          // % 90 is below 72: 8 shots at 0, 9, ..., 63 of every 90. A second flip of encvx returns
          // the boss to waiting.
          if (ent % 9 == 0 && ent % 90 / 9 < 8) {
            soundM.sePlay(31, 0.75f);
            enpEB.EnemyBorn (-1, 71, enx, eny + 10, false, 90, 0);
          }
          if (ena [1] == 4 && encvx < 0 || ena [1] == 5 && 0 <= encvx) {
            ena [1] = 1;
            ena [2] = Random.Range (0, 10) * 5 + 105;
            encvx = 0;
            encvy = 0;
          }
        }
        break;
      }
      encvy -= 0.25f;
      if (encvy < -6.625f) {
        encvy = -6.625f;
      }
      envx += encvx;
      envy += encvy;
      shb = new Game_SpHitBG().SpHitBG (enn, enx, eny, px, py, w, h, envx, envy, encvx, encvy);
      enx = shb.x;
      eny = shb.y;
      encvx = shb.z;
      encvy = shb.w;
    } else {
      transform.Rotate (new Vector3 (0, 0, 12 * -Mathf.Sign (encvx)));
      encvy -= 0.125f;
      envx += encvx;
      envy += encvy;
      enx += envx;
      eny += envy;
    }
  }
  /// <summary>
  /// States are stop, fly, dive and rise. There is no Game_SpHitBG, and gravity applies only inside
  /// rise. Life is 28, or 40 on stage 16, with OnBoss index 2.
  /// </summary>
  void Boss3() {
    int rdm = 0;
    if (ent == 0) {
      if (Game_WarpJudge.stage == 16) {
        enlife = 40;
        bgWJ.OnBoss (2, gameObject, 40);
      } else {
        enlife = 28;
        bgWJ.OnBoss (2, gameObject, 28);
      }
      encvx = 0;
      encvy = 0;
      ena [1] = 0;
      ena [2] = 30;
    }
    envx = 0;
    envy = 0;
    if (!endie) {
      switch ((int)ena [1]) {
      case 0: //| Stop... |
        anic = 0;
        enSR.sprite = Boss3_Chr [anic];
        if (enx <= Game_MyCtrl.myx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      case 1: //| Fly... |
        anit = (anit + 1) % 20;
        // anit wraps 0..19, so integer division alternates sprites 9 and 10 every 10 steps.
        anic = anit / 10 + 9;
        enSR.sprite = Boss3_Chr [anic];
        if (enx <= Game_MyCtrl.myx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      case 2: //| Dive... |
        if (ena [2] > 34) {
          anic = 1;
        } else if (ena [2] > 27) {
          anic = 2;
        } else {
          anic = 3;
        }
        enSR.sprite = Boss3_Chr [anic];
        if (enx <= Game_MyCtrl.myx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      case 3: //| Rise... |
        anit = (anit + 1) % 8;
        // Rise cycles sprites 4 to 7, two steps each.
        anic = anit / 2 + 4;
        enSR.sprite = Boss3_Chr [anic];
        if (enx <= Game_MyCtrl.myx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      }
    } else { //| Die... |
      anic = 8;
      enSR.sprite = Boss3_Chr [anic];
      if (0 <= encvx) {
        enSR.flipX = true;
        enSR.flipY = false;
      } else {
        enSR.flipX = false;
        enSR.flipY = false;
      }
    }
    if (!endie) {
      switch ((int)ena [1]) {
      case 0: //| Decide: Stop |
        ena [2]--;
        if (ena [2] == 0) {
          ena [1] = 1;
          ena [2] = Random.Range (0, 10) * 5 + 105;
          encvx = 0;
          encvy = 0;
        }
        break;
      case 1: //| Fly... |
        ena [2]--;
        // Homes on the player horizontally, changing speed by 0.1875 per step within ±3.
        encvx = Mathf.Min (Mathf.Max (-3, encvx + Mathf.Sign (Game_MyCtrl.myx - enx) * 0.1875f), 3);
        if (ena [2] == 0) {
          // 60% of the time it dives for 41 steps without moving; otherwise it rises, starting
          // with encvy at -9.75.
          if (Random.value < 0.6f) {
            ena [1] = 2;
            ena [2] = 41;
            encvx = 0;
            encvy = 0;
          } else {
            ena [1] = 3;
            ena [2] = 1;
            encvx = 0;
            encvy = -9.75f;
          }
        }
        break;
      case 2: //| Dive... |
        ena [2]--;
        // Five shots 5 steps apart at the boss's own position; only the last one, at 7, can become
        // type 67 (10%).
        if (ena [2] == 27 || ena [2] == 22 || ena [2] == 17 || ena [2] == 12 || ena [2] == 7) {
          soundM.sePlay(07, 0.75f);
          if (ena [2] == 7) {
            if (Random.value < 0.1f) {
              rdm = 1;
            } else {
              rdm = 0;
            }
          } else {
            rdm = 0;
          }
          enpEB.EnemyBorn (-1, 66 + rdm, enx, eny, false, 0, 0);
        }
        if (ena [2] == 0) {
          ena [1] = 0;
          ena [2] = 10;
          encvx = 0;
          encvy = 0;
        }
        break;
      case 3: //| Rise... |
        // Rise first moves down: 16 steps of -0.25 take encvy from -9.75 to -13.75, past -13.5,
        // and then it flips to +13.5 with sound 27.
        encvy -= 0.25f;
        if (ena [2] == 1) {
          if (encvy < -13.5f) {
            soundM.sePlay(27, 0.75f);
            ena [2] = 0;
            encvy = 13.5f;
          }
        } else if (ena [2] == 0) {
          // Starting from 13.5, encvy reaches 7.25 after 25 steps and -7.5 after 84, each dropping
          // a pair of type 69 objects. At -9.75 (93 steps) the boss stops for 10 steps.
          if (encvy == 7.25f || encvy == -7.5f) {
            soundM.sePlay(13, 0.75f);
            enpEB.EnemyBorn (-1, 69, enx, eny - 8, false, 0, 0);
            enpEB.EnemyBorn (-1, 69, enx, eny - 8, false, 1, 0);
          }
          if (encvy < -9.5f) {
            ena [1] = 0;
            ena [2] = 10;
            encvx = 0;
            encvy = 0;
          }
        }
        break;
      }
      // The x bounds test the position from before this step's move, and reaching one zeroes
      // encvx.
      if (enx < (Game_StageInit.fldsh [0, 0] * 2 + 3) * 8) {
        enx = (Game_StageInit.fldsh [0, 0] * 2 + 3) * 8;
        encvx = 0;
      }
      if (enx > (Game_StageInit.fldsh [0, 0] * 2 + 47) * 8) {
        enx = (Game_StageInit.fldsh [0, 0] * 2 + 47) * 8;
        encvx = 0;
      }
      envx += encvx;
      envy += encvy;
      enx += envx;
      eny += envy;
    } else {
      transform.Rotate (new Vector3 (0, 0, 12 * -Mathf.Sign (encvx)));
      encvy -= 0.125f;
      envx += encvx;
      envy += encvy;
      enx += envx;
      eny += envy;
    }
  }
  /// <summary>
  /// States are 0 stop, 1 fly, 2 aim, 3 departure, 4 rain and 5 bomb. Outside state 3, speed is
  /// reflected at x columns 3 and 47 and y rows -2 and 19, offsets from fldsh times 2, times 8.
  /// Life is 32, or 40 on stage 16, with OnBoss index 3.
  /// </summary>
  void Boss4() {
    int i, rdm = 0;
    float frad = 0, r2;
    if (ent == 0) {
      if (Game_WarpJudge.stage == 16) {
        enlife = 40;
        bgWJ.OnBoss (3, gameObject, 40);
      } else {
        enlife = 32;
        bgWJ.OnBoss (3, gameObject, 32);
      }
      encvx = 0;
      encvy = 0;
      ena [1] = 0;
      ena [2] = 30;
    }
    envx = 0;
    envy = 0;
    if (!endie) {
      switch ((int)ena [1]) {
      case 0: //| Stop... |
        anic = 0;
        enSR.sprite = Boss4_Chr [anic];
        if (enx <= Game_MyCtrl.myx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      case 1: //| Fly... |
      case 2:
      case 3:
        anit = (anit + 1) % 8;
        anic = anit / 2 + 1;
        enSR.sprite = Boss4_Chr [anic];
        if (enx <= Game_MyCtrl.myx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      case 4: //| Rain... |
        // Shows sprite 5 while the counter read here is above 7 and sprite 6 from then on.
        if (ena [2] > 7) {
          anic = 5;
        } else {
          anic = 6;
        }
        enSR.sprite = Boss4_Chr [anic];
        if (enx <= Game_MyCtrl.myx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      case 5: //| Bomb... |
        // Shows sprite 6 when floor(counter/9) % 3 is 0 and sprite 5 otherwise.
        if (Mathf.FloorToInt (ena [2] / 9) % 3 == 0) {
          anic = 6;
        } else {
          anic = 5;
        }
        enSR.sprite = Boss4_Chr [anic];
        if (enx <= Game_MyCtrl.myx) {
          enSR.flipX = false;
          enSR.flipY = false;
        } else {
          enSR.flipX = true;
          enSR.flipY = false;
        }
        break;
      }
    } else { //| Die... |
      anic = 7;
      enSR.sprite = Boss4_Chr [anic];
      if (0 <= encvx) {
        enSR.flipX = true;
        enSR.flipY = false;
      } else {
        enSR.flipX = false;
        enSR.flipY = false;
      }
    }
    if (!endie) {
      switch ((int)ena [1]) {
      case 0: //| Decide: Stop |
        ena [2]--;
        if (ena [2] == 0f) {
          ena [1] = 1f;
          // Flies for 205 to 300 steps at speed 3.5 on a whole-degree heading from -180 to 179.
          ena [2] = Random.Range (0, 20) * 5 + 205;
          frad = Random.Range (-180, 180) * Mathf.Deg2Rad;
          encvx = Mathf.Cos (frad) * 3.5f;
          encvy = Mathf.Sin (frad) * 3.5f;
        }
        break;
      case 1: //| Fly... |
        ena [2]--;
        if (ena [2] == 0) {
          soundM.sePlay (27, 0.75f);
          ena [1] = 2;
          ena [2] = 20;
          // Dividing the offset by 20 lands the boss on its target after the 20 steps of state 2,
          // unless a bound reflects it. The target is a random column 4..46 on row 17; for
          // example, 160 units away gives 8 per step.
          encvx = ((Game_StageInit.fldsh [0, 0] * 2 + Random.Range (0, 43) + 4) * 8 - enx) / 20;
          encvy = ((Game_StageInit.fldsh [0, 1] * 2 + 17) * 8 - eny) / 20;
        }
        break;
      case 2: //| Random... |
        ena [2]--;
        if (ena [2] == 0) {
          r2 = Random.value;
          // 20% of the time it departs at encvy -6.5, 40% it rains for 26 steps, and 40% it bombs
          // for 3 to 7 blocks of 27 steps.
          if (r2 < 0.2f) {
            ena [1] = 3;
            ena [2] = 0;
            encvx = 0;
            encvy = -6.5f;
          } else if (r2 < 0.6f) {
            ena [1] = 4;
            ena [2] = 26;
            encvx = 0;
            encvy = 0;
          } else {
            ena [1] = 5;
            ena [2] = (Random.Range (0, 5) + 3) * 27;
            encvx = 0;
            encvy = 0;
          }
        }
        break;
      case 3: //| Departure... |
        break;
      case 4: //| Rain... |
        ena [2]--;
        if (ena [2] == 7) {
          soundM.sePlay (08, 0.75f);
          rdm = Random.Range (0, 5);
          // Twelve spawn columns sit 4 apart from column 3, and the adjacent pair rdm+3 and rdm+4
          // (rdm 0..4) is skipped. For example, rdm 2 skips i 5 and 6, leaving 10 type 73 objects
          // at the boss's height.
          for (i = 0; i < 12; i++) {
            if (i == rdm + 3 || i == rdm + 4)
              continue;
            enpEB.EnemyBorn (-1, 73, (Game_StageInit.fldsh [0, 0] * 2 + i * 4 + 3) * 8, eny, false, 0, 0);
          }
        }
        if (ena [2] == 0) {
          ena [1] = 0;
          ena [2] = 100;
          encvx = 0;
          encvy = 0;
        }
        break;
      case 5: //| Bomb... |
        ena [2]--;
        // Drops one type 73 object with argument 1 per 27-step block, 3 to 7 in all.
        if (ena [2] % 27 == 9) {
          soundM.sePlay (08, 0.75f);
          enpEB.EnemyBorn (-1, 73, enx, eny, false, 1, 0);
        }
        if (ena [2] == 0) {
          ena [1] = 0;
          ena [2] = 100;
          encvx = 0;
          encvy = 0;
        }
        break;
      }
      // Departure ignores the bounds until eny passes below row -2. It then spawns two type 69
      // objects 8 under that line and stops for 30 steps, keeping encvy 1.5, so it climbs 45 units
      // during the pause.
      if (ena [1] == 3) {
        if (eny < (Game_StageInit.fldsh [0, 1] * 2 - 2) * 8) {
          soundM.sePlay (13, 0.75f);
          enpEB.EnemyBorn (-1, 69, enx, (Game_StageInit.fldsh [0, 1] * 2 - 2) * 8 - 8, false, 0, 0);
          enpEB.EnemyBorn (-1, 69, enx, (Game_StageInit.fldsh [0, 1] * 2 - 2) * 8 - 8, false, 1, 0);
          ena [1] = 0;
          ena [2] = 30;
          encvx = 0;
          encvy = 1.5f;
        }
      } else {
        if (enx < (Game_StageInit.fldsh [0, 0] * 2 + 3) * 8) {
          encvx = Mathf.Abs (encvx);
        }
        if (enx >= (Game_StageInit.fldsh [0, 0] * 2 + 47) * 8) {
          encvx = -Mathf.Abs (encvx);
        }
        if (eny < (Game_StageInit.fldsh [0, 1] * 2 - 2) * 8) {
          encvy = Mathf.Abs (encvy);
        }
        if (eny >= (Game_StageInit.fldsh [0, 1] * 2 + 19) * 8) {
          encvy = -Mathf.Abs (encvy);
        }
      }
      envx += encvx;
      envy += encvy;
      enx += envx;
      eny += envy;
    } else {
      transform.Rotate (new Vector3 (0, 0, 12 * -Mathf.Sign (encvx)));
      encvy -= 0.125f;
      envx += encvx;
      envy += encvy;
      enx += envx;
      eny += envy;
    }
  }
}

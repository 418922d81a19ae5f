/*
 * Runs the per-frame behaviour of two bosses and several player-side projectiles and melee effects
 * as routines of Game_EnemyCtrl. The routines share object fields: ena holds spawn parameters and,
 * for bosses, the state number in ena[1] and a countdown in ena[2]; encvx/encvy carry velocity
 * across calls, while envx/envy are cleared at the start of a call and hold only that call's
 * displacement. The block guarded by ent == 0 does one-time setup before the same call's movement
 * runs. Movement is either added straight to enx/eny or passed to Game_SpHitBG, whose result
 * replaces both position and velocity, so a zero speed coming back marks a blocked move. New
 * hazards and effects are spawned through enpEB.EnemyBorn and sounds through soundM.sePlay.
 */
using UnityEngine;
using UnityEngine.UI;

//Game_EnemyCtrl
public partial class Game_EnemyCtrl : MonoBehaviour {
  //バンバン
  void Boss5(){
    // r holds the aim angle in whole degrees for the three-way spread, and r2 holds the random
    // roll that picks the next attack.
    float r = 0, r2 = 0;
    if(ent == 0){ //初期設定
      // Stage 16 gives this boss 40 life and any other stage gives 36; both register it with bgWJ
      // under boss index 4.
      if(Game_WarpJudge.stage == 16){
        enlife = 40f;
        bgWJ.OnBoss(4, gameObject, enlife);
      }
      else{
        enlife = 36f;
        bgWJ.OnBoss(4, gameObject, enlife);
      }
      // Setup enters state 6, the entry climb, with an upward speed of 1 per frame and no
      // horizontal drift.
      encvx = 0f;
      encvy = 1f;
      ena[1] = 6;
      ena[2] = 0;
      enSR.sortingOrder = 179;
      enSR.flipX = false;
      enSR.flipY = false;
    }
    // Clearing these each call keeps envx/envy to this frame's step only, while the lasting speed
    // stays in encvx/encvy.
    envx = 0f;
    envy = 0f;
    //生きている時の処理
    if(!endie){
      // Sprite 0 is used while alive and sprite 1 once defeated.
      anic = 0;
    }
    else{
      anic = 1;
    }
    enSR.sprite = Boss5_Chr[anic];
    if(!endie){
      switch((int)ena[1]){
        case 0: //移動
          // The idle countdown decrements first, so a value of 90 gives 90 frames of drift before
          // the roll.
          ena[2]--;
          if(ena[2] == 0){
            // The roll splits as 20% state 1, 8% state 2, and 24% each for states 3, 4 and 5; for
            // example 0.5 falls under 0.52 and picks state 3.
            r2 = Random.value;
            if(r2 < 0.2f){ //赤潰し時
              ena[1] = 1;
            }
            else if(r2 < 0.28f){ //噴火時
              ena[1] = 2;
            }
            else if(r2 < 0.52f){ //三陸隕石
              ena[1] = 3;
            }
            else if(r2 < 0.76f){ //開弾
              ena[1] = 4;
            }
            else{ //魔陸隕石
              ena[1] = 5;
            }
            // The decrement-then-test order explains these counts: 2 makes the single action fire
            // on the next frame at 1 and return to idle at 0, and 17 leaves room for four shots at
            // 16, 11, 6 and 1.
            if(ena[1] == 4){
              ena[2] = 17;
            }
            else{
              ena[2] = 2;
            }
            // Horizontal drift stops while an attack plays out.
            encvx = 0f;
          }
          break;
        case 1: //赤潰し
          ena[2]--;
          if(ena[2] == 1){
            // Kind 76 spawns at a random column 4 to 46 tiles (8 px) past the field origin
            // fldsh[0,0]*2, at the fixed row fldsh[0,1]*2+19.
            soundM.sePlay(29, 0.75f);
            enpEB.EnemyBorn(-1, 76, (Game_StageInit.fldsh[0, 0]*2+Random.Range(0, 43)+4)*8f, (Game_StageInit.fldsh[0, 1]*2+19)*8f);
          }
          if(ena[2] == 0){
            ena[1] = 0;
            ena[2] = 90;
            // Returning to idle, the boss aims to reach a random target column 15 to 35 tiles past
            // the field origin within the 90-frame wait, capped at 4 px per frame. With origin 0,
            // a roll of 5 gives target 160; from enx 100 the speed is 60/90 ≈ 0.67, and a 450 px
            // gap would give 5 and clamp to 4.
            encvx = Mathf.Min(Mathf.Max(-4f, ((Game_StageInit.fldsh[0, 0]*2+Random.Range(0, 21)+15)*8f-enx)/90f), 4f);
          }
          break;
        case 2: //噴火
          ena[2]--;
          if(ena[2] == 1){
            soundM.sePlay(8, 0.75f);
            // Kind 2 spawns at the boss's own position.
            enpEB.EnemyBorn(-1, 2, enx, eny);
          }
          if(ena[2] == 0){
            ena[1] = 0;
            ena[2] = 90;
            encvx = Mathf.Min(Mathf.Max(-4f, ((Game_StageInit.fldsh[0, 0]*2+Random.Range(0, 21)+15)*8f-enx)/90f), 4f);
          }
          break;
        case 3: //三陸隕石
          ena[2]--;
          if(ena[2] == 1){
            soundM.sePlay(7, 0.75f);
            // Atan2 yields -180 to 180 degrees; adding 360, rounding and taking mod 360 maps this
            // to 0–359, so a player straight below (-90) becomes 270.
            r = Mathf.Atan2(Game_MyCtrl.myy-eny, Game_MyCtrl.myx-enx)*180/Mathf.PI;
            r = (Mathf.RoundToInt(r+360))%360;
            // Four kind-75 shots fan at -45, -15, +15 and +45 degrees around the aim; with r = 10
            // they go to 325, 355, 25 and 55.
            enpEB.EnemyBorn(-1, 75, enx, eny, false, (r+315)%360);
            enpEB.EnemyBorn(-1, 75, enx, eny, false, (r+345)%360);
            enpEB.EnemyBorn(-1, 75, enx, eny, false, (r+15)%360);
            enpEB.EnemyBorn(-1, 75, enx, eny, false, (r+45)%360);
          }
          if(ena[2] == 0){
            ena[1] = 0;
            ena[2] = 90;
            encvx = Mathf.Min(Mathf.Max(-4f, ((Game_StageInit.fldsh[0, 0]*2+Random.Range(0, 21)+15)*8f-enx)/90f), 4f);
          }
          break;
        case 4: //開弾
          ena[2]--;
          // Four shots five frames apart, each passing 360 as the angle argument, unlike the aimed
          // shots in state 3.
          if(ena[2] == 16 || ena[2] == 11 || ena[2] == 6 || ena[2] == 1){
            soundM.sePlay(7, 0.75f);
            enpEB.EnemyBorn(-1, 75, enx, eny, false, 360);
          }
          if(ena[2] == 0){
            ena[1] = 0;
            ena[2] = 90;
            encvx = Mathf.Min(Mathf.Max(-4f, ((Game_StageInit.fldsh[0, 0]*2+Random.Range(0, 21)+15)*8f-enx)/90f), 4f);
          }
          break;
        case 5: //魔陸隕石
          ena[2]--;
          if(ena[2] == 1){
            soundM.sePlay(8, 0.75f);
            enpEB.EnemyBorn(-1, 75, enx, eny, false, 721);
          }
          if(ena[2] == 0){
            ena[1] = 0;
            ena[2] = 90;
            encvx = Mathf.Min(Mathf.Max(-4f, ((Game_StageInit.fldsh[0, 0]*2+Random.Range(0, 21)+15)*8f-enx)/90f), 4f);
          }
          break;
        case 6:
          // During the climb, sound 25 plays on every ent that is a multiple of 4.
          if(ent%4 == 0){
            soundM.sePlay(25, 0.75f);
          }
          // The climb ends at row fldh-4 in 16 px units, for example 176 when fldh is 15, and
          // hands over to idle with a 30-frame wait and zero speed.
          if(eny >= (Game_StageInit.fldh-4)*16f){
            ena[1] = 0;
            ena[2] = 30;
            encvx = 0f;
            encvy = 0f;
          }
          break;
      }
      // This boss has no background check, so velocity goes straight into the position.
      envx += encvx;
      envy += encvy;
      //書き込み
      enx += envx;
      eny += envy;
    }
    else{ //やられた時
      // After defeat the boss keeps its last velocity, and the repeating sound stops once it drops
      // below y = -16.
      if(ent%4 == 0 && eny > -16f){
        soundM.sePlay(25, 0.75f);
      }
      envx += encvx;
      envy += encvy;
      //書き込み
      enx += envx;
      eny += envy;
    }
  }
  //ヘルフレムド
  void Boss6(){
    // r first holds the state number for the sprite pass and is then reused for the random attack
    // roll.
    int r = 0;
    float th = 0f;
    if(ent == 0){ //初期設定
      // Variant enn 50 gets 75 life and other variants get 200. Sprites are indexed
      // (enn-50)*13+anic, so each variant owns a block of 13 frames; enn 51 uses 13–25.
      if(enn == 50){
        enlife = 75f;
        bgWJ.OnBoss(5, gameObject, enlife);
      }
      else{
        enlife = 200f;
        bgWJ.OnBoss(5, gameObject, enlife);
      }
      encvx = 0f;
      encvy = 0f;
      // The fight opens in idle with a 30-frame wait.
      ena[1] = 0;
      ena[2] = 30;
    }
    envx = 0f;
    envy = 0f;
    //生きている時の処理
    if(!endie){
      // This first switch only picks the sprite and facing from the state left by the previous
      // frame; the behaviour switch below changes the state afterwards.
      r = (int)ena[1];
      switch(r){
        case 0:
          anic = 0;
          enSR.sprite = Boss6_Chr[(enn-50)*13+anic];
          // Standing poses face the player, flipping when the boss is to the player's right; the
          // dash states 3 and 6 face along encvx instead.
          if(enx <= Game_MyCtrl.myx){
            enSR.flipX = false;
            enSR.flipY = false;
          }
          else{
            enSR.flipX = true;
            enSR.flipY = false;
          }
          break;
        case 1:
          if(ena[2] > 10){
            anic = 1;
          }
          else{
            anic = 2;
          }
          enSR.sprite = Boss6_Chr[(enn-50)*13+anic];
          if(enx <= Game_MyCtrl.myx){
            enSR.flipX = false;
            enSR.flipY = false;
          }
          else{
            enSR.flipX = true;
            enSR.flipY = false;
          }
          break;
        case 2:
          // Rising from 7.625 with 0.25 gravity, encvy reaches exactly 4.625 after 12 steps and
          // -4.625 after 49; these half-open bands each cover five steps starting at those values,
          // the frames on which state 2 fires, as long as only gravity changes encvy.
          if((4.625f >= encvy && encvy > 3.375f) || (-4.625f >= encvy && encvy > -5.875f)){
            anic = 4;
          }
          else{
            anic = 3;
          }
          enSR.sprite = Boss6_Chr[(enn-50)*13+anic];
          if(enx <= Game_MyCtrl.myx){
            enSR.flipX = false;
            enSR.flipY = false;
          }
          else{
            enSR.flipX = true;
            enSR.flipY = false;
          }
          break;
        case 3:
          anic = 5;
          enSR.sprite = Boss6_Chr[(enn-50)*13+anic];
          if(encvx >= 0){
            enSR.flipX = false;
            enSR.flipY = false;
          }
          else{
            enSR.flipX = true;
            enSR.flipY = false;
          }
          break;
        case 4:
          // State 4 shows sprite 3 while its count is still 22 and sprite 10 once the landing has
          // dropped it to 21 or below.
          if(ena[2] > 21){
            anic = 3;
          }
          else{
            anic = 10;
          }
          enSR.sprite = Boss6_Chr[(enn-50)*13+anic];
          if(enx <= Game_MyCtrl.myx){
            enSR.flipX = false;
            enSR.flipY = false;
          }
          else{
            enSR.flipX = true;
            enSR.flipY = false;
          }
          break;
        case 5:
          // State 5 shows sprite 1 during the first 15 frames of its 40-frame count and sprite 2
          // from 24 down, matching the firing window.
          if(ena[2] > 24){
            anic = 1;
          }
          else{
            anic = 2;
          }
          enSR.sprite = Boss6_Chr[(enn-50)*13+anic];
          if(enx <= Game_MyCtrl.myx){
            enSR.flipX = false;
            enSR.flipY = false;
          }
          else{
            enSR.flipX = true;
            enSR.flipY = false;
          }
          break;
        case 6:
          // anit cycles 0–7, so anic runs 6,6,7,7,8,8,9,9, holding each run frame for two calls.
          anit = (anit+1)%8;
          anic = anit/2+6;
          enSR.sprite = Boss6_Chr[(enn-50)*13+anic];
          if(encvx >= 0){
            enSR.flipX = false;
            enSR.flipY = false;
          }
          else{
            enSR.flipX = true;
            enSR.flipY = false;
          }
          break;
        case 7:
          // State 7 shows sprite 3 while rising and the run cycle facing its travel while falling.
          if(encvy >= 0){
            anic = 3;
            enSR.sprite = Boss6_Chr[(enn-50)*13+anic];
            if(enx <= Game_MyCtrl.myx){
              enSR.flipX = false;
              enSR.flipY = false;
            }
            else{
              enSR.flipX = true;
              enSR.flipY = false;
            }
          }
          else{
            anit = (anit+1)%8;
            anic = anit/2+6;
            enSR.sprite = Boss6_Chr[(enn-50)*13+anic];
            if(encvx >= 0){
              enSR.flipX = false;
              enSR.flipY = false;
            }
            else{
              enSR.flipX = true;
              enSR.flipY = false;
            }
          }
          break;
        case 8:
          // State 8 plays the run cycle while counting down to 41, then uses sprite 3 facing its
          // travel during the dash that holds the count at 41.
          if(ena[2] > 41){
            anit = (anit+1)%8;
            anic = anit/2+6;
            enSR.sprite = Boss6_Chr[(enn-50)*13+anic];
            if(enx <= Game_MyCtrl.myx){
              enSR.flipX = false;
              enSR.flipY = false;
            }
            else{
              enSR.flipX = true;
              enSR.flipY = false;
            }
          }
          else if(ena[2] > 40){
            anic = 3;
            enSR.sprite = Boss6_Chr[(enn-50)*13+anic];
            if(encvx >= 0){
              enSR.flipX = false;
              enSR.flipY = false;
            }
            else{
              enSR.flipX = true;
              enSR.flipY = false;
            }
          }
          else{
            anic = 11;
            enSR.sprite = Boss6_Chr[(enn-50)*13+anic];
            if(encvx >= 0){
              enSR.flipX = false;
              enSR.flipY = false;
            }
            else{
              enSR.flipX = true;
              enSR.flipY = false;
            }
          }
          break;
      }
    }
    else{ //やられた時
      // The defeat sprite is set only on the frame where ena[2] equals 480; no other code in this
      // branch changes the sprite, so it stays set afterwards.
      if(ena[2] == 480){
        anic = 12;
        enSR.sprite = Boss6_Chr[(enn-50)*13+anic];
        if(enx <= Game_MyCtrl.myx){
          enSR.flipX = false;
          enSR.flipY = false;
        }
        else{
          enSR.flipX = true;
          enSR.flipY = false;
        }
      }
    }
    if(!endie){
      switch((int)ena[1]){
        case 0: //移動
          ena[2]--;
          if(ena[2] == 0){
            // Variant 50 rolls 0–19, which gives states 1–4 only; other variants roll 0–35 and can
            // reach all eight. Integer division by 5 plus 1 maps the roll, so 17 gives state 4 and
            // 35 gives state 8.
            if(enn == 50){
              r = Random.Range(0, 20);
            }
            else{
              r = Random.Range(0, 36);
            }
            ena[1] = Mathf.Max(Mathf.RoundToInt(r/5)+1, 1);
            // The count starts at 26 and the volley fires at 10, after a 16-frame wind-up.
            if(ena[1] == 1){ //水平噴射(6回)
              ena[2] = 26;
              encvx = 0f;
              encvy = 0f;
            }
            else if(ena[1] == 2){ //垂直噴射
              soundM.sePlay(5, 0.75f);
              ena[2] = 0;
              encvx = 0f;
              // Starting at 7.625, the speed lands on exactly ±4.625 and -0.125 under 0.25 steps,
              // which the exact comparisons in states 2 and 7 rely on.
              encvy = 7.625f;
            }
            else if(ena[1] == 3){ //移動当たり判定
              soundM.sePlay(28, 0.75f);
              ena[2] = 0;
              // The dash runs at 6.25 px per frame toward the player's side.
              encvx = Mathf.Sign(Game_MyCtrl.myx-enx)*6.25f;
              encvy = 0f;
            }
            else if(ena[1] == 4){ //射出(4回)
              soundM.sePlay(32, 0.75f);
              ena[2] = 22;
              encvx = 0f;
              encvy = 7.625f;
            }
            else if(ena[1] == 5){ //待機
              ena[2] = 40;
              encvx = 0f;
              encvy = 0f;
            }
            else if(ena[1] == 6){ //突進
              soundM.sePlay(27, 0.75f);
              ena[2] = 0;
              encvx = Mathf.Sign(Game_MyCtrl.myx-enx)*4.75f;
              encvy = 0f;
              // eng stays true for the whole dash; every path out of state 6 clears it.
              eng = true;
            }
            else if(ena[1] == 7){ //垂直噴射から移動
              soundM.sePlay(5, 0.75f);
              ena[2] = 0;
              encvx = 0f;
              encvy = 7.625f;
            }
            else if(ena[1] == 8){ //大規模射出
              soundM.sePlay(26, 0.75f);
              ena[2] = 21+80;
              encvx = 0f;
              encvy = 0f;
            }
          }
          break;
        case 1: //水平噴射
          ena[2]--;
          // The sound differs by variant. The boss steps 16 px toward the player, then spawns four
          // kind-75 shots in an arc 4–12 px ahead at heights ±6 and ±18; the angle argument is
          // (enn-50)*361, plus 180 when facing left.
          if(ena[2] == 10){
            if(enn == 50){
              soundM.sePlay(7, 0.75f);
            }
            else{
              soundM.sePlay(8, 0.75f);
            }
            if(enx <= Game_MyCtrl.myx){
              enx += 16f;
              enpEB.EnemyBorn(-1, 75, enx+4, eny-18, false, (enn-50)*361);
              enpEB.EnemyBorn(-1, 75, enx+12, eny-6, false, (enn-50)*361);
              enpEB.EnemyBorn(-1, 75, enx+12, eny+6, false, (enn-50)*361);
              enpEB.EnemyBorn(-1, 75, enx+4, eny+18, false, (enn-50)*361);
            }
            else{
              enx -= 16f;
              enpEB.EnemyBorn(-1, 75, enx-4, eny-18, false, (enn-50)*361+180);
              enpEB.EnemyBorn(-1, 75, enx-12, eny-6, false, (enn-50)*361+180);
              enpEB.EnemyBorn(-1, 75, enx-12, eny+6, false, (enn-50)*361+180);
              enpEB.EnemyBorn(-1, 75, enx-4, eny+18, false, (enn-50)*361+180);
            }
          }
          else if(ena[2] == 0){
            ena[1] = 0;
            ena[2] = 60;
            encvx = 0f;
            encvy = 0f;
          }
          break;
        case 2: //垂直噴射
          // Gravity steps from 7.625 pass 0.125 and -0.125 without hitting 0, so this landing test
          // depends on SpHitBG returning a vertical speed of 0.
          if(encvy == 0){
            soundM.sePlay(6, 0.75f);
            ena[1] = 0;
            ena[2] = 60;
            encvx = 0f;
            encvy = 0f;
          }
          else if(encvy == 4.625f || encvy == -4.625f){
            soundM.sePlay(7, 0.75f);
            // Three aimed shots spread 30 degrees apart, using the same degree normalisation as
            // Boss5.
            th = Mathf.Atan2(Game_MyCtrl.myy-eny, Game_MyCtrl.myx-enx)*180/Mathf.PI;
            th = (Mathf.RoundToInt(th+360))%360;
            enpEB.EnemyBorn(-1, 75, enx, eny, false, (th+330)%360);
            enpEB.EnemyBorn(-1, 75, enx, eny, false, th);
            enpEB.EnemyBorn(-1, 75, enx, eny, false, (th+30)%360);
          }
          break;
        case 3: //移動
          // The dash ends once the boss is more than 80 px past the player in its direction of
          // travel, or when the background check stops it. For example, moving right at enx 300
          // with the player at 210 gives -90 ≤ -80 and ends it. The thud sound plays only in the
          // stopped case.
          if((encvx > 0 && Game_MyCtrl.myx - enx <= -80f || encvx < 0 && Game_MyCtrl.myx - enx > 80f) || encvx == 0){
            if(encvx == 0){
              soundM.sePlay(25, 0.75f);
            }
            ena[1] = 0;
            ena[2] = 30;
            encvx = 0f;
            encvy = 0f;
          }
          break;
        case 4: //射出
          if(ena[2] == 22){
            // State 4 skips gravity below, so its vertical speed changes here only through the
            // background check. When that speed reads -0.125, the boss moves to a random x of
            // 32–368 and drops at 7.625.
            if(encvy == -0.125f){
              ena[2]--;
              enx = (Random.Range(0, 43)+4)*8f;
              encvx = 0f;
              encvy = -7.625f;
            }
          }
          else if(ena[2] == 21){
            // The count holds at 21 until landing (speed 0), then spawns two kind-69 objects 16 px
            // below, the second with an extra argument of 1.
            if(encvy == 0){
              soundM.sePlay(13, 0.75f);
              enpEB.EnemyBorn(-1, 69, enx, eny-16f);
              enpEB.EnemyBorn(-1, 69, enx, eny-16f, false, 1);
              ena[2]--;
              encvx = 0f;
              encvy = 0f;
            }
          }
          else{
            ena[2]--;
            if(ena[2] == 0){
              ena[1] = 0;
              ena[2] = 30;
              encvx = 0f;
              encvy = 0f;
            }
          }
          break;
        case 5: //大規模射出
          ena[2]--;
          // At count 24 the boss steps 16 px toward the player, then fires every second frame from
          // 24 to 10, eight shots in all, with angle argument 361 to the right or 541 to the left.
          if(ena[2] == 24){
            if(enx <= Game_MyCtrl.myx){
              enx += 16f;
            }
            else{
              enx -= 16f;
            }
          }
          if(ena[2] == 24 || ena[2] == 22 || ena[2] == 20 || ena[2] == 18 || ena[2] == 16 || ena[2] == 14 || ena[2] == 12 || ena[2] == 10){
            soundM.sePlay(8, 0.75f);
            if(enx <= Game_MyCtrl.myx){
              enpEB.EnemyBorn(-1, 75, enx+12, eny, false, 361);
            }
            else{
              enpEB.EnemyBorn(-1, 75, enx-12, eny, false, 541);
            }
          }
          else if(ena[2] == 0){
            ena[1] = 0;
            ena[2] = 60;
            encvx = 0f;
            encvy = 0f;
          }
          break;
        case 6: //突進
          if((encvx > 0 && Game_MyCtrl.myx - enx <= -80f || encvx < 0 && Game_MyCtrl.myx - enx > 80f) || encvx == 0){
            ena[1] = 0;
            ena[2] = 30;
            encvx = 0f;
            encvy = 0f;
            eng = false;
          }
          break;
        case 7: //垂直噴射から移動
          if(encvy == 0){
            soundM.sePlay(6, 0.75f);
            ena[1] = 0;
            ena[2] = 30;
            encvx = 0f;
            encvy = 0f;
          }
          else if(encvy == -0.125f){
            // At the apex (-0.125) the horizontal speed is set to cover the gap to the player in
            // 17 frames, capped at ±16; a 170 px gap gives 10. It then falls at a constant 6.625,
            // because gravity is skipped for state 7 once encvy is negative.
            encvx = Mathf.Min(Mathf.Max(-16f, (Game_MyCtrl.myx-enx)/17f), 16f);
            encvy = -6.625f;
          }
          break;
        case 8:
          // The count runs 101 down to 41, a 60-frame wind-up. It then starts a 6.25 dash and
          // freezes at 41 until the same pass-the-player or blocked test as states 3 and 6 returns
          // the boss to idle.
          if(ena[2] > 41){
            ena[2]--;
            if(ena[2] == 41){
              soundM.sePlay(28, 0.75f);
              encvx = Mathf.Sign(Game_MyCtrl.myx-enx)*6.25f;
              encvy = 0f;
              eng = true;
            }
          }
          else if(ena[2] == 41){
            if((encvx > 0 && Game_MyCtrl.myx - enx <= -80f || encvx < 0 && Game_MyCtrl.myx - enx > 80f) || encvx == 0){
              ena[1] = 0;
              ena[2] = 30;
              encvx = 0f;
              encvy = 0f;
              eng = false;
            }
          }
          else{
            ena[2]--;
            if(ena[2] == 0){
              ena[1] = 0;
              ena[2] = 20;
              encvx = 0f;
              encvy = 0f;
            }
          }
          break;
      }
      // Gravity is 0.25 per frame with terminal speed 6.625, except in state 4 and during state
      // 7's fall.
      if(ena[1] != 4){
        if(ena[1] != 7 || (ena[1] == 7 && encvy >= 0)){
          encvy -= 0.25f;
          if(encvy < -6.625f){
            encvy = -6.625f;
          }
        }
      }
      envx += encvx;
      envy += encvy;
      //BGのあたり判定
      shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, px, py, w, h, envx, envy, encvx, encvy);
      enx = shb.x;
      eny = shb.y;
      encvx = shb.z;
      encvy = shb.w;
    }
    else{ //やられた時
      // After defeat the countdown drives the ending: it fades the screen and sets gamef to 2 at
      // zero. While the count is 180 or more, alpha is (count-180)/255 capped at 1, so 307 gives
      // about 0.5, and a kind-79 effect spawns every fourth count at a random offset around
      // enx+px, eny+py.
      ena[2]--;
      if(ena[2] == 0){
        FadeChange.isFadeOut=true;
        Game_WarpJudge.gamef=2;
      }
      else if(ena[2] >= 180f){
        enSR.color = new Color(1f, 1f, 1f, Mathf.Min(1f, (ena[2]-180f)/255f));
        if((int)ena[2]%4 == 0){
          enpEB.EnemyBorn(-1, 79, enx+px+Random.Range(-12, 13), eny+py+Random.Range(-17, 18));
        }
      }
      envx += encvx;
      envy += encvy;
      //書き込み
      enx += envx;
      eny += envy;
    }
  }
  //ショット0
  void Shot0(){
    if(ent == 0){ //初期設定
      if(ena[0] == 0){
        // Speed grows with enn: 4.5 for 52 and 5 for 53. ena[0] 0 moves right and any other value
        // moves left with the sprite flipped.
        encvx = (enn-52)*0.5f+4.5f;
        encvy = 0f;
        enSR.sprite = Shot0_Chr[enn-52];
        enSR.flipX = false;
        enSR.flipY = false;
      }
      else{
        encvx = -((enn-52)*0.5f+4.5f);
        encvy = 0f;
        enSR.sprite = Shot0_Chr[enn-52];
        enSR.flipX = true;
        enSR.flipY = false;
      }
    }
    envx = 0f;
    envy = 0f;
    if(!endie){
      envx += encvx;
      envy += encvy;
      //BGのあたり判定
      shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, px, py, w, h, envx, envy, encvx, encvy);
      enx = shb.x;
      eny = shb.y;
      encvx = shb.z;
      encvy = shb.w;
      // A horizontal speed of 0 from the background check means the shot hit a wall, so it is
      // removed.
      if(encvx == 0){
        DestroyEnemy();
      }
    }
  }
  //コピーレイ
  void CopyRay(){
    if(ent == 0){ //初期設定
      // ena[0] 0 fires right at 6 px per frame and anything else fires left; like Shot0, it is
      // removed when a wall zeroes its speed.
      if(ena[0] == 0){
        encvx = 6f;
        encvy = 0f;
      }
      else{
        encvx = -6f;
        encvy = 0f;
      }
      enSR.sprite = CopyRay_Chr[0];
      enSR.flipX = false;
      enSR.flipY = false;
    }
    envx = 0f;
    envy = 0f;
    if(!endie){
      envx += encvx;
      envy += encvy;
      //BGのあたり判定
      shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, px, py, w, h, envx, envy, encvx, encvy);
      enx = shb.x;
      eny = shb.y;
      encvx = shb.z;
      encvy = shb.w;
      if(encvx == 0){
        DestroyEnemy();
      }
    }
  }
  //ヨーヨー
  void Yoyo(){
    if(ent == 0){ //初期設定
      // ena[0] 0–14 picks one of 15 launch directions stepping around the circle. The vectors are
      // scaled without normalising, so diagonals are faster: (1,1) times 9 is about 12.7 px.
      switch((int)ena[0]){
        case 0:
          encvx = 0.5f;
          encvy = -1f;
          break;
        case 1:
          encvx = 1f;
          encvy = -1f;
          break;
        case 2:
          encvx = 1f;
          encvy = -0.5f;
          break;
        case 3:
          encvx = 1f;
          encvy = 0f;
          break;
        case 4:
          encvx = 1f;
          encvy = 0.5f;
          break;
        case 5:
          encvx = 1f;
          encvy = 1f;
          break;
        case 6:
          encvx = 0.5f;
          encvy = 1f;
          break;
        case 7:
          encvx = 0f;
          encvy = 1f;
          break;
        case 8:
          encvx = -0.5f;
          encvy = 1f;
          break;
        case 9:
          encvx = -1f;
          encvy = 1f;
          break;
        case 10:
          encvx = -1f;
          encvy = 0.5f;
          break;
        case 11:
          encvx = -1f;
          encvy = 0f;
          break;
        case 12:
          encvx = -1f;
          encvy = -0.5f;
          break;
        case 13:
          encvx = -1f;
          encvy = -1f;
          break;
        case 14:
          encvx = -0.5f;
          encvy = -1f;
          break;
      }
      if(enn == 56){
        encvx = encvx*6f;
        encvy = encvy*6f;
        enSR.sprite = YoyoS_Chr[0];
        enSR.flipX = false;
        enSR.flipY = false;
      }
      else{
        encvx = encvx*9f;
        encvy = encvy*9f;
        enSR.sprite = YoyoL_Chr[0];
        enSR.flipX = false;
        enSR.flipY = false;
      }
    }
    envx = 0f;
    envy = 0f;
    //生きている時の処理
    if(!endie){
      // Homing starts at ent 10 for enn 56 and ent 15 for enn 57, or at once when ena[0] is 16. It
      // then re-aims every frame at 3 px below the player at a fixed speed of 6 or 9.
      if(ent >= (enn-56)*5+10 || ena[0] == 16){
        float r = Mathf.Atan2(Game_MyCtrl.myy-3f-eny, Game_MyCtrl.myx-enx);
        if(enn == 56){
          encvx = Mathf.Cos(r)*6f;
          encvy = Mathf.Sin(r)*6f;
        }
        else{
          encvx = Mathf.Cos(r)*9f;
          encvy = Mathf.Sin(r)*9f;
        }
      }
      envx += encvx;
      envy += encvy;
      //書き込み
      enx += envx;
      eny += envy;
    }
  }
  //近接用(突き刺し)
  void SwordS(){
    if(ent == 0){ //初期設定
      enSR.color = new Color(1f, 1f, 1f, 1f);
      if(ena[0] == 0){
        enSR.sprite = SwordS_Chr[0];
        enSR.flipX = false;
        enSR.flipY = false;
      }
      else{
        enSR.sprite = SwordS_Chr[0];
        enSR.flipX = true;
        enSR.flipY = false;
      }
    }
    envx = 0f;
    envy = 0f;
    if(!endie){
      // The thrust never moves and fades linearly, with alpha 0.5 at ent 5, until it is removed at
      // ent 10. The return skips the colour update on that frame.
      if(ent >= 10){
        DestroyEnemy();
        return;
      }
      enSR.color = new Color(1f, 1f, 1f, 1f-ent/10f);
    }
  }
  //近接用(叩きつけ)
  void SwordW(){
    if(ent == 0){ //初期設定
      if(ena[0] == 0){
        encvx = 6f;
        encvy = 0f;
        enSR.sprite = SwordS_Chr[0];
        enSR.flipX = false;
        enSR.flipY = false;
      }
      else{
        encvx = -6f;
        encvy = 0f;
        enSR.sprite = SwordS_Chr[0];
        enSR.flipX = true;
        enSR.flipY = false;
      }
    }
    envx = 0f;
    envy = 0f;
    if(!endie){
      envx += encvx;
      envy += encvy;
      //BGのあたり判定
      shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, px, py, w, h, envx, envy, encvx, encvy);
      enx = shb.x;
      eny = shb.y;
      encvx = shb.z;
      encvy = shb.w;
      // The swing travels 6 px per frame and ends after 15 ticks or on hitting a wall.
      if(ent >= 15 || encvx == 0){
        DestroyEnemy();
      }
    }
  }
  //近接用(真っすぐ下へ)
  void SwordF(){
    if(ent == 0){ //初期設定
      encvx = 0f;
      // The downward strike falls 8 px per frame at 75% alpha without a background check. It is
      // removed once Game_MyCtrl.myj reads 0.
      encvy = -8f;
      enSR.color = new Color(1f, 1f, 1f, 0.75f);
      if(ena[0] == 0){
        enSR.sprite = SwordF_Chr[0];
        enSR.flipX = false;
        enSR.flipY = false;
      }
      else{
        enSR.sprite = SwordF_Chr[0];
        enSR.flipX = true;
        enSR.flipY = false;
      }
    }
    envx = 0f;
    envy = 0f;
    if(!endie){
      envx += encvx;
      envy += encvy;
      //書き込み
      enx += envx;
      eny += envy;
      if(Game_MyCtrl.myj == 0){
        DestroyEnemy();
      }
    }
  }
  //手榴弾(投げる)
  void Grenade0(){
    if(ent == 0){ //初期設定
      if(ena[0] == 0){
        encvx = 10f/8f;
        // 29/8f is float division, so the throw starts at (±1.25, 3.625) and peaks after about
        // 14.5 frames of 0.25 gravity.
        encvy = 29/8f;
      }
      else{
        encvx = -10f/8f;
        encvy = 29/8f;
      }
      enSR.sprite = Grenade_Chr[0];
      enSR.flipX = false;
      enSR.flipY = false;
    }
    envx = 0f;
    envy = 0f;
    if(!endie){
      encvy -= 0.25f;
      if(encvy < -6.5f){
        encvy = -6.5f;
      }
      envx += encvx;
      envy += encvy;
      //BGのあたり判定
      shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, px, py, w, h, envx, envy, encvx, encvy);
      enx = shb.x;
      eny = shb.y;
      encvx = shb.z;
      encvy = shb.w;
      // A wall stop or ent 120 detonates it: it marks itself dead, lowers Game_MyCtrl.myatcn once,
      // and spawns kind 80 at the offset position enx+px, eny+py before removal.
      if(encvx == 0 || ent >= 120){
        soundM.sePlay(25, 0.75f);
        if(!endie){
          endie = true;
          Game_MyCtrl.myatcn--;
        }
        enpEB.EnemyBorn(-1, 80, enx+px, eny+py, false, 0, 1);
        DestroyEnemy();
      }
    }
  }
  //近接用キック(8)
  void SKick(){
    if(ent == 0){ //初期設定
      encvx = 0f;
      encvy = 0f;
    }
    envx = 0f;
    envy = 0f;
    // anit cycles 0–3, so the two kick sprites alternate every two calls.
    anit = (anit+1)%4;
    //画像変更
    anic = anit/2;
    enSR.sprite = SKick_Chr[anic];
    enSR.flipX = false;
    enSR.flipY = false;
    if(!endie){
      // The kick sticks to the player's position, and when wpnp[4] is set its scale is 1.25 times
      // larger (0.015625 against 0.0125). It is removed at ent 4.
      enx = Game_MyCtrl.myx;
      eny = Game_MyCtrl.myy;
      if(Game_WarpJudge.wpnp[4]){
        transform.localScale = new Vector3(0.015625f, 0.015625f, transform.localScale.z);
      }
      else{
        transform.localScale = new Vector3(0.0125f, 0.0125f, transform.localScale.z);
      }
      if(ent >= 4){
        DestroyEnemy();
      }
    }
  }
  //近接用ヌンチャク(19)
  void Nun(){
    Vector3 p;
    envx = 0f;
    envy = 0f;
    // enp is the parent object. If it is gone, or its GetAct(1) no longer returns 1, the nunchaku
    // is removed.
    if(enp == null){
      DestroyEnemy();
    }
    else{
      p = enp.GetComponent<Game_EnemyCtrl>().GetPos();
      enSR.sprite = Nun_Chr[0];
      // Only x is updated: the nunchaku sits 24 px on the player's side of the parent and flips to
      // face that way.
      if(p.x <= Game_MyCtrl.myx){
        enx = p.x+24f;
        enSR.flipX = false;
        enSR.flipY = false;
      }
      else{
        enx = p.x-24f;
        enSR.flipX = true;
        enSR.flipY = false;
      }
      //nunchaku2が生きているかどうか
      if(enp.GetComponent<Game_EnemyCtrl>().GetAct(1) != 1){
        DestroyEnemy();
      }
    }
  }
  //近接用ブーメラン(20)
  void Boomerang(){
    if(ent == 0){ //初期設定
      if(ena[0] == 0){
        encvx = 6.25f;
        encvy = 0f;
      }
      else{
        encvx = -6.25f;
        encvy = 0f;
      }
    }
    envx = 0f;
    envy = 0f;
    // anit cycles 0–19, holding each of the four sprites for 5 calls.
    anit = (anit+1)%20;
    //画像変更
    if(anit >= 0 && anit < 5){
      anic = 0;
    }
    else if(anit >= 5 && anit < 10){
      anic = 1;
    }
    else if(anit >= 10 && anit < 15){
      anic = 2;
    }
    else{
      anic = 3;
    }
    enSR.sprite = Boomerang_Chr[anic];
    if(ena[0] == 0){
      enSR.flipX = false;
      enSR.flipY = false;
    }
    else{
      enSR.flipX = true;
      enSR.flipY = false;
    }
    if(!endie){
      // Acceleration of 1/8 against the throw direction is applied before moving. From ±6.25 the
      // speed reaches 0 on the 50th call and reverses, and over 100 calls the steps sum to 6.25 px
      // behind the start, where ent 100 removes it.
      if(ena[0] == 0){
        encvx -= 1f/8f;
      }
      else{
        encvx += 1f/8f;
      }
      envx += encvx;
      envy += encvy;
      //書き込み
      enx += envx;
      eny += envy;
      if(ent >= 100){
        DestroyEnemy();
      }
    }
  }
}

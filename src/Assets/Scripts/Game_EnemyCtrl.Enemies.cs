/*
 * Runs each enemy, item and shot object once per frame. Update refreshes the hitbox from the
 * BoxCollider2D and dispatches on the kind number enn to one behaviour routine. It then removes
 * objects that have left their allowed area, converts field coordinates to the world position, and
 * advances the frame counter and the blink. Each routine sets itself up on its first run (ent ==
 * 0) and picks a frame from its own Sprite array. Unless endie is set, it then moves the object,
 * most often by adding gravity and letting Game_SpHitBG.SpHitBG resolve the move against the
 * field. Timed attacks are small state machines kept in ena[1] and ena[2]; they play sounds
 * through soundM and spawn further objects through Game_EnemyBorn.EnemyBorn, whose kind numbers
 * feed back into the same dispatch.
 */
using UnityEngine; 
using UnityEngine.UI; 

public partial class Game_EnemyCtrl : MonoBehaviour {

  int enid;
  /// <summary>
  /// Kind number. Update's switch maps it to one behaviour routine, and several ranges of it also
  /// choose how the object is removed. The kinds passed as the second EnemyBorn argument below are
  /// values this switch dispatches, e.g. 54 runs Shot0, 63 runs Nun and 68 runs Spark0.
  /// </summary>
  int enn;
  /// <summary>
  /// Field position (enx, eny), per-frame displacement (envx, envy, zeroed at the top of each
  /// routine) and carried velocity (encvx, encvy). Positive y is up: gravity subtracts 0.25 from
  /// encvy each frame and caps the fall at -6.5.
  /// </summary>
  float enx,eny,envx,envy,encvx,encvy;
  int[] enhitt = new int[2];
  /// <summary>
  /// When set, routines still animate but skip all movement and timers. Update also uses it to
  /// remove dead bosses, and to let kind 61 lower Game_MyCtrl.myatcn only once.
  /// </summary>
  bool endie;
  /// <summary>
  /// Frame counter. Every routine runs its set-up while it is 0, and Update advances it only on
  /// frames where the routine ran, so set-up repeats until the routine has actually run once.
  /// </summary>
  int ent;
  /// <summary>
  /// Cleared to false by Rajet and Usasword when their timed states end.
  /// </summary>
  bool eng;
  /// <summary>
  /// Hit points, written once at set-up as sums of quarters, e.g. Pyonpon's 0.5 + 0.25 = 0.75.
  /// </summary>
  float enlife;
  /// <summary>
  /// Blink counter. While above 15 it freezes the routine and ent for non-boss kinds. While above 0
  /// it counts down by one per frame and alternates the sprite alpha: opaque on even values, clear
  /// on odd.
  /// </summary>
  int enmutd;
  /// <summary>
  /// Per-kind scratch slots. Enemy routines use ena[1] as a state number, ena[2] as a countdown and
  /// ena[3] for a stored value. For projectile kinds, Update instead reads ena[1] as the removal
  /// mode, and Burner0 and Buttery read ena[0] as their orientation.
  /// </summary>
  float[] ena = new float[5];
  /// <summary>
  /// Parent object. For kind 63, Update ends the frame early while it is null, and removes the
  /// object once the parent's GetDie() is true.
  /// </summary>
  GameObject enp;
  
  /// <summary>
  /// Animation frame index (anic) and the looping tick that drives it (anit). For example, anit =
  /// (anit+1)%(15*2) with anic = anit/15 shows frame 0 for 15 ticks, then frame 1 for 15.
  /// </summary>
  int anic,anit;
  /// <summary>
  /// Hitbox offset and size in field units, refreshed from enBC at the start of each Update and
  /// passed to SpHitBG.
  /// </summary>
  int px,py,w,h;
  
  /// <summary>
  /// Frame arrays indexed by anic. Each routine reads only its own array, except that Burner0 and
  /// Buttery share Burner_Chr (frames 1 and 3).
  /// </summary>
  public Sprite[] Pyonpon_Chr; 
  public Sprite[] Slidem_Chr;
  public Sprite[] UcycleC_Chr;
  public Sprite[] Ussile_Chr;
  public Sprite[] Pyonchro_Chr;
  public Sprite[] Pyonchuk_Chr;
  public Sprite[] UcycleY_Chr; 
  public Sprite[] Pyondon_Chr;
  public Sprite[] Konirang_Chr;
  public Sprite[] Tokilap_Chr;
  public Sprite[] Rajet_Chr;
  public Sprite[] Usasword_Chr;
  public Sprite[] Bunnymite_Chr;
  public Sprite[] Usarky_Chr;
  public Sprite[] Rabbirill_Chr;
  public Sprite[] Jien_Chr;
  public Sprite[] Pyonrow_Chr;
  public Sprite[] Rabbipress_Chr;
  public Sprite[] Totsuwall_Chr;
  public Sprite[] Carrotman_Chr;
  public Sprite[] Akausan_Chr;
  public Sprite[] BMarimo_Chr;
  public Sprite[] BIce_Chr;
  public Sprite[] Burner_Chr;
  public Sprite[] Lift_Chr;
  public Sprite[] Coin_Chr;
  public Sprite[] Drink_Chr;
  public Sprite[] OneUp_Chr;
  public Sprite[] Switch_Chr;
  public Sprite[] Boss1_Chr;
  public Sprite[] Boss2_Chr;
  public Sprite[] Boss3_Chr;
  public Sprite[] Boss4_Chr;
  public Sprite[] Boss5_Chr;
  public Sprite[] Boss6_Chr;
  public Sprite[] Shot0_Chr;
  public Sprite[] CopyRay_Chr;
  public Sprite[] YoyoS_Chr;
  public Sprite[] YoyoL_Chr;
  public Sprite[] SwordS_Chr;
  public Sprite[] SwordF_Chr;
  public Sprite[] Grenade_Chr;
  public Sprite[] SKick_Chr;
  public Sprite[] Nun_Chr;
  public Sprite[] Boomerang_Chr;
  public Sprite[] Missile_Chr;
  public Sprite[] Spark_Chr;
  public Sprite[] ShockW_Chr;
  public Sprite[] Ice_Chr;
  public Sprite[] LoseMona_Chr;
  public Sprite[] SRoom_Chr;
  public Sprite[] Clash_Chr;
  
  /// <summary>
  /// Result of SpHitBG. x and y are the resolved position; z and w are the velocity carried into
  /// the next frame. Several routines treat a zero in that returned velocity as having landed or
  /// been stopped.
  /// </summary>
  Vector4 shb;
  GameObject myOB;
  SpriteRenderer enSR;
  BoxCollider2D enBC;
  Game_EnemyBorn enpEB;
  BGParent mainBGP;
  Game_WarpJudge bgWJ;
  SoundManager soundM;
  
  /// <summary>
  /// Runs only while Game_WarpJudge.gamef is 1, and past the hitbox refresh only while neither
  /// pausef nor iboxf is set. The order matters: the routine moves enx/eny, then removal may
  /// destroy the object, then the sprite is placed, then ent and the blink advance.
  /// </summary>
  void Update () {
    if(Game_WarpJudge.gamef == 1){
      px = (int)enBC.offset.x;
      py = (int)enBC.offset.y;
      w = (int)enBC.size.x;
      h = (int)enBC.size.y;
      // A scale of exactly 0.01 leaves the collider size unchanged. Any other scale multiplies it
      // by scale*100, e.g. localScale.x 0.02 doubles a w of 16 to 32. The offsets px and py are
      // never scaled.
      if(transform.localScale.x != 0.01f){ w = (int)(w*transform.localScale.x*100); }
      if(transform.localScale.y != 0.01f){ h = (int)(h*transform.localScale.y*100); }
      if(!Game_WarpJudge.pausef && !Game_WarpJudge.iboxf){
        // Non-boss kinds stand still while enmutd is above 15; bosses (45–51) keep acting through
        // it.
        if(enmutd <= 15 || (45 <= enn && enn < 52)){
          switch(enn){
            case 0:   Pyonpon();    break;
            case 1:   Slidem();     break;
            case 2:   UcycleC();    break;
            case 3:   Ussile();     break;
            case 4:   Pyonchro();   break;
            case 5:   Pyonchuk();   break;
            case 6:   UcycleY();    break;
            case 7:   Pyondon();    break;
            case 8:   Konirang();   break;
            case 9:   Tokilap();    break;
            case 10:  Rajet();      break;
            case 11:  Usasword();   break;
            case 12:  Bunnymite();  break;
            case 13:  
            case 14:  Usarky();     break;
            case 15:  Rabbirill();  break;
            case 16:  Jien();       break;
            case 17:  Pyonrow();    break;
            case 18:  Rabbipress(); break;
            case 19:  Totsuwall();  break;
            case 20:  Carrotman();  break;
            case 21:  Akausan();    break;
            case 22:  BMarimo();    break;
            case 23:  BIce();       break;
            case 24:  Burner0();    break;
            case 25:  Buttery();    break;
            case 26:  
            case 27:  
            case 28:  
            case 29:  
            case 30:  
            case 31:  
            case 32:  
            case 33:  LiftL();      break;
            case 34:  
            case 35:  
            case 36:  
            case 37:  LiftC();      break;
            case 38:  LiftF();      break;
            case 39:
            case 40:  Coin();       break;
            case 41:
            case 42:  Drink();      break;
            case 43:  OneUp();      break;
            case 44:  Switch();     break;
            case 45:  Boss1();      break;
            case 46:  Boss2();      break;
            case 47:  Boss3();      break;
            case 48:  Boss4();      break;
            case 49:  Boss5();      break;
            case 50: 
            case 51:  Boss6();      break;
            case 52:
            case 53:
            case 54:  Shot0();      break;
            case 55:  CopyRay();    break; 
            case 56:
            case 57:  Yoyo();       break;
            case 58:  SwordS();     break;
            case 59:  SwordW();     break;
            case 60:  SwordF();     break;
            case 61:  Grenade0();   break;
            case 62:  SKick();      break;
            case 63:  Nun();        break;
            case 64:  Boomerang();  break;
            case 65:  Grenade1();   break;
            case 66:  Missile0();   break;
            case 67:  Missile1();   break;
            case 68:  Spark0();     break;
            case 69:  ShockW();     break;
            case 70:  Shot1();      break;
            case 71:  Ice();        break;
            case 72:  Missile2();   break;
            case 73:  Shot2();      break;
            case 74:  FlameB();     break;
            case 75:  Shot3();      break;
            case 76:  Shot4();      break;
            case 77:  LoseMona();   break;
            case 78:  SRoom();      break;
            case 79:   
            case 80:  Clash();      break;
          }
        }
        // For kind 63, a missing parent ends the frame here, before removal, placement, ent and
        // blink. This also keeps the enp.GetComponent call below from running on a null parent.
        if(enn == 63 || enn == 63){
          if(enp == null){ return; }
        }
        // Ordinary enemies (below 26), kinds 39–43 and 78, dead bosses, and kind 63 with a dead
        // parent are removed once more than 192 units outside the 400 by 240 window measured from
        // the scroll position, i.e. x from -192 to 592 and y from -192 to 432.
        if(enn < 26  || 
          (39 <= enn && enn < 44)  ||
          enn == 78  || 
          (45 <= enn && enn < 52 && endie)  ||
          ((enn == 63 || enn == 63) && enp.GetComponent<Game_EnemyCtrl>().GetDie() ) ){
          if(enx - Game_FieldScrl.scrx < -192 || 592 < enx - Game_FieldScrl.scrx || 
            eny - Game_FieldScrl.scry < -192 || 432 < eny - Game_FieldScrl.scry){
            DestroyEnemy();
          }
        }else if(enn == 38){
          if(eny < -16){
            Destroy(gameObject);
            return;
          }
        }else if((52 <= enn && enn < 56) ||
          (58 <= enn && enn < 79 && enn != 63 && enn != 63) ) {
          // Mode 0 keeps the shot until it leaves the whole stage. For example, with fldw 24 the
          // allowed x runs from -16 to (24+1)*16 = 400.
          if(ena[1] == 0){  
            if(enx < -16 || (Game_StageInit.fldw+1)*16 < enx || 
              eny < -16 || (Game_StageInit.fldh+1)*16 < eny){
              
              // Kind 61 lowers Game_MyCtrl.myatcn as it leaves. Setting endie first makes the
              // count drop only once, even if this runs again before the object is gone.
              if(enn == 61 && !endie){
                endie = true;
                Game_MyCtrl.myatcn--;
              }
              DestroyEnemy();
            }
          }else if(ena[1] == 1){  
            if(enx - Game_FieldScrl.scrx < -48 || 448 < enx - Game_FieldScrl.scrx || 
              eny - Game_FieldScrl.scry < -48 || 288 < eny - Game_FieldScrl.scry){
              
              if(enn == 61 && !endie){
                endie = true;
                Game_MyCtrl.myatcn--;
              }
              DestroyEnemy();
            }
          }
        }
        // Kinds 26–37, 44, 56–57, 79–80 and living bosses match none of the branches above and are
        // never removed here. Field to world: subtract the scroll, shift by 200 and 120, and scale
        // by 0.01, so a field x of scrx+200 lands at world x 0.
        transform.position = new Vector3((enx - Game_FieldScrl.scrx - 200)*0.01f , 
          (eny - Game_FieldScrl.scry - 120)*0.01f , 0);
        
        // Uses the same condition as the dispatch, so ent counts only frames on which the routine
        // ran.
        if(enmutd <= 15 || (45 <= enn && enn < 52)){  ent++; } 
        if(enmutd > 0){
          enmutd--;
          // The alpha toggles each frame, e.g. enmutd 16 becomes 15 (odd, hidden), then 14
          // (shown). Once it reaches 0 the last colour set is opaque.
          if(Mathf.Abs(enmutd)%2 == 0){ enSR.color = new Color(1,1,1,1); }
          else                        { enSR.color = new Color(1,1,1,0); }
        }
      }
    }
  }
  

  //----------------------------------------------------//
  
  void Pyonpon(){
    
    // First run: moves toward the player's side at 1.25 per frame. An enx equal to myx counts as
    // the player being to the right.
    if(ent == 0){ 
      enlife = (0.5f + 0.25f);  
      if(enx <= Game_MyCtrl.myx){ encvx = 1.25f;  encvy = 0; }
      else{
        encvx = -1.25f;  encvy = 0;
      }
    }
      
    // Shared movement pattern: the displacement starts at zero and gains the carried velocity.
    // SpHitBG then resolves it against the field and returns the position and the velocity to
    // keep.
    envx = 0;  envy = 0; 
    
    anit = (anit + 1)%(15*2);
    anic = anit/15;
    
    enSR.sprite = Pyonpon_Chr[anic];
    // Facing follows the velocity sign, so any sign change in the encvx returned by SpHitBG turns
    // the sprite.
    if(0 <= encvx){  enSR.flipX = false;  enSR.flipY = false; }
    else{            enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){  
      // Gravity of 0.25 per frame reaches the 6.5 fall cap after 26 frames from rest.
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Slidem(){
    
    if(ent == 0){ 
      enlife = 1f;  
      if(enx <= Game_MyCtrl.myx){ encvx = 0.75f;  encvy = 0; }
      else                      { encvx = -0.75f; encvy = 0; }
    }
      
    envx = 0;  envy = 0; 
    anit = (anit + 1)%(5*2);
    anic = anit/5;
    enSR.sprite = Slidem_Chr[anic];
    if(0 <= encvx){  enSR.flipX = false;  enSR.flipY = false; }
    else{            enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){  
      // Speeds up to 2.75 while eny is within 1 of the player's y minus 12, and drops back to 0.75
      // otherwise. Mathf.Sign keeps the direction, and it returns 1 for a zero encvx.
      if(Mathf.Abs((Game_MyCtrl.myy - 12) - eny) < 1){ 
        encvx = Mathf.Sign(encvx)*(0.75f + 2); 
      }else{ 
        encvx = Mathf.Sign(encvx)*0.75f; 
      }
      
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void UcycleC(){
    
    if(ent == 0){ 
      enlife = 2.5f; 
      if(enx <= Game_MyCtrl.myx){ encvx = 2 + 0.75f;  encvy = 0; }
      else                      { encvx = -(2 + 0.75f); encvy = 0; }
    }
    
    envx = 0;  envy = 0; 
    // Four-phase cycle of 5 ticks each, showing frames 0, 1, 2, 1.
    anit = (anit + 1)%(5*4);
    if(   anit < (5*1))         { anic = 0; }
    else if(anit < (5*2))       { anic = 1; }
    else if(anit < (5*3))       { anic = 2; }
    else                        { anic = 1; }
    enSR.sprite = UcycleC_Chr[anic];
    if(0 <= encvx){  enSR.flipX = false;  enSR.flipY = false; }
    else{            enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){  
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Ussile(){
    
    // Fixed diagonal chosen once: 1.5 across and 0.5 vertically, each toward the player's side.
    if(ent == 0){ 
      enlife = 1f + 0.25f +0.25f;  
      if(enx <= Game_MyCtrl.myx){ encvx = 1 +0.25f+ 0.25f;  enSR.flipX = false;   enSR.flipY = false; }
      else                      { encvx = -(1 +0.25f+ 0.25f);  enSR.flipX = true;   enSR.flipY = false; }
      if(eny <= Game_MyCtrl.myy) encvy = 0.5f;
      else                       encvy = -0.5f;
    }
      
    envx = 0;  envy = 0; 
    anit = (anit + 1)%(5*2);
    anic = anit/5;
    enSR.sprite = Ussile_Chr[anic];
    if(0 <= encvx){  enSR.flipX = false;  enSR.flipY = false; }
    else{            enSR.flipX = true;   enSR.flipY = false; } 
    
    // No gravity and no SpHitBG call, so it moves in a straight line regardless of terrain.
    if(!endie){  
      envx += encvx;  envy += encvy;
      enx += envx;    eny += envy;
    }
  }
  
  
  void Pyonchro(){
    
    // Starts sliding at 3 toward the player. ena[1] is 0 while sliding and 1 while jumping.
    if(ent == 0){ 
      enlife = (3f + 1.25f);  
      if(enx <= Game_MyCtrl.myx){ encvx = 3;  encvy = 0; }
      else{ encvx = -3;  encvy = 0; }
      ena[1] = 0;
      ena[2] = 45;
    }
      
    envx = 0;  envy = 0; 
    switch((int)ena[1]){
      case 0: 
        // Frame 1 once the slide has slowed below 0.75.
        if(Mathf.Abs(encvx) < 0.75f)  anic = 1;
        else                          anic = 0;
        enSR.sprite = Pyonchro_Chr[anic];
        if(encvx == 0){ 
          if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
          else{                       enSR.flipX = true;   enSR.flipY = false; } 
        }else if(0 < encvx){ enSR.flipX = false;  enSR.flipY = false;
        }else{               enSR.flipX = true;   enSR.flipY = false;
        } 
      break;
      case 1: 
        anic = 2;
        enSR.sprite = Pyonchro_Chr[anic];
        if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
        else{                       enSR.flipX = true;   enSR.flipY = false; } 
      break;
    }
    
    if(!endie){ 
      switch((int)ena[1]){
        case 0:
          // Friction of 0.0625 per frame brings a speed of 3 to exactly 0 after 48 frames, which
          // the equality test below depends on.
          encvx -= Mathf.Sign(encvx)*0.0625f;
          if(encvx == 0){ 
            // Once at rest, it jumps at 9.5 if within 48 of the player; otherwise it slides off
            // again at 3 toward the player.
            if(Mathf.Abs(Game_MyCtrl.myx - enx) < 48){
              ena[1] = 1;  
              encvy = 9.5f;
            }else{
              encvx = Mathf.Sign(Game_MyCtrl.myx -enx)*3;  
            }
          } 
        break;
        case 1:
          encvy -= 0.25f;
          // The jump ends once encvy drops below -9.5, which happens 77 frames after launch. No
          // ground check is made, because this routine moves without SpHitBG.
          if(encvy < -13f/2-3){ 
            ena[1] = 0;
            encvx = Mathf.Sign(Game_MyCtrl.myx - enx)*3;  encvy = 0;
          }
        break;
      }
      envx += encvx;  envy += encvy;
      enx += envx;    eny += envy;
    }
  }
  
 
  void Pyonchuk(){
    
    // ena[1] 0 waits 45 frames; ena[1] 1 is a 30-frame attack.
    if(ent == 0){ 
      enlife = (0.5f + 2f + 0.5f + 0.5f);
      encvx = 0;  encvy = 0; 
      ena[1] = 0;
      ena[2] = 45;
    }
      
    envx = 0;  envy = 0; 
    GameObject myOB;
    
    switch((int)ena[1]){
      case 0:   anic = 0;  break;
      case 1: 
        // Attack pose: frame 1 while ena[2] is above 22, frame 2 above 15, then frame 3 from the
        // spawn tick on.
        if(ena[2] > 22)   anic = 1;
        else if(ena[2] > 15) anic = 2;
        else              anic = 3;
      break;
    }
    
    enSR.sprite = Pyonchuk_Chr[anic];
    if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
    else{                       enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){ 
      --ena[2];
      switch((int)ena[1]){
        case 0:
          if(ena[2] == 0){
            ena[1] = 1;  
            ena[2] = 30;
          }
        break;
        case 1:
          // At the midpoint it spawns kind 63 24 units to the player's side and passes this object
          // as the last argument. Kind 63 is the kind whose removal in Update waits on enp's
          // GetDie().
          if(ena[2] == 15){  
            soundM.sePlay(9, (0.5f + 0.25f)); 
            if(enx <= Game_MyCtrl.myx){ 
              myOB = enpEB.EnemyBorn(-1,63,enx+24,eny+4,false,0,0,gameObject);
            }else{ 
              myOB = enpEB.EnemyBorn(-1,63,enx-24,eny+4,false,0,0,gameObject); 
            }
          }else if(ena[2] == 0){ 
            ena[1] = 0;
            ena[2] = 45;
          }
        break;
      }
      
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void UcycleY(){
    
    if(ent == 0){ 
      enlife = (0.5f + 2.25f + 2.25f + 0.5f);  
      if(enx <= Game_MyCtrl.myx){ encvx = 0.25f;  encvy = 0; }
      else{ encvx = -0.25f; encvy = 0; }
    }
      
    envx = 0;  envy = 0; 
    // Cycles frames 0, 1, 2, 1 at 2 ticks each.
    anit = (anit + 1)%(2*4);
    if(   anit < 2)         { anic = 0; }
    else if(anit < (2*2))   { anic = 1; }
    else if(anit < (2*3))   { anic = 2; }
    else                    { anic = 1; }
    enSR.sprite = UcycleY_Chr[anic];
    if(0 <= encvx){  enSR.flipX = false;  enSR.flipY = false; }
    else{            enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){  
      // Accelerates 0.0625 per frame toward the player, clamped to ±4.5 (1.25*2+2). Starting at
      // 0.25 away from the player, it takes 4 frames to stop and turn.
      encvx = Mathf.Min(Mathf.Max(-1.25f*2-2, encvx+Mathf.Sign(Game_MyCtrl.myx - enx)*0.0625f), 1.25f*2+2);
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Pyondon(){
    
    if(ent == 0){ 
      enlife = (0.75f + 0.5f);  
      if(enx <= Game_MyCtrl.myx){ encvx = 0.75f + 0.5f;  encvy = 0; }
      else{ encvx = -(0.75f + 0.5f); encvy = 0; }
      ena[1] = 0;
      ena[2] = 0;
    }
      
    envx = 0;  envy = 0; 
    GameObject myOB;
    
    switch((int)ena[1]){
      case 0:
        anit = (anit + 1)%(15*2);
        anic = anit/15;
        enSR.sprite = Pyondon_Chr[anic];
        if(0 <= encvx){  enSR.flipX = false;  enSR.flipY = false; }
        else{            enSR.flipX = true;   enSR.flipY = false; } 
      break;
      case 1: 
        // The first 15 attack ticks (ena[2] 25 down to 11) alternate frames 2 and 3 every 5 ticks,
        // followed by frame 4, then frame 5 for the last five.
        if(ena[2] > 10){ 
          anit = (anit + 1)%(5*2);  anic = anit/5 + 2;
        }else if(ena[2] > 5){ 
          anic = 4; 
        }else{ 
          anic = 5; 
        }
        enSR.sprite = Pyondon_Chr[anic];
        if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
        else{                       enSR.flipX = true;   enSR.flipY = false; } 
      break;
    }
    
    if(!endie){  
      switch((int)ena[1]){
        case 0:
          // Triggers when eny is within 4 of the player's y minus 4. It then stops and starts a
          // 25-frame attack.
          if(Mathf.Abs((Game_MyCtrl.myy - 4) - eny) < 4){  
            ena[1] = 1;  
            ena[2] = 25;
            encvx = 0;  encvy = 0;
          }
        break;
        case 1: 
          --ena[2];
          // Spawns kind 54 12 units ahead at tick 7, passing 0 when the player is to the right and
          // 1 otherwise. At 0 it resumes walking at 1.25 toward the player.
          if(ena[2] == 7){  
            soundM.sePlay(7, (0.5f +0.25f)); 
            if(enx <= Game_MyCtrl.myx){ 
              myOB = enpEB.EnemyBorn(-1,54,enx+12,eny+0,false,0,0,null);
            }else{ 
              myOB = enpEB.EnemyBorn(-1,54,enx-12,eny+0,false,1,0,null); 
            }
          }else if(ena[2] == 0){  
            ena[1] = 0;
            ena[2] = 0;
            encvx = Mathf.Sign(Game_MyCtrl.myx - enx)*(0.75f + 0.5f);  encvy = 0;
          }
        break;
      }
      
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Konirang(){
    
    if(ent == 0){ 
      enlife = (0.5f + 2f + 2f + 1);  
      encvx = 0;  encvy = 0;
      ena[1] = 0;
      ena[2] = 0;
    }
      
    envx = 0;  envy = 0; 
    GameObject myOB;
    
    switch((int)ena[1]){
      case 0:
        anit = (anit + 1)%(8*4);
        if(   anit < (8*1))     anic = 0;
        else if(anit < (8*2))   anic = 1;
        else if(anit < (8*3))   anic = 2;
        else                    anic = 1;
      break;
      case 1:
        // Throw pose: frame 3 for the first and last five ticks of the 110, frame 4 for the next
        // five in from each end, and frame 5 in the middle.
        if(ena[2] < 5 || 105 <= ena[2])       anic = 3;
        else if(ena[2] < 10 || 100 <= ena[2]) anic = 4;
        else                                  anic = 5;
      break;
    }
    
    enSR.sprite = Konirang_Chr[anic];
    if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
    else{                       enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){ 
      switch((int)ena[1]){
        case 0: 
          // Stops to throw when the distance divided by 8 rounds to 12, i.e. about 92 to 100 units
          // away. Closer than 96 it backs off, farther it approaches, both at 1.5. That step is
          // smaller than the window, so it settles inside it.
          if(Mathf.Round(Mathf.Abs(Game_MyCtrl.myx - enx)/8) == 
            Mathf.Round(8*1.5f)){
            ena[1] = 1;
            ena[2] = 110;
            encvx = 0;  encvy = 0;
          }else if(Mathf.Abs(Game_MyCtrl.myx - enx) < 8*12){
            encvx = -Mathf.Sign(Game_MyCtrl.myx - enx)*(2f - 0.25f - 0.25f);
          }else{
            encvx = Mathf.Sign(Game_MyCtrl.myx -enx)*(2f - 0.25f - 0.25f);
          }
        break;
        case 1:
          --ena[2];
          // Throws kind 64 14 units to the player's side five frames in, passing 0 or 1 by side.
          // It then waits out the remaining 105 frames before moving again.
          if(ena[2] == 105){  
            soundM.sePlay(27, (0.5f +0.25f)); 
            if(enx <= Game_MyCtrl.myx){ 
              myOB = enpEB.EnemyBorn(-1,64,enx+14,eny-4,false,0,0,null);
            }else{ 
              myOB = enpEB.EnemyBorn(-1,64,enx-14,eny-4,false,1,0,null); 
            }
          }else if(ena[2] == 0){  
            ena[1] = 0;
            ena[2] = 0;
            encvx = 0;  encvy = 0;
          }
        break;
      }
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Tokilap(){
    
    if(ent == 0){ 
      enlife = (0.5f + 2f + 2.25f - 2f);  encvx = 0;  encvy = 0;
    }
    
    envx = 0;  envy = 0; 
    anit = (anit + 1)%(5*2);
    anic = anit/5;
    enSR.sprite = Tokilap_Chr[anic];
    enSR.flipX = false;   enSR.flipY = false; 
    
    if(!endie){ 
      // Homes on the player at a constant 1.25 along the line recomputed each frame, with no
      // gravity or collision.
      float enAngle = Mathf.Atan2(Game_MyCtrl.myy - eny, 
        Game_MyCtrl.myx - enx);
      encvx = Mathf.Cos(enAngle)*1.25f;
      encvy = Mathf.Sin(enAngle)*1.25f;
      envx += encvx;    envy += encvy;
      enx += envx;      eny += envy;
    }    
  }
  
  
  void Rajet(){
    
    if(ent == 0){ 
      enlife = 4f;  
      if(eny <= Game_MyCtrl.myy){ encvx = 0;  encvy = 2; }
      else                      { encvx = 0;  encvy = -2; }
      ena[1] = 0;
      ena[2] = 0;
    }
      
    envx = 0;  envy = 0; 
    
    switch((int)ena[1]){
      case 0: 
        anit = (anit + 1)%(3*4);
        anic = anit/3;
        enSR.sprite = Rajet_Chr[anic];
        if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
        else{                       enSR.flipX = true;   enSR.flipY = false; }
      break;
      case 1:
        anit = (anit + 1)%(10*2);
        // State 1 alternates frames 4 and 5 every 10 ticks.
        anic = anit/10 + 4;
        enSR.sprite = Rajet_Chr[anic];
        if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
        else{                       enSR.flipX = true;   enSR.flipY = false; }
      break;
    }
    
    if(!endie){ 
      switch((int)ena[1]){
        case 0:
          // State 0 patrols vertically at 2. It turns down when the player is 64 or more below and
          // up when the player is more than 64 above; between these it keeps its course.
          if(Game_MyCtrl.myy - eny <= -64){        encvy = -2;
          }else if(64 < Game_MyCtrl.myy - eny){    encvy = 2;
          }
        break;
        case 1:
          --ena[2];
          // State 1 counts ena[2] down and plays a sound at 180. While ena[2] is 1 to 180 it
          // steers toward the player by 0.25 per axis per frame, capped at 6 across and 1
          // vertically.
          if(60*3 >= ena[2] && ena[2] > 0){
            if(ena[2] == 60*3){  soundM.sePlay(28, (0.5f +0.25f)); }
            encvx = Mathf.Min(Mathf.Max(-6f, 
              encvx + Mathf.Sign(Game_MyCtrl.myx -enx)*0.25f), 6f);
            encvy = Mathf.Min(Mathf.Max(-1f, 
              encvy + Mathf.Sign(Game_MyCtrl.myy -eny)*0.25f), 1f);
          }else if(ena[2] == 0){ 
            // On timeout it resumes the vertical patrol toward the player's side. It restores the
            // collider to 14 by 22 at offset 0, writing both the fields and enBC.
            ena[1] = 0;
            ena[2] = 0;
            if(eny <= Game_MyCtrl.myy){ encvy = 2;
            }else{                      encvy = -2;
            }
            encvx = 0;  
            eng = false;
            px = 0;   py = 0;   w = 14;   h = 22;
            enBC.offset = new Vector2(px,py);
            enBC.size = new Vector2(w,h);
          }
        break;
      }
      
      envx += encvx;    envy += encvy;
      enx += envx;      eny += envy; 
    }
  }
  
  
  void Usasword(){
    
    if(ent == 0){ 
      enlife = 3f;  
      encvx = Mathf.Sign(Game_MyCtrl.myx - enx)*0.75f;  encvy = 0;
      ena[1] = 0;
      ena[2] = 0;
    }
      
    envx = 0;  envy = 0; 
    
    switch((int)ena[1]){
      case 0: 
        anit = (anit + 1)%(10*2);
        anic = anit/10;
      break;
      case 1: 
        if(ena[2] > 20)   anic = 2;
        else              anic = 3;
      break;
      case 2:   anic = 4;  break;
    }
    enSR.sprite = Usasword_Chr[anic];
    if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
    else{                       enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){ 
      switch((int)ena[1]){
        case 0:
          encvx = Mathf.Sign(Game_MyCtrl.myx - enx)*0.75f;
          // Enters the 30-frame attack when within 32 across and 16 vertically.
          if(Mathf.Abs(Game_MyCtrl.myx - enx) < 32 && Mathf.Abs(Game_MyCtrl.myy - eny) < 16){
            ena[1] = 1;  
            ena[2] = 30;
            encvx = 0;
          }
        break;
        case 1:
          --ena[2];
          // Lunges at 3 from tick 20 to tick 12: 8 frames, or 24 units if unblocked. It then
          // stands until 0.
          if(ena[2] == 20){  
            soundM.sePlay(27, (0.5f + 0.25f)); 
            encvx = Mathf.Sign(Game_MyCtrl.myx - enx)*3;
          }else if(ena[2] == 12){ 
            encvx = 0;
          }else if(ena[2] == 0){ 
            ena[1] = 0;
            ena[2] = 0;
          }
        break;
        // State 2 holds still until ena[2] runs out, then clears eng and returns to walking.
        case 2:
          --ena[2];
          encvx = 0;
          if(ena[2] <= 0){ 
            ena[1] = 0;
            ena[2] = 0;
            eng = false;
          }
        break;
      }
      
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Bunnymite(){
    
    if(ent == 0){ 
      enlife = 1.5f;  
      encvx = 0;  encvy = 0;
      ena[1] = 0;
      ena[2] = 60;
    }
      
    envx = 0;  envy = 0; 
    GameObject myOB;
    
    switch((int)ena[1]){
      case 0: 
        anit = (anit + 1)%(10*2);
        anic = anit/10;
      break;
      case 1: 
        if(ena[2] > 10)   anic = 2;
        else              anic = 3;
      break;
    }
    enSR.sprite = Bunnymite_Chr[anic];
    if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
    else{                       enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){ 
      --ena[2];
      switch((int)ena[1]){
        case 0:
          // Keeps its distance: within 64 of the player it backs off at 0.5, beyond that it
          // approaches.
          if(Mathf.Abs(Game_MyCtrl.myx - enx) < 64){  encvx = -Mathf.Sign(Game_MyCtrl.myx - enx)*0.5f; }
          else{                                       encvx = Mathf.Sign(Game_MyCtrl.myx - enx)*0.5f; }
          // The first attack comes after 60 frames, later ones after 90. Each attack lasts 20
          // frames and spawns kind 65 12 units above at the midpoint.
          if(ena[2] <= 0){
            ena[1] = 1;  
            ena[2] = 20;
            encvx = 0;
          }
        break;
        case 1:
          if(ena[2] == 10){  
            soundM.sePlay(9, (0.5f + 0.25f)); 
            myOB = enpEB.EnemyBorn(-1,65,enx,eny+12,false,0,0);
          }else if(ena[2] == 0){ 
            ena[1] = 0;
            ena[2] = 90;
          }
        break;
      }
      
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Usarky(){
    
    if(ent == 0){ 
      enlife = 4f;  
      // Kind 13 patrols vertically and 14 horizontally at speed 1, starting toward the player.
      // ena[3] holds the current direction.
      if(enn == 13){ ena[3] = Mathf.Sign(Game_MyCtrl.myy - eny);  encvx = 0;  encvy = ena[3]; }
      else{          ena[3] = Mathf.Sign(Game_MyCtrl.myx - enx);  encvx = ena[3];  encvy = 0; }
      ena[1] = 0;
      ena[2] = 0;
    }
      
    envx = 0;  envy = 0; 
    anit = (anit + 1)%(8*2);
    anic = anit/8;
    enSR.sprite = Usarky_Chr[anic];
    if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
    else{                       enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){ 
      if(enn == 13){ 
        // The direction flips whenever the velocity SpHitBG returned last frame is zero.
        if(encvy == 0){ ena[3] = -ena[3]; }
        encvx = 0;  encvy = ena[3];
      }else{ 
        if(encvx == 0){ ena[3] = -ena[3]; }
        encvx = ena[3];  encvy = 0;
      }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Rabbirill(){
    
    if(ent == 0){ 
      enlife = 2.5f;  
      encvx = 0;  encvy = 0;
      ena[1] = 0;
      ena[2] = 60;
    }
      
    envx = 0;  envy = 0; 
    GameObject myOB;
    
    switch((int)ena[1]){
      case 0: 
        anit = (anit + 1)%(12*2);
        anic = anit/12;
      break;
      case 1: 
        if(ena[2] > 10)   anic = 2;
        else              anic = 3;
      break;
    }
    enSR.sprite = Rabbirill_Chr[anic];
    if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
    else{                       enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){ 
      --ena[2];
      switch((int)ena[1]){
        case 0:
          encvx = Mathf.Sign(Game_MyCtrl.myx - enx)*0.5f;
          if(ena[2] <= 0){
            ena[1] = 1;  
            ena[2] = 20;
            encvx = 0;
          }
        break;
        case 1:
          if(ena[2] == 10){  
            soundM.sePlay(9, (0.5f + 0.25f)); 
            // Picks a value from distance. For example, 100 units gives 100/27 ≈ 3.7, which rounds
            // to 4, minus 1 is 3 (clamped to 0–3); adding 4 when the player is to the right gives
            // 7.
            float arc = Mathf.Min(Mathf.Max(Mathf.Round(Mathf.Abs(Game_MyCtrl.myx - enx)/27) - 1, 0), 3);
            if(enx <= Game_MyCtrl.myx){ arc += 4; }
            myOB = enpEB.EnemyBorn(-1,70,enx,eny+12,false,arc,0);
          }else if(ena[2] == 0){ 
            ena[1] = 0;
            ena[2] = 90;
          }
        break;
      }
      
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Jien(){
    
    if(ent == 0){ 
      enlife = 1.5f;  
      encvx = 0;  encvy = 0;
      ena[1] = 0;
      ena[2] = 30;
    }
      
    envx = 0;  envy = 0; 
    GameObject myOB;
    
    // Frame 0 while waiting, 1 while rising, 2 while falling.
    if(ena[1] == 0)     anic = 0;
    else if(encvy > 0)  anic = 1;
    else                anic = 2;
    enSR.sprite = Jien_Chr[anic];
    if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
    else{                       enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){ 
      switch((int)ena[1]){
        case 0:
          --ena[2];
          if(ena[2] <= 0){
            soundM.sePlay(5, (0.5f + 0.25f)); 
            ena[1] = 1;  
            // Hops toward the player at 1.5 with 5.125 upward. Since 5.125 is not a multiple of
            // 0.25, gravity never leaves encvy at exactly 0 in the air, so the zero test below
            // fires only on a zero from SpHitBG.
            encvx = Mathf.Sign(Game_MyCtrl.myx - enx)*1.5f;
            encvy = 5.125f;
          }
        break;
        case 1:
          if(encvy == 0){  
            soundM.sePlay(7, (0.5f + 0.25f)); 
            // On that zero it spawns two kind-68 objects 8 units to either side, passing 361 and
            // 541, then waits 30 frames.
            myOB = enpEB.EnemyBorn(-1,68,enx+8,eny,false,361+0,0);
            myOB = enpEB.EnemyBorn(-1,68,enx-8,eny,false,361+180,0);
            ena[1] = 0;
            ena[2] = 30;
            encvx = 0;
          }
        break;
      }
      
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Pyonrow(){
    
    if(ent == 0){ 
      enlife = 1.5f;  
      if(enx <= Game_MyCtrl.myx){ encvx = 1;  encvy = 0; }
      else                      { encvx = -1; encvy = 0; }
      ena[1] = 0;
      ena[2] = 0;
    }
      
    envx = 0;  envy = 0; 
    GameObject myOB;
    
    switch((int)ena[1]){
      case 0: 
        anit = (anit + 1)%(8*2);
        anic = anit/8;
        enSR.sprite = Pyonrow_Chr[anic];
        if(0 <= encvx){  enSR.flipX = false;  enSR.flipY = false; }
        else{            enSR.flipX = true;   enSR.flipY = false; } 
      break;
      case 1: 
        if(ena[2] > 15)   anic = 2;
        else              anic = 3;
        enSR.sprite = Pyonrow_Chr[anic];
        if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
        else{                       enSR.flipX = true;   enSR.flipY = false; } 
      break;
    }
    
    if(!endie){ 
      switch((int)ena[1]){
        case 0:
          // In state 0, ena[2] is a cooldown. The enemy walks at 1 toward the player and attacks
          // once the cooldown is 0 and the player is within 128 across and 32 vertically.
          if(ena[2] > 0){ --ena[2]; }
          encvx = Mathf.Sign(Game_MyCtrl.myx - enx);
          if(ena[2] == 0 && Mathf.Abs(Game_MyCtrl.myx - enx) < 128 && Mathf.Abs(Game_MyCtrl.myy - eny) < 32){
            ena[1] = 1;  
            ena[2] = 30;
            encvx = 0;
          }
        break;
        case 1:
          --ena[2];
          // Spawns kind 66 10 units to the player's side at the midpoint; the next attack waits at
          // least 60 frames.
          if(ena[2] == 15){  
            soundM.sePlay(7, (0.5f + 0.25f)); 
            if(enx <= Game_MyCtrl.myx){ 
              myOB = enpEB.EnemyBorn(-1,66,enx+10,eny,false,0,0);
            }else{ 
              myOB = enpEB.EnemyBorn(-1,66,enx-10,eny,false,0,0); 
            }
          }else if(ena[2] == 0){ 
            ena[1] = 0;
            ena[2] = 60;
          }
        break;
      }
      
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Rabbipress(){
    
    if(ent == 0){ 
      enlife = 3f;  
      encvx = 0;  encvy = 0;
      ena[1] = 0;
      ena[2] = 0;
      // Stores the starting height so the enemy can rise back to it.
      ena[3] = eny;
    }
      
    envx = 0;  envy = 0; 
    
    switch((int)ena[1]){
      case 0:   anic = 0;  break;
      case 1:   anic = 1;  break;
      case 2:   anic = 2;  break;
      case 3:   anic = 0;  break;
    }
    enSR.sprite = Rabbipress_Chr[anic];
    if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
    else{                       enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){ 
      switch((int)ena[1]){
        case 0:
          encvx = 0;  encvy = 0;
          // Drops when the player is below and within 24 across, starting at -1 and then under
          // gravity.
          if(Mathf.Abs(Game_MyCtrl.myx - enx) < 24 && Game_MyCtrl.myy < eny){
            ena[1] = 1;  
            encvy = -1;
          }
        break;
        case 1:
          // Starting at -1 with steps of 0.25 never gives 0 in flight, so a 0 here means SpHitBG
          // stopped the fall. It then rests for 60 frames.
          if(encvy == 0){  
            soundM.sePlay(13, (0.5f + 0.25f)); 
            ena[1] = 2;
            ena[2] = 60;
          }else{
            encvy -= 0.25f;
            if(encvy < -13f/2){ encvy = -13f/2; }
          }
        break;
        case 2:
          --ena[2];
          if(ena[2] == 0){ 
            ena[1] = 3;
            encvy = 1;
          }
        break;
        case 3:
          // Rises at 1 until back at the stored height or stopped. It then clamps eny to at most
          // that height and waits for the player again.
          if(ena[3] <= eny || encvy == 0){ 
            eny = Mathf.Min(eny, ena[3]);
            ena[1] = 0;
            encvy = 0;
          }
        break;
      }
      
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Totsuwall(){
    
    if(ent == 0){ 
      enlife = 3f;  
      encvx = 0;  encvy = 0;
      ena[1] = 0;
      ena[2] = 60;
    }
      
    envx = 0;  envy = 0; 
    
    switch((int)ena[1]){
      case 0: 
        anic = 0;
        enSR.sprite = Totsuwall_Chr[anic];
        if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
        else{                       enSR.flipX = true;   enSR.flipY = false; } 
      break;
      case 1: 
        // Charge animation cycles frames 1 and 2 every 4 ticks.
        anit = (anit + 1)%(4*2);
        anic = anit/4 + 1;
        enSR.sprite = Totsuwall_Chr[anic];
        if(0 <= encvx){  enSR.flipX = false;  enSR.flipY = false; }
        else{            enSR.flipX = true;   enSR.flipY = false; } 
      break;
    }
    
    if(!endie){ 
      switch((int)ena[1]){
        case 0:
          encvx = 0;
          // After a 60-frame cooldown, it charges at 3.5 when the player is within 16 vertically
          // and 128 across.
          if(ena[2] > 0){ --ena[2]; }
          else if(Mathf.Abs(Game_MyCtrl.myy - eny) < 16 && Mathf.Abs(Game_MyCtrl.myx - enx) < 128){
            soundM.sePlay(28, (0.5f + 0.25f)); 
            ena[1] = 1;  
            ena[2] = 90;
            encvx = Mathf.Sign(Game_MyCtrl.myx - enx)*3.5f;
          }
        break;
        case 1:
          --ena[2];
          // The charge ends after 90 frames, or with a sound when SpHitBG returns encvx as 0.
          // Either way the cooldown restarts at 60.
          if(encvx == 0 || ena[2] <= 0){ 
            if(encvx == 0){ soundM.sePlay(13, (0.5f + 0.25f)); }
            ena[1] = 0;
            ena[2] = 60;
            encvx = 0;
          }
        break;
      }
      
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Carrotman(){
    
    if(ent == 0){ 
      enlife = 2f;  
      encvx = 0;  encvy = 0;
      ena[1] = 0;
      ena[2] = 90;
    }
      
    envx = 0;  envy = 0; 
    GameObject myOB;
    
    switch((int)ena[1]){
      case 0: 
        anit = (anit + 1)%(10*2);
        anic = anit/10;
      break;
      case 1:   anic = 2;  break;
    }
    enSR.sprite = Carrotman_Chr[anic];
    if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
    else{                       enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){ 
      // Walks at 0.5 toward the player for 90 frames at first and 180 later. It then stops for 30
      // frames and spawns kind 67 8 units above at the midpoint.
      --ena[2];
      switch((int)ena[1]){
        case 0:
          encvx = Mathf.Sign(Game_MyCtrl.myx - enx)*0.5f;
          if(ena[2] <= 0){
            ena[1] = 1;  
            ena[2] = 30;
            encvx = 0;
          }
        break;
        case 1:
          if(ena[2] == 15){  
            soundM.sePlay(8, (0.5f + 0.25f)); 
            myOB = enpEB.EnemyBorn(-1,67,enx,eny+8,false,0,0);
          }else if(ena[2] == 0){ 
            ena[1] = 0;
            ena[2] = 180;
          }
        break;
      }
      
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Akausan(){
    
    if(ent == 0){ 
      enlife = 1.5f;  
      encvx = 0;  encvy = 0;
      ena[1] = 0;
      ena[2] = 60;
    }
      
    envx = 0;  envy = 0; 
    GameObject myOB;
    
    anit = (anit + 1)%(15*2);
    // Frame 2 during the first 10 ticks of each 60-tick cycle, the two-frame walk loop otherwise.
    if(ena[2] > 50)   anic = 2;
    else              anic = anit/15;
    enSR.sprite = Akausan_Chr[anic];
    if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
    else{                       enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){ 
      --ena[2];
      // Every 60 frames it spawns kind 73 8 units below, passing 1.
      if(ena[2] == 0){  
        soundM.sePlay(9, (0.5f + 0.25f)); 
        myOB = enpEB.EnemyBorn(-1,73,enx,eny-8,false,1,0);
        ena[2] = 60;
      }
      // Drifts toward the player, accelerating 0.0625 per frame up to 1.5.
      encvx = Mathf.Min(Mathf.Max(-1.5f, encvx+Mathf.Sign(Game_MyCtrl.myx - enx)*0.0625f), 1.5f);
      // The vertical bob is driven by ent: a period of 60 frames and a peak speed of 0.5.
      encvy = Mathf.Sin(ent*Mathf.PI/30)*0.5f;
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void BMarimo(){
    
    if(ent == 0){ 
      enlife = 2f;  
      encvx = 0;  encvy = 0;
    }
      
    envx = 0;  envy = 0; 
    // Four frames of 6 ticks each.
    anit = (anit + 1)%(6*4);
    anic = anit/6;
    enSR.sprite = BMarimo_Chr[anic];
    if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
    else{                       enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){ 
      // Jumps whenever encvy is 0. The ent > 0 test skips the zero left by set-up, and 4.625 is
      // not a multiple of 0.25, so only a zero from SpHitBG counts. Each jump hops toward the
      // player at 1.25.
      if(ent > 0 && encvy == 0){ 
        soundM.sePlay(6, (0.5f + 0.25f)); 
        encvx = Mathf.Sign(Game_MyCtrl.myx - enx)*1.25f;
        encvy = 4.625f;
      }
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void BIce(){
    
    if(ent == 0){ 
      enlife = 2f;  
      encvx = 0;  encvy = 0;
      ena[1] = 0;
      ena[2] = 60;
    }
      
    envx = 0;  envy = 0; 
    GameObject myOB;
    
    switch((int)ena[1]){
      case 0: 
        anit = (anit + 1)%(10*2);
        anic = anit/10;
      break;
      case 1:   anic = 2;  break;
    }
    enSR.sprite = BIce_Chr[anic];
    if(enx <= Game_MyCtrl.myx){ enSR.flipX = false;  enSR.flipY = false; }
    else{                       enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){ 
      --ena[2];
      switch((int)ena[1]){
        case 0:
          encvx = Mathf.Sign(Game_MyCtrl.myx - enx)*0.5f;
          if(ena[2] <= 0){
            ena[1] = 1;  
            ena[2] = 20;
            encvx = 0;
          }
        break;
        case 1:
          // Spawns kind 68 at its own position, passing 361*2+360, at the midpoint of a 20-frame
          // attack. Attacks come after 60 frames of walking at 0.5, then every 90.
          if(ena[2] == 10){  
            soundM.sePlay(31, (0.5f + 0.25f)); 
            myOB = enpEB.EnemyBorn(-1,68,enx,eny,false,361*2+360,0);
          }else if(ena[2] == 0){ 
            ena[1] = 0;
            ena[2] = 90;
          }
        break;
      }
      
      encvy -= 0.25f;
      if(encvy < -13f/2){ encvy = -13f/2; }
      envx += encvx;  envy += encvy;
      shb = new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
      enx = shb.x;  eny = shb.y;  encvx = shb.z;  encvy = shb.w;     
    }
  }
  
  
  void Burner0(){
    
    if(ent == 0){ 
      enlife = 1f;  
      encvx = 0;  encvy = 0;
      ena[2] = 60;
    }
      
    envx = 0;  envy = 0; 
    GameObject myOB;
    
    // Uses static frame 1. ena[0] 3 mirrors it across and ena[0] 1 flips it upside down.
    enSR.sprite = Burner_Chr[1];
    if(ena[0] == 3){  enSR.flipX = true;   enSR.flipY = false; }
    else if(ena[0] == 1){ enSR.flipX = false;  enSR.flipY = true; }
    else{             enSR.flipX = false;  enSR.flipY = false; } 
    
    // Nothing here moves the object, so enx and eny stay where it was spawned.
    if(!endie){ 
      --ena[2];
      // Every 120 frames (the first after 60), orientations 0 and 1 spawn kind 74, passing 0 or 1.
      // For orientation 1, the spawned object's collider offset is moved to (0,-24).
      if(ena[2] == 0){  
        soundM.sePlay(8, (0.5f + 0.25f)); 
        if(ena[0] == 0){ 
          myOB = enpEB.EnemyBorn(-1,74,enx,eny,false,0,0);
        }else if(ena[0] == 1){ 
          myOB = enpEB.EnemyBorn(-1,74,enx,eny,false,1,0);
          myOB.GetComponent<BoxCollider2D>().offset = new Vector2(0,-24);
        }
        ena[2] = 120;
      }
      // Orientations 2 and 3 instead spawn kind 68 4 units out at 0 or 180, on ticks 120, 116, …
      // 64 of each cycle. That gives 15 per cycle, and none during the first 60 frames.
      if(ena[0] >= 2 && ena[2] > 60 && ena[2]%4 == 0){ 
        if(ena[0] == 2){ myOB = enpEB.EnemyBorn(-1,68,enx+4,eny,false,0,0); }
        else{            myOB = enpEB.EnemyBorn(-1,68,enx-4,eny,false,180,0); }
      }
    }
  }
  
  
  void Buttery(){
    
    if(ent == 0){ 
      enlife = 1f;  
      encvx = 0;  encvy = 0;
      ena[2] = 60;
    }
      
    envx = 0;  envy = 0; 
    GameObject myOB;
    
    // Uses Burner_Chr frame 3, mirrored when ena[0] is not 0.
    enSR.sprite = Burner_Chr[3];
    if(ena[0] == 0){ enSR.flipX = false;  enSR.flipY = false; }
    else{            enSR.flipX = true;   enSR.flipY = false; } 
    
    if(!endie){ 
      --ena[2];
      // Every 120 frames (the first after 60), it spawns kind 72 16 units to the facing side,
      // passing 0 or 1 by ena[0].
      if(ena[2] == 0){  
        soundM.sePlay(7, (0.5f + 0.25f)); 
        if(ena[0] == 0){ 
          myOB = enpEB.EnemyBorn(-1,72,enx+16,eny,false,0,0);
        }else{ 
          myOB = enpEB.EnemyBorn(-1,72,enx-16,eny,false,1,0); 
        }
        ena[2] = 120;
      }
    }
  }
  
}

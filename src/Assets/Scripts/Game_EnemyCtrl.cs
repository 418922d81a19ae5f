/*
 * Per-frame movement routines for projectile and effect enemies: grenades, missiles, sparks, shock
 * waves, shots, ice, flames, a fading sprite, a falling object and a clash animation. Each routine
 * does its setup when ent is 0, then advances the carried velocity encvx/encvy into the per-frame
 * move envx/envy unless endie is set. Most routines pass the move through Game_SpHitBG.SpHitBG,
 * which returns the new position in x,y and the new velocity in z,w. Special returned velocities
 * such as ±100, 200 or 0 signal contact, and the routine may then play a sound, spawn another
 * enemy through enpEB.EnemyBorn and call DestroyEnemy. ena carries spawn parameters and per-enemy
 * counters.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Game_EnemyCtrl : MonoBehaviour {

	/// <summary>
	/// Lobs toward the player with speed 4.125 and gravity 0.25 per frame. The height change after
	/// n frames is 4.125n-0.125n(n+1), which is zero at n=32. Dividing the x gap by 32 therefore
	/// brings it back to launch height at the player's x, on level ground with no terrain contact.
	/// </summary>
	void Grenade1(){
		if(ent==0){
			encvx=(Game_MyCtrl.myx-enx)/32f;
			encvy=4.125f;
			enSR.sprite=Grenade_Chr[1];
			enSR.flipX=false;
			enSR.flipY=false;
		}
		envx=0; envy=0;
		if(!endie){
			encvy=encvy-0.25f;
			// Caps the fall speed at 6.5 per frame.
			if(encvy<-6.5f){
				encvy=-6.5f;
			}
			envx=envx+encvx;
			envy=envy+encvy;
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
			enx=shb.x;
			eny=shb.y;
			encvx=shb.z;
			encvy=shb.w;
            // Contact on any side, signalled by ±100 in either returned component, explodes the
            // grenade: sound 13 plays and enemy 80 is spawned at the grenade position offset by
            // px,py.
            if (encvy == -100f){
                soundM.sePlay(13,0.75f);
                enpEB.EnemyBorn(-1, 80, enx+px, eny+py, false, 1, 0);
                DestroyEnemy();
                return;
            }else if(encvy == 100f){
                soundM.sePlay(13,0.75f);
				enpEB.EnemyBorn(-1, 80, enx+px, eny+py, false, 1, 0);
				DestroyEnemy();
				return;
			}else if(encvx == 100f){
                soundM.sePlay(13,0.75f);
				enpEB.EnemyBorn(-1, 80, enx+px, eny+py, false, 1, 0);
				DestroyEnemy();
				return;
			}else if(encvx == -100f){
                soundM.sePlay(13,0.75f);
				enpEB.EnemyBorn(-1, 80, enx+px, eny+py, false, 1, 0);
				DestroyEnemy();
				return;
			}
		}
	}
	void Missile0(){
        if(ent==0){
            enlife=0.5f;
            // Aims once at the player on the first frame, then flies straight at speed 3.5.
            float rad=Mathf.Atan2(Game_MyCtrl.myy-eny,Game_MyCtrl.myx-enx);
            encvx=Mathf.Cos(rad)*3.5f;
            encvy=Mathf.Sin(rad)*3.5f;
        }
        envx=0; envy=0;
        // anit cycles 0..3, so the sprite flips vertically every two frames.
        anit = (anit+1) % 4;
        enSR.sprite = Missile_Chr[0];
        if(anit<2){
            enSR.flipX = false;
            enSR.flipY = false;
        }else{
            enSR.flipX = false;
            enSR.flipY = true;
        }
        // Turns the sprite to face its velocity, converting Atan2 radians to degrees.
        transform.rotation=Quaternion.Euler(0,0,Mathf.Atan2(encvy,encvx)*180/Mathf.PI);
        if(!endie){
            envx=envx+encvx;
            envy=envy+encvy;
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
            enx=shb.x;
            eny=shb.y;
            encvx=shb.z;
			encvy=shb.w;
            // Only a returned x velocity of +100 ends this missile.
            if(encvx==100f){
                DestroyEnemy();
                return;
            }
        }
    }
    void Missile1(){
		// Scratch values: the angle to the player, then its cosine and sine.
		float[] wa=new float[3];
		if(ent==0){
            enlife=0.5f;
			wa[0]=Mathf.Atan2(Game_MyCtrl.myy-eny,Game_MyCtrl.myx-enx);
			encvx=Mathf.Cos(wa[0])*0.25f;
			encvy=Mathf.Sin(wa[0])*0.25f;
		}
		envx=0; envy=0;
		anit = (anit+1) % 4;
		enSR.sprite = Missile_Chr[1];
		if(anit<2){
			enSR.flipX = false;
			enSR.flipY = false;
		}else{
			enSR.flipX = false;
            enSR.flipY = true;
        }
        transform.rotation=Quaternion.Euler(0,0,Mathf.Atan2(encvy,encvx)*180/Mathf.PI);
        if(!endie){
			// Homing turn: each frame adds 0.0625 of the unit vector toward the player. Each
			// component is then capped at twice that unit component on the player's side. Example:
			// with the player straight to the right, cos=1 and sin=0, so vx is capped at 2 and any
			// upward vy is cut to 0.
			wa[0]=Mathf.Atan2(Game_MyCtrl.myy-eny,Game_MyCtrl.myx-enx);
			wa[1]=Mathf.Cos(wa[0]);
			wa[2]=Mathf.Sin(wa[0]);
			encvx=encvx+wa[1]*0.0625f;
			encvy=encvy+wa[2]*0.0625f;
            if(0f<=wa[1]){ encvx=Mathf.Min(encvx,wa[1]*2); }else{ encvx=Mathf.Max(wa[1]*2,encvx); }
            if(0f<=wa[2]){ encvy=Mathf.Min(encvy,wa[2]*2); }else{ encvy=Mathf.Max(wa[2]*2,encvy); }
            envx=envx+encvx;
            envy=envy+encvy;
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
            enx=shb.x;
            eny=shb.y;
            encvx=shb.z;
			encvy=shb.w;
            // Running out of time at 300 frames spawns enemy 79 in its place; terrain contact
            // (+100) just removes the missile.
            if(encvx==100f || ent>=300){
				if(300<=ent){
					enpEB.EnemyBorn(-1, 79, enx+px, eny+py, false, 0, 0);
				}
                DestroyEnemy();
                return;
            }
        }
    }
	void Spark0(){
		if(ent==0){
            enlife=0.5f;
			// ena[0] packs two values. ena[0]%361 is the launch angle in degrees, with 360 meaning
			// aim at the player, and ena[0]/361 picks the sprite variant. Example: 451 gives
			// variant 1 (Spark sprite) at 90°, straight up.
			float rad=(ena[0]%361==360)?Mathf.Atan2(Game_MyCtrl.myy-eny,Game_MyCtrl.myx-enx):(ena[0]%361)*Mathf.PI/180;
			encvx=Mathf.Cos(rad)*3.5f;
			encvy=Mathf.Sin(rad)*3.5f;
			if((int)ena[0]/361==0){
				enSR.sprite=Burner_Chr[2];
			}else if((int)ena[0]/361==1){
				enSR.sprite=Spark_Chr[0];
			}else{
				enSR.sprite=Ice_Chr[1];
			}
		}
		envx=0; envy=0;
		// Variants 1 and 2 spin 12 degrees each frame.
		if((int)ena[0]/361==1 || (int)ena[0]/361==2){ transform.Rotate(new Vector3(0,0,12)); }
        if(!endie){
			envx=envx+encvx;
			envy=envy+encvy;
            // Moves without SpHitBG, so terrain does not stop it; it is removed after 15 frames.
            enx=enx+envx;
            eny=eny+envy;
            if(15<=ent){
                DestroyEnemy();
                return;
            }
        }
	}
	void ShockW(){
		if(ent==0){
			// Even cases move right and odd cases move left, at speeds 5, 3.5 and 2 for pairs 0–1,
			// 2–3 and 4–5.
			switch((int)ena[0]){
				case 0:encvx=5f; encvy=0; enSR.flipX=false; enSR.flipY=false; break;
				case 1:encvx=-5f; encvy=0; enSR.flipX=true; enSR.flipY=false; break;
				case 2:encvx=3.5f; encvy=0; enSR.flipX=false; enSR.flipY=false; break;
				case 3:encvx=-3.5f; encvy=0; enSR.flipX=true; enSR.flipY=false; break;
				case 4:encvx=2f; encvy=0; enSR.flipX=false; enSR.flipY=false; break;
				case 5:encvx=-2f; encvy=0; enSR.flipX=true; enSR.flipY=false; break;
			}
			enSR.sprite=ShockW_Chr[0];
		}
		envx=0; envy=0;
		if(!endie){
			encvy=encvy-0.25f;
			if(encvy<-6.5f){
				encvy=-6.5f;
			}
			envx=envx+encvx;
			envy=envy+encvy;
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
			enx=shb.x;
			eny=shb.y;
			encvx=shb.z;
			encvy=shb.w;
			// A returned x velocity of 0 ends the wave.
			if(encvx==0f){
				DestroyEnemy();
				return;
			}
		}
	}
    void Shot1(){
		if(ent==0){
			// Cases 0–3 fan left and 4–7 fan right in steps of 0.75, and case 8 goes straight up,
			// all with upward speed 4.5. Movement skips SpHitBG and this routine has no end
			// condition.
			switch((int)ena[0]){
				case 0:encvx=-0.75f; encvy=4.5f; break;
				case 1:encvx=-1.5f; encvy=4.5f; break;
				case 2:encvx=-2.25f; encvy=4.5f; break;
				case 3:encvx=-3f; encvy=4.5f; break;
				case 4:encvx=0.75f; encvy=4.5f; break;
				case 5:encvx=1.5f; encvy=4.5f; break;
				case 6:encvx=2.25f; encvy=4.5f; break;
				case 7:encvx=3f; encvy=4.5f; break;
				case 8:encvx=0f; encvy=4.5f; break;
			}
			enSR.sprite=Grenade_Chr[0];
			enSR.flipX=false;
			enSR.flipY=false;
		}
		envx=0; envy=0;
		if(!endie){
			encvy=encvy-0.25f;
			if(encvy<-6.5f){
				encvy=-6.5f;
			}
			envx=envx+encvx;
			envy=envy+encvy;
            enx=enx+envx;
            eny=eny+envy;
        }
    }
    void Ice(){
        if(ent==0){
            enlife=0.5f;
			// Same angle and variant encoding as Spark0; the variant indexes Ice_Chr directly.
			float rad=(ena[0]%361==360)?Mathf.Atan2(Game_MyCtrl.myy-eny,Game_MyCtrl.myx-enx):(ena[0]%361)*Mathf.PI/180;
			encvx=Mathf.Cos(rad)*4.25f;
			encvy=Mathf.Sin(rad)*4.25f;
			enSR.sprite=Ice_Chr[(int)ena[0]/361];
        }
		envx=0; envy=0;
		transform.Rotate(new Vector3(0,0,12));
		if(!endie){
			envx=envx+encvx;
			envy=envy+encvy;
			// For the first five frames the position is advanced directly, ignoring terrain; after
			// that SpHitBG applies.
			if(ent<5){
				enx=enx+envx;
				eny=eny+envy;
			}else{
				shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
				enx=shb.x;
				eny=shb.y;
				encvx=shb.z;
				encvy=shb.w;
			}
            if(encvx==100f || encvx==200f){
                // Variants above 0 that get a 200 result play sound 21 and split into three
                // enemy-71 spawns. These are aimed at the player and at ±30°. Example: a player
                // directly below gives wang=RoundToInt(-90+360)%360=270, so spawns go out at 240,
                // 270 and 300.
                if(0<(int)ena[0]/361 && encvx==200f){
                    soundM.sePlay(21,0.75f);
                    float wang=Mathf.Atan2(Game_MyCtrl.myy-eny,Game_MyCtrl.myx-enx)*180/Mathf.PI;
                    wang=Mathf.RoundToInt(wang+360)%360;
					enpEB.EnemyBorn(-1, 71, enx+px, eny+py, false, (wang+360-30)%360, 0);
					enpEB.EnemyBorn(-1, 71, enx+px, eny+py, false, wang, 0);
					enpEB.EnemyBorn(-1, 71, enx+px, eny+py, false, (wang+30)%360, 0);
                }
                DestroyEnemy();
                return;
            }
        }
    }
	void Missile2(){
        if(ent==0){
            enlife=0.5f;
			// ena[0]==0 launches right, any other value launches left.
			if(ena[0]==0){
				encvx=0.25f;
				encvy=0;
				enSR.sprite = Missile_Chr[0];
				enSR.flipX=false;
				enSR.flipY=false;
			}else{
				encvx=-0.25f;
				encvy=0;
				enSR.sprite = Missile_Chr[0];
				enSR.flipX=true;
				enSR.flipY=false;
			}
        }
		envx=0; envy=0;
        anit = (anit+1) % 4;
        enSR.sprite = Missile_Chr[0];
        if(anit<2){
            enSR.flipY = false;
        }else{
            enSR.flipY = true;
        }
		if(ena[0]==0){
			enSR.flipX = false;
		}else{
			enSR.flipX = true;
		}
        if(!endie){
			// Speeds up by 0.0625 each frame with no cap here. After n frames the speed is
			// 0.25+0.0625n, so 4.0 at 60 frames.
			if(ena[0]==0){
				encvx+=0.0625f;
			}else{
				encvx-=0.0625f;
			}
            envx=envx+encvx;
            envy=envy+encvy;
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
            enx=shb.x;
            eny=shb.y;
            encvx=shb.z;
			encvy=shb.w;
            // A returned x velocity of 0 ends it.
            if(encvx==0){
                DestroyEnemy();
                return;
            }
        }
    }
	void Shot2(){
		if(ent==0){
            enlife=0.5f;
			// ena[0]==0 drops straight down; otherwise the x gap to the player is covered over 52
			// frames of travel.
			if(ena[0]==0){
				encvx=0;
			}else{
				encvx=(Game_MyCtrl.myx-enx)/52;
			}
			encvy=0.0625f;
			enSR.sprite=Burner_Chr[2];
			enSR.flipX=false;
			enSR.flipY=false;
		}
		envx=0; envy=0;
		if(!endie){
			encvy=encvy-0.125f;
			if(encvy<-6.5625f){
				encvy=-6.5625f;
			}
			envx=envx+encvx;
			envy=envy+encvy;
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
			enx=shb.x;
			eny=shb.y;
			encvx=shb.z;
			encvy=shb.w;
			// A returned y velocity of 0 counts as landing. It spawns enemy 74 five units below
			// the shot.
			if(encvy==0){
				enpEB.EnemyBorn(-1, 74, enx+px, eny+py-5, false, 0, 0);
				DestroyEnemy();
				return;
			}
		}
	}
	void FlameB(){
        if(ent==0){
			encvx=0;
			encvy=0;
			ena[1]=0;
			ena[2]=60;
		}
		envx=0; envy=0;
        anit = (anit+1) % 10;
        enSR.sprite = Burner_Chr[0];
		if(anit<5){
            enSR.flipX = false;
        }else{
            enSR.flipX = true;
		}
		if(ena[0]==0){
            enSR.flipY = false;
        }else{
            enSR.flipY = true;
        }
        if(!endie){
			// ena[2] counts down from 60, so the flame lasts 60 frames. Trace: 59 gives y scale
			// 0.004, frames 55 down to 6 hold 0.02, 5 gives 0.016, 1 gives 0, and 0 destroys it.
			// ena[0] chooses a vertical flip.
			ena[2]--;
			if(54f<ena[2]){
				transform.localScale=new Vector3(0.01f,-(ena[2]-60)*0.02f/5,1);
			}else if(5f<ena[2]){
				transform.localScale=new Vector3(0.01f,0.02f,1);
			}else if(0<ena[2]){
				transform.localScale=new Vector3(0.01f,(ena[2]-1)*0.02f/5,1);
			}else if(ena[2]==0){
                DestroyEnemy();
                return;
            }
        }
    }
	void Shot3(){
		if(ent==0){
			float rad=(ena[0]%361==360)?Mathf.Atan2(Game_MyCtrl.myy-eny,Game_MyCtrl.myx-enx):(ena[0]%361)*Mathf.PI/180;
			if((int)ena[0]/361==0){
				encvx=Mathf.Cos(rad)*3.5f;
				encvy=Mathf.Sin(rad)*3.5f;
				enSR.sprite=Shot0_Chr[2];
			}else{
				encvx=Mathf.Cos(rad)*6;
				encvy=Mathf.Sin(rad)*6;
				enSR.sprite=CopyRay_Chr[0];
			}
			enSR.flipX=false;
			enSR.flipY=false;
		}
		envx=0; envy=0;
        transform.rotation=Quaternion.Euler(0,0,Mathf.Atan2(encvy,encvx)*180/Mathf.PI);
        if(!endie){
            envx=envx+encvx;
            envy=envy+encvy;
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
            enx=shb.x;
            eny=shb.y;
            encvx=shb.z;
			encvy=shb.w;
            if(encvx==100f){
                DestroyEnemy();
                return;
            }
        }
    }
	void Shot4(){
		if(ent==0){
			encvx=0;
			encvy=0.0625f;
			// 300-frame fuse. The expiry check comes before movement, so the shot does not move on
			// the frame it expires.
			ena[2]=300f;
			enSR.sprite=Grenade_Chr[1];
			enSR.flipX=false;
			enSR.flipY=false;
		}
		envx=0; envy=0;
		if(!endie){
			if(ena[0]==0){
				ena[2]--;
				if(ena[2]<=0){
					enpEB.EnemyBorn(-1, 79, enx+px, eny+py, false, 0, 0);
					DestroyEnemy();
					return;
				}
			}else{
				ena[2]--;
				if(ena[2]<=0){
                    soundM.sePlay(34,0.75f);
					// Requires Game_WarpJudge.bossob to hold a Game_EnemyCtrl. On expiry it
					// damages that object, passing enBC, ena[3] and whether ena[3] is 5.
					Game_WarpJudge.bossob.GetComponent<Game_EnemyCtrl>().DamageEnemy(enBC,ena[3],ena[3]==5);
					DestroyEnemy();
					return;
				}
			}
			// ena[0]==0 falls with half gravity, 0.125 instead of 0.25.
			if(ena[0]==0){
				encvy=encvy-0.125f;
			}else{
				encvy=encvy-0.25f;
			}
			if(encvy<-6.5625f){
				encvy=-6.5625f;
			}
			envx=envx+encvx;
			envy=envy+encvy;
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
			enx=shb.x;
			eny=shb.y;
			encvx=shb.z;
			encvy=shb.w;
		}
	}
    void LoseMona(){
        if(ent==0){
            enSR.color=new Color(1,1,1,1);
			// The sprite pair is chosen by mychr*2. When myh is not 1 the pair is swapped and
			// mirrored, so the two halves keep their sides.
			if(Game_MyCtrl.myh==1){
                if(ena[0]==0){
					enSR.sprite=LoseMona_Chr[Game_MyCtrl.mychr*2+0];
				}else{
					enSR.sprite=LoseMona_Chr[Game_MyCtrl.mychr*2+1];
				}
				enSR.flipX=false;
				enSR.flipY=false;
			}else{
                if(ena[0]==0){
					enSR.sprite=LoseMona_Chr[Game_MyCtrl.mychr*2+1];
				}else{
					enSR.sprite=LoseMona_Chr[Game_MyCtrl.mychr*2+0];
				}
				enSR.flipX=true;
				enSR.flipY=false;
			}
            enSR.sortingOrder=203;
            if(ena[0]==0){
                encvx=0.125f;
			}else{
                encvx=-0.125f;
			}
			encvy=0;
        }
        envx=0; envy=0;
        if(!endie){
			// Fades over 180 frames with alpha 1-ent/180 (0.5 at frame 90) while drifting 0.125
			// per frame, then is removed.
			if(180f<=ent){  DestroyEnemy();  return;  }
			enSR.color=new Color(1,1,1,1-ent/180f);
            envx=envx+encvx;
            envy=envy+encvy;
            enx=enx+envx;
            eny=eny+envy;
        }
    }
    void SRoom(){
        if(ent==0){
            enlife=0.75f;
			encvx=0;
			encvy=3.625f;
			ena[1]=0;
			ena[2]=60;
		}
		envx=0; envy=0;
		// anic is chosen before this frame's countdown. State 0 shows sprite 0 until ena[2] drops
		// to 10, then sprite 1; state 1 shows sprite 2.
		switch((int)ena[1]){
			case 0:
				if(10<ena[2]){  anic=0;  }else{  anic=1;  }
				break;
			case 1:
				anic=2;
				break;
		}
        enSR.sprite=SRoom_Chr[anic];
        enSR.flipX=false;
		enSR.flipY=false;
        if(!endie){
            switch((int)ena[1]){
                case 0:
					// The check uses the y velocity returned by the previous frame's SpHitBG,
					// because gravity is applied below. So the 60-frame countdown runs only while
					// resting on ground, then switches to state 1.
					if(encvy==0){
						ena[2]--;
						if(ena[2]==0f){
							ena[1]=1;
							ena[2]=0;
						}
					}
                    break;
                case 1:
                    break;
            }
            encvy=encvy-0.25f;
            if(encvy<-6.5f){
                encvy=-6.5f;
            }
            envx=envx+encvx;
            envy=envy+encvy;
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,px,py,w,h,envx,envy,encvx,encvy);
            enx=shb.x;
            eny=shb.y;
            encvx=shb.z;
			encvy=shb.w;
        }
	}
	void Clash(){
		// Four-frame animation, each sprite held for 4 frames and removed at frame 16. enn-79
		// picks the row: enn 79 uses sprites 0–3 and 80 uses 4–7.
		switch(ent){
			case 0:
                enSR.sortingOrder=203;
				enSR.sprite=Clash_Chr[(enn-79)*4+0];
				break;
			case 4:
				enSR.sprite=Clash_Chr[(enn-79)*4+1];
				break;
			case 8:
				enSR.sprite=Clash_Chr[(enn-79)*4+2];
				break;
			case 12:
				enSR.sprite=Clash_Chr[(enn-79)*4+3];
				break;
			case 16:
				DestroyEnemy();
				break;
		}
	}
}

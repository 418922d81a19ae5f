/*
 * Runs one story-demo scene. Start maps the active scene name to a stage number, caches the talk
 * box and the sound manager, and for stage 3 builds a tile map from CSV and arms a short walk.
 * Update does nothing until the fade-in ends, then moves a background or walks the character and
 * then feeds dialogue lines, indexed by talkn, to the talk box. Each line waits for the box to
 * finish and for a click or Jump press. The last index of each stage starts a fade-out, and once
 * that fade ends the next scene loads with the SoundManager kept alive.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoryD_ButtonCtrl : MonoBehaviour
{
  //フィールドサイズ取得用変数
  int fldw;
  int fldh;

  //STORY DEMO の段階を示す変数
  int scenen;

  //会話回数カウント用変数
  int talkn;

  /// <summary>
  /// Index 0 blocks dialogue while a character movement is still running; index 1 is set once the
  /// current line has been sent and is cleared by player input.
  /// </summary>
  bool[] talkf = new bool[2];
  /// <summary>
  /// Once set, Update stops the dialogue and only waits for the fade-out to end before loading the
  /// next scene.
  /// </summary>
  bool scenelf;

  //キャラクタ動作カウント用変数
  int quaqec;
  /// <summary>
  /// Walk frame counter; starting at -1 makes the first Update raise it to 0 and show the first
  /// walk sprite at once.
  /// </summary>
  int walkc;

  //キャラクタ画像を指定するスプライト変数
  public Sprite[] chara_Chr;  //色々な顔や歩行アニメーション, 両腕前へ9のため

  //STORY DEMO キャラクタ会話セリフ描画用
  CharaTalk storydCT;

  SoundManager soundM;

  /// <summary>
  /// Holds the parsed field CSV as rows of string cells; only stage 3 reads it.
  /// </summary>
  CSVReader csvCB = new CSVReader();

  /// <summary>
  /// Slot 0 is the object moved or drawn on (the map parent in stage 3, the background otherwise),
  /// slot 1 is the back layer and slot 2 is the walking character.
  /// </summary>
  GameObject[] charaGO = new GameObject[9];
 
  void Start()
  {
    //STORY DEMO の段階判定
    if(SceneManager.GetActiveScene().name == "storyd_0")
    {
      scenen = 0;
    }
    else if(SceneManager.GetActiveScene().name == "storyd_1")
    {
      scenen = 1;
    }
    else if(SceneManager.GetActiveScene().name == "storyd_2")
    {
      scenen = 2;
    }
    else if(SceneManager.GetActiveScene().name == "storyd_3")
    {
      scenen = 3;
    }
    else
    {
      // Any scene name not listed falls to 4, which the switches below treat as the ending.
      scenen = 4;
    }

    // A missing object makes Find return null, and calling GetComponent on it throws.
    storydCT = GameObject.Find("TalkBack").GetComponent<CharaTalk>();

    soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

    switch(scenen)
    {
      case 3:  //決戦前の前座ステージ
        charaGO[0] = GameObject.Find("BGParent_Main");
        charaGO[1] = GameObject.Find("BGParent_Back");
        charaGO[2] = GameObject.Find("Mona");

        csvCB.CSVRead("Stages/storydemo_field_0");

        // Row 0 holds the map width and height in tiles in cells 1 and 2.
        fldw = int.Parse(csvCB.csvDatas[0][1]);
        fldh = int.Parse(csvCB.csvDatas[0][2]);

        charaGO[0].GetComponent<BGParent>().ChangeScr(fldw, fldh);

        for(int i=0; i<fldh; i++)
        {
          for(int j=0; j<fldw; j++)
          {
            // Each map cell uses three CSV columns after a leading one: column 1+j*3 gives the
            // chip column and the next gives the chip row, so chip = row*32 + column. Map row i
            // reads CSV row fldh - i, so i = 0 takes the last CSV row. For example, with fldh 10
            // and j = 2, i = 0 reads row 10, columns 7 and 8; values 5 and 2 give chip 69.
            charaGO[0].GetComponent<BGParent>().SetChip(j, i, 
            (int.Parse(csvCB.csvDatas[fldh - 1 - i + 1][1 + j * 3 + 1])) * 32 + 
            (int.Parse(csvCB.csvDatas[fldh - 1 - i + 1][1 + j * 3]    )), 1f, 1f, 1f);
          }
        }

        //背景背面塗りつぶし
        charaGO[1].GetComponent<BGParent>().ChangeScr(25, 12);
        // Covers the 25 by 12 back layer set on the line above with a single chip.
        charaGO[1].GetComponent<BGParent>().FillChip(0, 0, 24, 11, 400, 1f, 1f, 1f);
        charaGO[1].GetComponent<BGParent>().PrioBG(160);

        // The walk must finish before the first line of dialogue can start.
        talkf[0] = true;  //キャラクタ動作フラグ
      break;

      default:  //イントロダクション, ミュージックフェスでの出来事, エンディング
        if(scenen == 0)
        {
          // Only stages 0 and 4 start music; stages 1 and 2 keep whatever is still playing,
          // because the SoundManager survives scene loads.
          soundM.bgmPlay(0, 0.5f);
        }
        else if(scenen == 4)
        {
          soundM.bgmPlay(15, 0.5f);
        }

        charaGO[0] = GameObject.Find("backg");

        talkf[0] = false;  //キャラクタ動作フラグ
      break;
    }

    talkn = 0;

    talkf[1] = false;  //会話中フラグ
    scenelf = false;

    quaqec = -1;       //モナーが歩行する アニメーションカウンタ変数置き場
    walkc = -1;        //モナーが走っていく アニメーションカウンタ変数置き場

    // Update stays idle until FadeChange clears this flag.
    FadeChange.isFadeIn = true;  //フェードイン開始
  }

  void Update()
  {
    if(scenelf == false)
    {
      if(FadeChange.isFadeIn == false)
      {
        // The background sinks 0.02 per frame, so the speed depends on frame rate. It is clamped
        // at -1.2, and x and z are reset to 0.
        if(scenen == 0 && talkn >= 3)  //イントロダクションの2場面目以降
        {
          if(charaGO[0].transform.position.y > -1.2f)
          {
            charaGO[0].transform.position = new Vector3(0, charaGO[0].transform.position.y - 0.02f, 0); //キャラクタ1段階下降

            if(charaGO[0].transform.position.y <= -1.2f)
            {
              charaGO[0].transform.position = new Vector3(0, -1.2f, 0);
            }
          }
        } 

        // Mirror of the sink above: the background rises 0.02 per frame until it is clamped at
        // 1.8.
        if(scenen == 2 && talkn >= 1)  //ミュージックフェスの後半
        {
          if(charaGO[0].transform.position.y < 1.8f)
          {
            charaGO[0].transform.position = new Vector3(0, charaGO[0].transform.position.y + 0.02f, 0); //キャラクタ1段階上昇

            if(charaGO[0].transform.position.y >= 1.8f)
            {
              charaGO[0].transform.position = new Vector3(0, 1.8f, 0);
            }
          }
        }         

        if(talkf[0] == true)  //キャラクタ動作フラグがONなら
        {
          if(scenen == 3)  //決戦前の前座ステージ
          {
            // The character moves 0.03 right each frame at a fixed y. Every 8 frames (walkc % 32)
            // / 8 picks the sprite in the order 0, 1, 2, 1; for example, walkc 16 gives case 2,
            // right foot forward.
            walkc++;

            charaGO[2].transform.position = new Vector3(charaGO[2].transform.position.x + 0.03f, -0.13f, 0f);

            if(walkc %  8 == 0)
            {
              switch((walkc % 32) / 8)
              {
                case 0:
                  // Each value of mychr owns four sprites in a row, so the sprite index is mychr*4
                  // plus 0 to 3.
                  charaGO[2].GetComponent<SpriteRenderer>().sprite = chara_Chr[Game_MyCtrl.mychr * 4];  //表情1の歩行開始時
                break;

                case 1:
                case 3:
                  charaGO[2].GetComponent<SpriteRenderer>().sprite = chara_Chr[Game_MyCtrl.mychr * 4 + 1];  //左足を前
                break;

                case 2:
                  charaGO[2].GetComponent<SpriteRenderer>().sprite = chara_Chr[Game_MyCtrl.mychr * 4 + 2];  //右足を前
                break;
              }
            }
          
            // The walk runs for walkc 0 to 39, which is 40 frames and 1.2 units of movement, and
            // then ends on the fourth sprite.
            if(walkc >= 39)  //歩きの長さを固定する
            {
              charaGO[2].GetComponent<SpriteRenderer>().sprite = chara_Chr[Game_MyCtrl.mychr * 4 + 3];  //表情2の両腕前へ
              walkc = 0;

              talkf[0] = false;  //キャラクタ動作フラグOFF
            }
          }          
        }

        // Sends the line for talkn exactly once. The index after the last line starts the fade-out
        // instead, and scenelf then keeps the input branch from running again.
        if(talkf[0] == false && talkf[1] == false)  //キャラクタ動作フラグOFFかつ会話中フラグOFFの場合
        {
          switch(scenen)  //場面による会話の切り分け
          {
            case 0:  //イントロダクション
              switch(talkn)
              {
                case 0:
                  // An empty speaker name is used for narration lines.
                  storydCT.StartCT(string.Empty, "ある平和な日の事。", true);
                break;

                case 1:
                  storydCT.StartCT(string.Empty, "モナーたちは、2年に1度だけ行われる\n「ミュージックフェス」に参加していた。", true);
                break;

                case 2:
                  storydCT.StartCT(string.Empty, "会場にはモナーの歌声とギター音が響き、\n他の参加者たちも大盛り上がり。", true);
                break;

                case 3:
                  storydCT.StartCT(string.Empty, "しかし…。", true);
                break;

                case 4:
                  //次の場面へ
                  FadeChange.isFadeOut = true;
                  scenelf = true;
                break;
              }
            break;
            
            case 1:
              switch(talkn)
              {
                case 0:
                  storydCT.StartCT("三月ウサギ", "ガッハハハハハハハハハハハ！\n諸君、よく聞きたまえ！", true);
                break;
                  
                case 1:
                  storydCT.StartCT("三月ウサギ", "我輩は世界各地を駆け巡り、毎年3月に1つの地域を\n手に入れる、侵略王「三月ウサギ」である！", true);
                break;
                    
                case 2:
                  storydCT.StartCT("三月ウサギ", "今年の3月にこの5CH地方を支配するため、\n遙か遠くからわざわざやって来たのだ！", true);
                break;
                    
                case 3:
                  storydCT.StartCT("三月ウサギ", "まず手始めに、このミュージックフェスとやらを\n強制中止にしてくれるわ！", true);
                break;

                case 4:
                  //次の場面へ
                  FadeChange.isFadeOut = true;
                  scenelf = true;
                break;
              }
            break;

            case 2:
              switch(talkn)
              {
                case 0:
                  storydCT.StartCT("三月ウサギ", "さあ行け！ 我が子分たちよ！", true);
                break;

                case 1:
                  storydCT.StartCT(string.Empty, "三月ウサギの子分たちは5CH地方各地に降り立ち、\n悪事をやりたい放題。", true);
                break;

                case 2:
                  storydCT.StartCT(string.Empty, "当然ミュージックフェスも滅茶苦茶にされてしまい、\nモナーたちの怒りは頂点に…。", true);
                break;

                case 3:
                  storydCT.StartCT("モナー", "くそぉ！ せっかくのぼくの歌声の披露し所を\n奪いやがって！", true);
                break;

                case 4:
                  storydCT.StartCT("ギコ", "あのウサギ軍団、許さないぜ！", true);
                break;

                case 5:
                  storydCT.StartCT("モララー", "お祭りの恨みは怖いよ～！", true);
                break;

                case 6:
                  storydCT.StartCT("フサギコ", "さあ行くぞ！ 三月ウサギの要塞へ！！", true);
                break;

                case 7:
                  storydCT.StartCT("しぃ", "あっ、しぃまだ手榴弾の準備が…。\nみんな待ってよぉ～！", true);
                break;

                case 8:
                  //次の場面へ
                  FadeChange.isFadeOut = true;
                  scenelf = true;
                break;
              }
            break;

            case 3:
              switch(talkn)
              {
                case 0:
                  storydCT.StartCT("三月ウサギ", "なんと我が要塞の最深部まで来るとは！\n5CH地方の者もなかなかやるな！", true);
                break;

                case 1:
                  storydCT.StartCT("三月ウサギ", "だが、5CH地方の支配を諦める訳にはいかん。\n返り討ちにしてくれるぞ！ 覚悟っ！！", true);
                break;

                case 2:
                  //次の場面へ
                  FadeChange.isFadeOut = true;
                  scenelf = true;
                break;
              }
            break;

            case 4:
              switch(talkn)
              {
                case 0:
                  storydCT.StartCT(string.Empty, "長い旅の末、ついにモナーたちは\n最強の敵三月ウサギを打ち破った。", true);
                break;

                case 1:
                  storydCT.StartCT(string.Empty, "かつての敵クックルによって、ミュージックフェスも\n後日再開されることになった。", true);
                break;

                case 2:
                  storydCT.StartCT(string.Empty, "こうして5CH地方に再び平和が戻り、\nモナーたちの戦いの旅も終わった…。", true);
                break;

                case 3:
                  storydCT.StartCT(string.Empty, "みんな、ありがとう！ 5匹は、こんどこそミュージック\nフェスを締めくくることができるだろう…。", true);
                break;

                case 4:
                  //次の場面へ
                  FadeChange.isFadeOut = true;
                  scenelf = true;
                break;
              }
            break;
          }

          // Without this flag the same line would be restarted every frame.
          talkf[1] = true;  //会話中フラグON
        }
        else if(talkf[0] == false && talkf[1] == true && storydCT.talkf == false)  //キャラクタ動作フラグOFFかつ会話中フラグONでプレー中以外
        {
          if(Input.GetMouseButtonDown(0) || Input.GetButtonDown("Jump"))  //マウスボタン または PCのスペースキー
          {
            talkn++;

            talkf[1] = false;
          }
        }
      }
    }
    else
    {
      // Runs each frame after scenelf is set, but acts only once the fade-out has ended.
      if(FadeChange.isFadeOut == false)
      {
        // Keeps the sound manager across the load so that music can carry over into the next
        // scene.
        DontDestroyOnLoad(GameObject.Find("SoundManager"));

        switch(scenen)
        {
          case 0:  //イントロダクション
            Application.LoadLevel("storyd_1");
          break;

          case 1:
            Application.LoadLevel("storyd_2");
          break;

          case 2:
          // Stages 2, 3 and 4 stop the music before leaving; stages 0 and 1 let it keep playing
          // into the next story scene.
          soundM.bgmStop();
            Application.LoadLevel("ssel");
          break;            

          case 3:
          soundM.bgmStop();
            Application.LoadLevel("game");
          break;

          case 4:
          soundM.bgmStop();
            Application.LoadLevel("staffr");
          break;

          default:
          break; 
        }
      }
    }
  }
}

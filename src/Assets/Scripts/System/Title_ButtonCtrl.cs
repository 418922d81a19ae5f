using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Title_ButtonCtrl : MonoBehaviour
{
  //変数の設定
  int pbn;
  /// <summary>
  /// Frame countdown that starts at 105 after a press.
  /// </summary>
  int pbc;

  Vector2 tp;
  Collider2D col;

  SpriteRenderer buttonSR;

  SoundManager soundM;

  void Start()
  {
    soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    soundM.bgmStop();

    pbn = -1;
    pbc = 105;

    GameObject.Find("Copyright").GetComponent<Text>().text = "(C) Example Games 2019-" + System.DateTime.Now.Year.ToString();

    FadeChange.isFadeIn = true;
  }

  void Update()
  {
    if (pbn == -1)
    {
      if (Input.GetMouseButtonDown(0))
      {
        tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // OverlapPoint returns a single collider at the point, so if colliders overlap, only that
        // one is checked.
        col = Physics2D.OverlapPoint(tp);

        if (col != null)
        {
          if (col.gameObject.tag == "Button_NewGame")
          {
            buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
            soundM.sePlay(1, 0.75f);
            pbn = 0;
          }
          else if (col.gameObject.tag == "Button_STest")
          {
            buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
            soundM.sePlay(1, 0.75f);
            pbn = 1;
          }
        }
      }
    }
    else
    {
      pbc--;

      if (pbc > 45)
      {
        // Over pbc 104 to 46 the button turns gray at 104, 94, …, 54 and white again at 99, 89, …,
        // 49, which makes six blinks.
        if ((pbc - 45) % 10 == 9)
        {
          buttonSR.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
        else if ((pbc - 45) % 10 == 4)
        {
          buttonSR.color = new Color(1f, 1f, 1f, 1f);
        }
      }
      else if (pbc == 45)
      {
        // The scene loads 45 frames later whether or not the fade has finished.
        FadeChange.isFadeOut = true;
      }
      else if (pbc <= 0)
      {
        DontDestroyOnLoad(GameObject.Find("SoundManager"));

        switch (pbn)
        {
          case 0:
            Application.LoadLevel("fsel");
            break;

          case 1:
            soundM.bgmStop();
            Application.LoadLevel("stest");
            break;
        }
      }
    }
  }
}

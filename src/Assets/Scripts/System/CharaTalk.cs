using UnityEngine;
using UnityEngine.UI;

public class CharaTalk : MonoBehaviour
{
  //会話中フラグ (文字を書き出している間 true)
  public bool talkf;

  //話者名と本文の描画先
  public Text nameText;
  public Text talkText;

  string talks;
  int talkc;

  //f が true なら1フレーム2文字ずつ書き出し, false なら一度に全部表示
  public void StartCT(string name, string text, bool f)
  {
    nameText.text = name;
    talks = text;

    if(f)
    {
      talkc = 0;
      talkText.text = string.Empty;
      talkf = true;
    }
    else
    {
      talkc = text.Length;
      talkText.text = text;
      talkf = false;
    }
  }

  void Update()
  {
    if(talkf)
    {
      talkc = Mathf.Min(talkc + 2, talks.Length);
      talkText.text = talks.Substring(0, talkc);

      if(talkc >= talks.Length)
      {
        talkf = false;
      }
    }
  }
}

/*
 * Fills the help screen's text box on start with a fixed explanation of the rules and controls,
 * built as one string with Unity rich-text color tags and EX_string heading helpers. Its back
 * button returns to the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ExplainControl : SceneControl {

    public Text m_TextExplain;

	// Use this for initialization
	void Start () {
        SetExplain();
    }


    //戻るボタンを押した場合
    public void ClickReturn()
    {
        Utility.LoadScene("Menu");
    }

    //ゲーム説明入力
    void SetExplain()
    {
        string text = "";

        text += "『ゆにてく』の説明をします。\n\n";
        // Headings are made blue and size 30 through the EX_string helpers. Body colors use inline
        // color tags, which the Text component renders.
        text += EX_string.Sized(EX_string.Colored("【ルール】", Color.blue, true), 30,true) + "\n";
        text += "ユニティちゃんがゴール（<color=lime>緑色</color>の所）に行ければクリアです。途中で落ちてしまうとゲームオーバーです。\n";
        text += "ゴールに行くためには<color=red>赤い</color>宝石を全て集めていなければいけません。赤い宝石がないステージの場合はゴールに行くだけでクリアになります。\n";
        text += "灰色の足場は一度乗ったら落ちてしまいます。黒色の足場は何度乗ってもその場にとどまります。\n";
        text += EX_string.Sized(EX_string.Colored("\n【操作説明】", Color.blue, true), 30, true) + "\n";
        text += "画面下部の方向キーでユニティちゃんが上下左右に歩きます。\n";
        text += "設定の連続移動をONにしておくと押しっぱなしで歩き続けます。連続移動をOFFにすると一歩ずつ進めます。\n\n";
        text += "画面上部をスワイプすると、ステージを移動させて見まわすことができます。\n\n";
        text += "カメラボタンを押すと、ゲームのスクリーンショットを撮りSNS等へ投稿することができます。ファイルの保存のためにアプリの権限でストレージが要求されます。\n\n";
        text += "虫眼鏡ボタンを押すと、カメラのズームが切り替わります。";

        m_TextExplain.text = text;


    }
}

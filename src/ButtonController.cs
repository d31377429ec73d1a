/*
 * Sets the action menu mode for a guess or a question and logs the matching menu line.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour
{
    //行動メニューのモード 1:しつもん 2:やくわりあて
    public int BranchMode;

    public void BranchOpenQuestion()
    {
        BranchMode = 1;
        Debug.Log("しつもん：札無しのキャラに「いちばん好きなのは？」");
    }

    public void BranchOpenUnmask()
    {
        BranchMode = 2;
        Debug.Log("やくわりあて：「あなたが [役割]！」");
    }
}

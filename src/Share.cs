/*
 * Opens the native share sheet through the NativePlugins binding with a challenge message carrying
 * UIManager's displayed score and a store link. It logs the share result when the sheet closes.
 * Start must find UIManager before sharing.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class Share : MonoBehaviour
{
    public UIManager UIM;
    // Start is called before the first frame update
    public void Start()
    {
        UIM = GameObject.Find("UIManager").GetComponent<UIManager>();
    }

    public void ShareBut()
    {
            ShareSheet();
    }

    public void ShareSheet()
    {
        // Create share sheet
        ShareSheet _shareSheet = new ShareSheet();
        _shareSheet.Text = "Challenging you to beat my High Score " + UIM.ScoreT.text + " in Mathematics. ";
		_shareSheet.URL = "https://play.google.com/store/apps/details?id=com.AlroRen.Mathematic_Challenge";

        // Show view
        NPBinding.Sharing.ShowView(_shareSheet, FinishSharing);
    }

    /// <summary>
    /// Receives the outcome when the share sheet closes; it is only written to the log.
    /// </summary>
    public void FinishSharing(eShareResult Result)
    {
        Debug.Log(Result);
    }
}

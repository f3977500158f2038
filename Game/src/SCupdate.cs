using UnityEngine;
using TMPro;

public class SCupdate : MonoBehaviour
{
    public GameObject ScreenPick;
    private ScreenPick screenpick;

    /// <summary>
    /// Looked up on every enable, so ScreenPick must carry a ScreenPick component.
    /// </summary>
    void OnEnable()
    {
        screenpick = this.ScreenPick.GetComponent<ScreenPick>();
        screenpick.Calagain();
    }//시네마 볼 때 항상 최신화. 영상물리비 등등
}

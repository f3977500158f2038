using System.Net;
using UnityEngine;

public partial class SettingPop
{
    /// <summary>
    /// The backup upload after a cloud load; on failure the load button is offered again.
    /// </summary>
    void OnFileUploadCompleted2(object sender, UploadFileCompletedEventArgs e)
    {
        if (e.Error == null)
        {
            Debug.Log("backup/" + sc.ID + ".es3");
        }
        else
        {
            Debug.Log("실패");
            Loadobject.interactable = true;
        }
    }
}

using UnityEngine;

/// <summary>
/// The one-time hint about mercenary skills on the team screen: shows its tutorial dialog and goes
/// away when the player confirms it.
/// </summary>
public class FLansSkillTutorial : MonoBehaviour
{
    public FUITutorialDialog dialog;
    /// <summary>The pop message the dialog shows.</summary>
    public int infoID;

    public void ShowTutorialDiag()
    {
        gameObject.SetActive(true);
        if (dialog == null)
        {
            dialog = GetComponentInChildren<FUITutorialDialog>();
        }
        if (dialog != null)
        {
            dialog.ShowDialog(infoID, Close);
        }
    }

    private void Close()
    {
        Destroy(gameObject);
    }
}

/*
 * Fills one row of a team damage list with a name, a total and a percentage, colored by local
 * player.
 */
using UnityEngine;

public class FInGameTeamPVEDamageItem : MonoBehaviour
{
    public UILabel txtPlayerName;
    public UILabel txtTotalDamage;
    public UILabel txtPercent;

    /// <summary>
    /// Unity color components run 0–1, so these give RGB 100, 152, 255 on a 0–255 scale.
    /// </summary>
    Color LocalPlayerColor = new Color(100f / 255f, 152f / 255f,255f / 255f);    
    Color NormalColor = Color.white;

    void Start()
    {

    }

    public void SetPlayerInfo(string playerName, int totalDamage, int percent, bool isLocalPlayer)
    {
        if (isLocalPlayer)
        {
            txtPlayerName.color = LocalPlayerColor;
            txtTotalDamage.color = LocalPlayerColor;
            txtPercent.color = LocalPlayerColor;
        }
        else
        {
            txtPlayerName.color = NormalColor;
            txtTotalDamage.color = NormalColor;
            txtPercent.color = NormalColor;
        }

        txtPlayerName.text = playerName;
        txtTotalDamage.text = totalDamage.ToString();
        // percent is shown as given, e.g. 37 becomes "37%".
        txtPercent.text = percent + "%";
    }
}

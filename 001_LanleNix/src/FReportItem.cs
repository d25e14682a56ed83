/*
 * One selectable report option: SetData stores its byte id, sets the label text if a label exists,
 * and unchecks the toggle.
 */
using UnityEngine;

public class FReportItem : MonoBehaviour {
    public UILabel contentLabel;
    public UIToggle toggle;
    public byte id;

    void Awake() { 
    
    }

    public void SetData(string content, byte id) {
        this.id = id;
        if (contentLabel) {
            contentLabel.text = content;
        }

        if (toggle) {
            toggle.value = false;
        }
    }
}

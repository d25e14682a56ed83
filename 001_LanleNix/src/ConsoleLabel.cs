/*
 * Unity component whose Start stores its UILabel in a static field, so the static print methods
 * need no instance.
 */
using UnityEngine;
 
public class ConsoleLabel : MonoBehaviour
{
    private static UILabel _label = null;
 
    void Start()
    {
        _label = this.GetComponent<UILabel>();
    }
 
    public static void Print(string msg)
    {
    }
 
    public static void PrintLine(string msg)
    {
        // The newline goes before the message, so each message starts on its own line.
        msg = "\n" + msg;
        Print(msg);
    }
}

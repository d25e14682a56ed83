/*
 * Serializable pair of a description label and a star sprite.
 */
using UnityEngine;

[System.Serializable]
public class TaskWin
{
    public UILabel desc;
    public UISprite star;
}

/*
 * Callback types for an indexed button click, and for a drop card with closeAll defaulting to
 * false.
 */
using UnityEngine;

public delegate void BUTTON_ONCLICK_INDEX(int index);
public delegate void DROPCARD_CALLBACK(bool isOpen, bool closeAll = false);

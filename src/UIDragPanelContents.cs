/*
 * Subclasses UIDragScrollView with no members, adding only its own component menu entry.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/DragPanel Contents (Unity4.6)")]
public class UIDragPanelContents : UIDragScrollView
{

}

/*
 * Subclasses UIScrollView with no members, allowing one per GameObject and adding a menu entry.
 */
using UnityEngine;


[DisallowMultipleComponent]
[AddComponentMenu("NGUI/Interaction/DragPanel (Unity4.6)")]
class UIDraggablePanel: UIScrollView
{
}

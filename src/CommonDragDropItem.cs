/*
 * Extends NGUI's UIDragDropItem so a drag can move to a copy. When cloneOnDrag is set,
 * StartDragging spawns a copy under the same parent, moves the active touch onto it and marks it
 * as the dragging clone, while the original stays in place. OnDragEnd ends only the drag owned by
 * the current touch.
 */
using UnityEngine;

/// <summary>
/// 重复定义NGUI的DragDrop,其实点击出来时就不应该是DragDrop状态，它不是拖拽对象
/// </summary>
public class CommonDragDropItem : UIDragDropItem
{
	protected override void OnDragDropStart()
	{
		base.OnDragDropStart();
		UIDragScrollView dragScrollView = GetComponent<UIDragScrollView>();
		if (dragScrollView)
		{
			// This runs after base.OnDragDropStart, so the enabled scroll view set here is what
			// remains once the drag starts.
			dragScrollView.enabled = true;
		}
	}

	public override void StartDragging()
	{
		if (!interactable)
			return;

		if (!mDragging)
		{
			if (cloneOnDrag)
			{

				mPressed = false;
				GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
				clone.transform.localPosition = transform.localPosition;
				clone.transform.localRotation = transform.localRotation;
				clone.transform.localScale = transform.localScale;

				// Copy the button's default color to the clone
				UIButtonColor bc = clone.GetComponent<UIButtonColor>();

				if (bc != null) bc.defaultColor = GetComponent<UIButtonColor>().defaultColor;

				// If we're pressing on this object, select the clone instead.
				if (mTouch != null && mTouch.pressed == gameObject)
				{
					mTouch.current = clone;
					mTouch.pressed = clone;
					mTouch.dragged = clone;
					mTouch.last = clone;
				}


				CommonDragDropItem item = clone.GetComponent<CommonDragDropItem>();
				// The clone takes over the touch, and the original's mTouch is cleared below, so
				// only the clone follows the ongoing drag.
				item.mTouch = mTouch;
				item.mPressed = true;
				item.mDragging = true;
				item.isCloneObj = true;
				item.Start();
				item.OnDragDropStart();
				item.orgGameObject = gameObject;
				if (UICamera.currentTouch == null) UICamera.currentTouch = mTouch;
				mTouch = null;
			}

			else
			{
				mDragging = true;
				OnDragDropStart();
			}
		}
	}

	protected override void OnDragEnd()
	{
		if (!interactable)
			return;

		// Drag-end events from any touch other than the one this item holds are ignored.
		if (!enabled || mTouch != UICamera.currentTouch)
			return;
		UICamera.Notify(gameObject, "OnPress", false);
		UICamera.Notify(gameObject, "OnHover", false);
		StopDragging(UICamera.hoveredObject);
	}
}

/*
 * Declares a panel type that adds nothing to BasePanel.
 */
using UnityEngine;
public class BuildShowPanel : BasePanel {
}

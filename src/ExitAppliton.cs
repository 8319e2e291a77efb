/*
 * Awake registers the dialog as the static instance and wires OK to quit the application and
 * cancel to clear the instance and destroy the dialog. OnDestroy clears the instance only while it
 * still points here.
 */
using UnityEngine;

/// <summary>
/// The exit dialog (Prefabs/Items/ExitDialog): OK quits, Cenal closes it.
/// </summary>
public class ExitAppliton : MonoBehaviour
{
    private static ExitAppliton instance;

    public UILabel contentLabel;

    public static ExitAppliton GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        ArenaPanel.Button(gameObject, "BtnOk").onClick = go => OnOk();
        ArenaPanel.Button(gameObject, "BtnCancel").onClick = go => Cenal();
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void OnOk()
    {
        Application.Quit();
    }

    public void Cenal()
    {
        instance = null;
        Destroy(gameObject);
    }
}

using UnityEngine;
 
/// <summary>
/// Copies the renderer's material into sharedMaterial once, then sets the named color every frame.
/// </summary>
public class ChangeColorProperty : MonoBehaviour {
    public string PropertyName;
    public Color value;
    // Use this for initialization
    void Start () {
		// Reading renderer.material creates a per-object copy; assigning it as shared makes later
		// sharedMaterial writes affect only this object.
		Material _material = renderer.material;
		renderer.sharedMaterial = _material; 
    }
     
    // Update is called once per frame
    void Update () {
            renderer.sharedMaterial.SetColor(PropertyName, value);
    }
}

/*
 * Tints the sprite with selectedColor while the selected object is active, otherwise defaultColor,
 * every frame.
 */
using UnityEngine;

public class ActiveColor : MonoBehaviour {
	
	public Color defaultColor;
	public Color selectedColor;
	public UISprite sprite;
	public GameObject selected;
	
	// Update is called once per frame
	void Update () {
		if(selected.activeSelf)
			sprite.color = selectedColor;
		else
			sprite.color = defaultColor;
	}
}

/*
 * UISprite subclass whose serialized sprite type starts as Sliced.
 */
using UnityEngine;

public class UISlicedSprite : UISprite {
	[SerializeField,HideInInspector] Type mType = Type.Sliced;
}

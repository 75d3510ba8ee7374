using UnityEngine;

[System.Serializable]
public enum objTypeNames
{
	/// <summary>
	/// Each name's position is its underlying integer value, so reordering changes stored values.
	/// </summary>
	Food, Kitchen, Appliance, Furniture, Electronics, Bedding, Games, Toy, Office, Toiletry, Trash, Clothing
}

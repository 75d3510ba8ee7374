/*
 * Serializable enum of twelve object categories, from Food at 0 to Clothing at 11.
 */
using UnityEngine;

[System.Serializable]
public enum objTypeNames
{
	Food, Kitchen, Appliance, Furniture, Electronics, Bedding, Games, Toy, Office, Toiletry, Trash, Clothing
}

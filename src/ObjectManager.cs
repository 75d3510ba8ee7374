using UnityEngine;

public static class ObjectManager {

	// Type is used for point values and elements that are not relevant to this stuff anymore
	// Name is object internal name used for finding points, searching for hash, etc.
	[System.NonSerialized]
	public static string[] objTypeList = new string[] {"Food", "Kitchen", "Appliance", "Furniture", "Electronics", "Bedding", "Games", "Toy", "Office", "Toiletry", "Trash", "Clothing"};

	[System.NonSerialized]
	public static string[] objectNameList = new string[] {"Alarm Clock", "Book"};
}

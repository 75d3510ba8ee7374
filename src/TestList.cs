using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Keeps two parallel lists where the same index pairs a label with its remaining seconds, so every
/// add and remove must touch both.
/// </summary>
[System.Serializable]
public class TestList : MonoBehaviour  {

	public  List<string> OMGlist = new List<string>();
	public  List<float> timeList = new List<float>();
	
	public virtual void Start()
	{
		Time.timeScale = 1;

		for (int i=1; i<=5; i++)
		{
			string newString = "String "+i;
			
			// Adding a new element to a List is easy, add(element)
			OMGlist.Add(newString);
			
			// Gives timers of 5, 10, 15, 20 and 25 seconds for the five labels.
			timeList.Add(i*5);
			
			Debug.Log("Adding "+OMGlist[i-1]+" with a timer of "+timeList[i-1]+" sec.");
		}
		
	}
	
	
	public virtual void Update () 
	{
		for (int i=0; i<timeList.Count; i++)
		{
			// Already expired entries are skipped; they are removed in the loop below this same
			// frame.
			if (timeList[i] > 0)
				timeList[i] = timeList[i] - Time.deltaTime;
		}
		
		//Counts backwards, so we do not mess up the index for the next element of the List.
		for(int i=timeList.Count-1; i>=0; i--)
		{
			// Removing from the end keeps lower indices valid for both lists.
			if (timeList[i] <= 0)
			{
				Debug.Log("Done! Removing "+OMGlist[i]);
				
				// here we remove the elements
				timeList.RemoveAt(i);
				OMGlist.RemoveAt(i);
			}
		}
		
		
		// Adding a new string to the list
		if (Input.GetKeyDown(KeyCode.A))
		{
			// Adding another element to a list requires us to add to both lists so they will share the same index
			OMGlist.Add ("String A");
			timeList.Add(10);
			
			Debug.Log("Adding a new string with a time of 10.");
		}
		
		
	
		
		// Logs every frame while both lists stay empty.
		if (timeList.Count == 0)
			Debug.Log("List is empty! TimeList: "+timeList.Count+", OMG: "+OMGlist.Count);

	
	}
	
	// This function will print a list
	public virtual void PrintList()
	{
		for (int i=0; i<OMGlist.Count;i++)
			Debug.Log(OMGlist[i]+" at index "+i);
	}

}

/*
 * Plain class with no state, whose private Start and Update are empty.
 */
using UnityEngine;



namespace SeldeRa.InsightAR
{
public class InsightARLightData

{
	void Start () 
	{
	}
	
	void Update () 
	{
	}
}

}

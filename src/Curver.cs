/*
 * Turns an array of control points into evenly sampled points along one Bézier curve, found by
 * repeatedly interpolating neighbouring points; only the first and last inputs lie on it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Curver : MonoBehaviour {
	public static Vector3[] MakeSmoothCurve( Vector3[] arrayToCurve, float smoothness)
	{
		List<Vector3> pointList;
		List<Vector3> curvedPoints;
		int points = 0;
		int curvedLength = 0;
		
		if(smoothness < 1.0f) smoothness = 1.0f;
		
		points = arrayToCurve.Length;
		// Three points at smoothness 2 give 5, so the loop takes six samples at t = 0, 0.2 ... 1.
		curvedLength = points * Mathf.RoundToInt(smoothness) - 1;
		curvedPoints = new List<Vector3>(curvedLength);
		
		float t = 0.0f;
		for(int i = 0;i < curvedLength+1; i++)
		{
			t = Mathf.InverseLerp(0.0f, curvedLength, i);
			pointList = new List<Vector3>(arrayToCurve);
			for(int j = points - 1; j > 0; j--)
			{
				for(int k = 0; k < j; k++)
				{
					pointList[k] = (1-t)*pointList[k] + t*pointList[k+1];
				}
			}
			
			curvedPoints.Add( pointList[0] );
		}
		
		return(curvedPoints.ToArray());
	}
}

/*
 * Moves GameObjects with iTween, either straight to a target or along a four-point curved path
 * built by Path. The two FollowTarget overloads choose the motion from MovePath. Path supplies the
 * curve points: start, two humps, end.
 */
using UnityEngine;
using System.Collections.Generic;

public class PerabolicPath
{
	public static void FollowTarget(GameObject obj , MovePath customPath , Vector3 TargetPosition , float TimeToTravel , Vector3 scale , Transform parent , float delay = 0)
	{
		switch (customPath) 
		{
		case MovePath.Linear:
			
			iTween.MoveTo(obj , iTween.Hash("position" , TargetPosition , "time" , TimeToTravel , "delay" , delay));
			
			break;

		case MovePath.Perabolic:
			// Longer trips take longer: a distance of 10 adds 0.3 seconds.
			TimeToTravel += Vector3.Distance(obj.transform.position , TargetPosition) * 0.03f;
			// Scales the object to 1 during the last 0.3 seconds of the move, because the scale
			// tween's delay ends 0.3 seconds before the move does.
			iTween.ScaleTo(obj , iTween.Hash("delay" , delay + TimeToTravel - 0.3f ,"x" , 1 ,"y" , 1 ,"time" , 0.3f ));
			iTween.MoveTo(obj , iTween.Hash(
			                                "path" , Path(obj.transform.position , TargetPosition, Random.Range(0, 2)),
			                                "time" , TimeToTravel ,
			                                "delay" , delay ,
			                                "easetype" , iTween.EaseType.linear ,
			                                "movetopath" , false ,
			                                "oncompletetarget" , JMFUtils.gm.gameObject ,
			                                "oncomplete" , "EndTweeen"  ,
			                                "oncompleteparams" , obj
			                                ));
			break;
		}
	}
	
	public static void FollowTarget(GameObject obj , MovePath customPath , Vector3 currentPos , Vector3 TargetPosition , float TimeToTravel)
	{
		switch (customPath) 
		{
		case MovePath.Linear:
			
			iTween.MoveTo(obj , iTween.Hash("position" , TargetPosition , "time" , TimeToTravel));
			
			break;
			
		case MovePath.Perabolic:
			
			// Uses the caller's currentPos and keeps z, and islocal makes the path points local
			// coordinates.
			iTween.MoveTo(obj , iTween.Hash("path" , Path(currentPos , TargetPosition, Random.Range(0, 2) , false ), "time" , TimeToTravel , "movetopath" , false , "islocal" , true ));
			
			break;
		}
	}
	
	/// <summary>
	/// Returns start, two hump points and target; leftToRight chooses which side of the target the
	/// second hump sits on.
	/// </summary>
	public static Vector3[] Path (Vector3 initialPos , Vector3 targetPos, int leftToRight , bool ChangeZ = true)
	{
		List<Vector3> pathPoints = new List<Vector3>();
		if(ChangeZ)
		{
			initialPos.z = -15;
			targetPos.z = -1;
		}
		pathPoints.Add(initialPos);
		
		Vector3 hump = Vector3.zero;
		//Right
		if(initialPos.x>0)
		{
			// This simplifies to a fixed x: 7 when the start is right of zero, otherwise -8.
			hump.x =  initialPos.x + (7f - initialPos.x); 
		}
		else   //LEft
		{
			hump.x =  initialPos.x - (8f + initialPos.x); 
		}
		// For a start at y 0 and a target at y 8, the humps sit at y 2 and y 6.
		float distance = targetPos.y - initialPos.y;
		hump.y = initialPos.y + distance/4; // 4 represents how many points on the perabolic
		// With ChangeZ, start z is -15 and target z is -1, so both humps use -15.
		hump.z = Mathf.Min(initialPos.z,targetPos.z);
		pathPoints.Add(hump);


		hump = Vector3.zero;
		if(leftToRight == 1)
		{
			hump.x = targetPos.x - 1.5f;
		}
		else
		{
			hump.x = targetPos.x + 1.5f;
		}

		hump.y = initialPos.y + distance*3/4;
		hump.z = Mathf.Min(initialPos.z, targetPos.z );
		pathPoints.Add(hump);
		
		pathPoints.Add(targetPos);
		return (pathPoints.ToArray());
	}
}

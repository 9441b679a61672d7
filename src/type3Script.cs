/*
 * Start records the centre x and a base y 0.9 below the object. It then starts two separate Invoke
 * chains: one pulses MGIcon between 0.7 and full scale every 0.5 s, and the other moves the sparks
 * through moveTo1 to moveTo4. sparkMoveSpeed is set before moveTo1 runs because each step uses it
 * for both the tween time and the next delay.
 */
using UnityEngine;

/// <summary>
/// Pulses the icon and sends two sparks around a rectangle about this object, in opposite
/// directions.
/// </summary>
public class type3Script : MonoBehaviour {
	public GameObject type3Spark1;
	public GameObject type3Spark2;
	public GameObject MGIcon;
	float sparkMoveSpeed;

	float posX,posY;
	// Use this for initialization
	void Start () {
	
		posX = transform.position.x;
		posY = transform.position.y-0.9f;
		print ("pos::" + posX+"::"+posY);
		scaleOut();
		sparkMoveSpeed = 1.0f;
		moveTo1();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void scaleIn(){
		Invoke("scaleOut",0.5f);
		iTween.ScaleTo(MGIcon,iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
	public void scaleOut(){
		Invoke("scaleIn",0.5f);
		iTween.ScaleTo(MGIcon,iTween.Hash("x",0.7f,"y",0.7f,"time",0.5f,"easetype",iTween.EaseType.linear));

	}
	/// <summary>
	/// At speed 1 one lap takes 3 s, made of two 1 s side legs and two 0.5 s vertical legs. Spark1
	/// goes to posX-1.18 while spark2 goes to posX+1.13.
	/// </summary>
	public void moveTo1(){
		Invoke("moveTo2",sparkMoveSpeed);
		iTween.MoveTo(type3Spark1,iTween.Hash("x",posX-1.18f,"time",sparkMoveSpeed,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(type3Spark2,iTween.Hash("x",posX+1.13f,"time",sparkMoveSpeed,"easetype",iTween.EaseType.linear));
	}
	/// <summary>
	/// Both sparks drop to posY+0.48, which is 0.42 below the object.
	/// </summary>
	public void moveTo2(){
		Invoke("moveTo3",sparkMoveSpeed/2);
		iTween.MoveTo(type3Spark1,iTween.Hash("y",posY+0.48f,"time",sparkMoveSpeed/2,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(type3Spark2,iTween.Hash("y",posY+0.48f,"time",sparkMoveSpeed/2,"easetype",iTween.EaseType.linear));
	}
	/// <summary>
	/// Each spark crosses to the side the other one started from.
	/// </summary>
	public void moveTo3(){
		Invoke("moveTo4",sparkMoveSpeed);
		iTween.MoveTo(type3Spark1,iTween.Hash("x",posX+1.13f,"time",sparkMoveSpeed,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(type3Spark2,iTween.Hash("x",posX-1.18f,"time",sparkMoveSpeed,"easetype",iTween.EaseType.linear));
	}
	/// <summary>
	/// Both sparks rise to posY+1.25, which is 0.35 above the object, and then moveTo1 starts the
	/// next lap.
	/// </summary>
	public void moveTo4(){
		Invoke("moveTo1",sparkMoveSpeed/2);
		iTween.MoveTo(type3Spark1,iTween.Hash("y",posY+1.25f,"time",sparkMoveSpeed/2,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(type3Spark2,iTween.Hash("y",posY+1.25f,"time",sparkMoveSpeed/2,"easetype",iTween.EaseType.linear));
	}
}

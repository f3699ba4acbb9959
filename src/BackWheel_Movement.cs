/*
 * Drives the rear wheel's hinge motor on each physics step from StaticVariables.isSpeed: "t" and
 * "f" run it at 1000 * π ≈ 3141.6 with opposite signs and torque capped at 20, and any other value
 * sets speed 0 with StaticVariables.breakTorque as the holding torque.
 */
using UnityEngine;

public class BackWheel_Movement : MonoBehaviour {
	private float bodyController;
	private float motorSpeed=1000;
	private bool runOnce=false;
    public static float bodyTorque=20;
	
	void FixedUpdate () {
		if(StaticVariables.isSpeed=="t"){
			HingeJoint2D joint =  GetComponent<HingeJoint2D>();
			// JointMotor2D is a struct, so the copy is edited and then assigned back to
			// joint.motor; without that assignment the change would not reach the joint.
			JointMotor2D motor =joint.motor;
			motor.motorSpeed=motorSpeed*Mathf.PI*-1;
			motor.maxMotorTorque=20;
			joint.motor=motor;
		}else if(StaticVariables.isSpeed=="f"){
			HingeJoint2D joint =  GetComponent<HingeJoint2D>();
			JointMotor2D motor=joint.motor;
			motor.motorSpeed=motorSpeed*Mathf.PI*1;
			motor.maxMotorTorque=20;
			joint.motor=motor;
		}else{
			HingeJoint2D joint =  GetComponent<HingeJoint2D>();
			JointMotor2D motor =joint.motor;
			motor.motorSpeed=motorSpeed*Mathf.PI*0;
			motor.maxMotorTorque=StaticVariables.breakTorque;
			joint.motor=motor;
		}
	}
}

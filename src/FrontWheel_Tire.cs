/*
 * Drives the front wheel's hinge motor on each physics step from StaticVariables.isSpeed: "t" and
 * "f" run it at 800 * π ≈ 2513.3 with opposite signs and torque capped at 20, and any other value
 * sets speed 0 with StaticVariables.breakTorque as the holding torque.
 */
using UnityEngine;

public class FrontWheel_Tire : MonoBehaviour {
	private float bodyController;
	private float motorSpeed=800;
	private bool runOnce=false;
	
	void FixedUpdate () {
		if(StaticVariables.isSpeed=="t"){
			HingeJoint2D joint =  GetComponent<HingeJoint2D>();
			// JointMotor2D is a struct, so the edited copy must be assigned back to joint.motor to
			// take effect.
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

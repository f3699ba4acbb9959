using UnityEngine;
using Xunit;

// The game keeps static state, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {

	[Fact]
	public void Ride_wheels_follow_isSpeed() {
		var bike = new GameObject("bike");
		var front = bike.AddComponent<HingeJoint2D>();
		bike.AddComponent<FrontWheel_Tire>();
		var back = new GameObject("back");
		var rear = back.AddComponent<HingeJoint2D>();
		back.AddComponent<BackWheel_Movement>();
		StaticVariables.isSpeed = "t";
		Engine.Frame();
		Assert.Equal((-800 * Mathf.PI, -1000 * Mathf.PI, 20f), (front.motor.motorSpeed, rear.motor.motorSpeed, rear.motor.maxMotorTorque));
		StaticVariables.isSpeed = "f";
		Engine.Frame();
		Assert.Equal((800 * Mathf.PI, 1000 * Mathf.PI), (front.motor.motorSpeed, rear.motor.motorSpeed));
		StaticVariables.isSpeed = "s";
		Engine.Frame();
		Assert.Equal((0f, StaticVariables.breakTorque), (front.motor.motorSpeed, front.motor.maxMotorTorque));
	}
}

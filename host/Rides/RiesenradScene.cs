/*
 * The Ferris wheel's scene: the wheel on its arm motor with four gondolas hanging on free hinges
 * about its axis, the queue (people walking from the queue's start to its end, seated in the lowest
 * gondola on a temporary stop), its compact bar and panel, and the parts every ride scene has.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RiesenradScene {
	public static void Build() {
		RiesenradRideController ride = SceneKit.Add<RiesenradRideController>("RiesenradRideController");
		ride.hauptMotorController = SceneKit.Motor<ArmController>("wheel", ride.transform, Vector3.forward, 20);
		QueuePeopleController queue = SceneKit.Add<QueuePeopleController>("QueuePeopleController");
		queue.gondolas = new List<Transform>();
		for (int i = 0; i < 4; i++) {
			Transform g = SceneKit.Obj("gondola" + i, ride.hauptMotorController.transform).transform;
			g.localPosition = Quaternion.Euler(0, 0, 90 * i) * new Vector3(0, -10, 0);
			g.gameObject.AddComponent<Rigidbody>();
			HingeJoint hinge = g.gameObject.AddComponent<HingeJoint>();
			hinge.axis = Vector3.forward;
			// A light bearing: the gondola hangs while the wheel turns slowly round it.
			hinge.spring = new JointSpring { damper = 0.5f };
			queue.gondolas.Add(g);
		}
		queue.queuePoints = new[] { SceneKit.Obj("queueStart", queue.transform).transform, SceneKit.Obj("End", queue.transform).transform };
		queue.queuePoints[0].position = new Vector3(-10, -10, 0);
		queue.queuePoints[1].position = new Vector3(-2, -10, 0);
		queue.queuePoints[1].gameObject.AddComponent<BoxCollider>();
		queue.standingPeoplePrefabs = new QueuePerson[2];
		queue.sittingPeoplePrefabs = new Transform[2];
		for (int i = 0; i < 2; i++) {
			GameObject p = SceneKit.Obj("person" + i);
			p.tag = "Person";
			p.AddComponent<Animation>();
			p.AddComponent<Rigidbody>();
			p.AddComponent<BoxCollider>();
			queue.standingPeoplePrefabs[i] = UnityPlayer.Prefab(p.AddComponent<QueuePerson>());
			queue.sittingPeoplePrefabs[i] = UnityPlayer.Prefab(SceneKit.Obj("seated" + i).transform);
		}

		RiesenradCompactGUI compact = SceneKit.Add<RiesenradCompactGUI>("RiesenradCompactGUI");
		RiesenradPanelGUI panel = SceneKit.Add<RiesenradPanelGUI>("RiesenradPanelGUI");
		SceneKit.RideCommon(ride, compact, panel, 0, 0, 1, 1);
		compact.lauflichtSlider.states = new[] { "running_lights_all", "running_lights_inner_circle", "running_lights_outer_circle" };
	}
}

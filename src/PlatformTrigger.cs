using UnityEngine;

//the trigger around the test platform: a shoulder that enters it has left the platform, and the test ends
public class PlatformTrigger : MonoBehaviour {
	Transform body;
	Transform shoulder;
	Vector3 standPos;
	
	void OnEnable() {
		body = GameObject.Find("/Body").transform;
		shoulder = body.Find("Shoulder");
		standPos = shoulder.position;
	}
	
	void OnTriggerEnter(Collider other) {
		if(!enabled || !other.GetComponent<ShoulderObj>())
			return;
		enabled = false;
		shoulder.rigidbody.velocity = Vector3.zero;
		body.position += standPos - shoulder.position;
		MainUI mainUI = GameObject.Find("/Main Camera").GetComponent<MainUI>();
		mainUI.toolbarInt = MainUI.State.Structure;
		mainUI.enabled = true;
	}
}

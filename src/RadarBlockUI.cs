/*
 * Provides a radius window for a radar block's child object named "Sphere". A 1–5 slider sets a
 * uniform scale read from the x axis. The sphere's renderer is shown only while this component is
 * enabled.
 */
using UnityEngine;

public class RadarBlockUI : BlockUI {
	Transform sphere;
	public Rect[] rects2 = new Rect[2];
	protected override void Awake()
	{
		base.Awake();
		// A block without a child named "Sphere" leaves this null, and the later uses would throw.
		sphere = block.transform.Find("Sphere");
		windowRect = new Rect(432,648,257,78);
		rects2[0] = new Rect(9,26,94,34);
		rects2[1] = new Rect(90,36,156,34);
	}
	protected override void WindowFunction(int windowID)
	{
		GUI.Label(rects2[0],"半径");
		float v = GUI.HorizontalSlider(rects2[1],sphere.localScale.x,1,5);
		if (v != sphere.localScale.x)
		{
			sphere.localScale = Vector3.one * v;
		}
		GUI.DragWindow();
	}
	void OnEnable()
	{
		sphere.GetComponent<MeshRenderer>().enabled = true;
	}
	void OnDisable()
	{
		sphere.GetComponent<MeshRenderer>().enabled = false;
	}
}

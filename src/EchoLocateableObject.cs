/*
 * Keeps the largest strength passed to Lerp during a frame, then LateUpdate writes it to the
 * material's _Lerp and resets it to zero.
 */
using UnityEngine;

public class EchoLocateableObject : MonoBehaviour {
	private Renderer renderer;
	private int lerpPropID;
	private float lerp = 0f;

	// Use this for initialization
	void Start ()
	{
		renderer = GetComponent<Renderer>();
		lerpPropID = Shader.PropertyToID("_Lerp");
	}

	public void Lerp(float l)
	{
		lerp = Mathf.Max(l, lerp);
	}

	void LateUpdate()
	{
		renderer.material.SetFloat(lerpPropID, lerp);
		lerp = 0f;
	}
}

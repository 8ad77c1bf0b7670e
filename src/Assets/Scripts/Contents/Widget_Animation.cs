using UnityEngine;

public class Widget_Animation : MonoBehaviour {

	UIWidget _wid;

	[Range(0.0f, 1.0f)]
	public float value;

	float stand;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		_wid = this.gameObject.GetComponent<UIWidget>();
		_wid.alpha = value;
	}
}

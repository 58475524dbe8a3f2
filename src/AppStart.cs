using UnityEngine;

public class AppStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Tracking.InitTraking();
        Tracking.StartTraking();
        PurchaseUtil.Instance.InitUnibill();
        Application.targetFrameRate = 60;
        // "Menu" must be a scene included in the build.
        Application.LoadLevel("Menu");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

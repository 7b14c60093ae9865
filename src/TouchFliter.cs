/*
 * Installs a global touch filter that drops every touch while canTouch is false, and any touch
 * whose ray from the second camera hits layer 8 within 100 units.
 */
using UnityEngine;

public class TouchFliter : MonoBehaviour {
	
	Camera cam;
	public bool canTouch = false;
	
	void Start() {
		FingerGestures.GlobalTouchFilter = this.MyGlobalTouchFilter;
		cam = Camera.allCameras[1];
	}
	
	bool MyGlobalTouchFilter(int fingerIndex, Vector2 position) {
		if (IsUIRegion(position) || !canTouch) {
            return false; // ignore gestures that start above the UI camera
        }
		return true;
	}	
	
	bool IsUIRegion(Vector2 pos) {
	    Ray ray = cam.ScreenPointToRay(pos);

	    RaycastHit hit;
	    int mask = 1 << 8;
	    if (Physics.Raycast(ray, out hit, 100f, mask)) {
	    	return true;	
	    } else {
	    	return false;
	    }
	}
	
}

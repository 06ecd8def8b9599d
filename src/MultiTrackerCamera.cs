using UnityEngine;


public class MultiTrackerCamera : MonoBehaviour
{

public Transform playerOneTransform;

public Transform playerTwoTransform;

private Camera camera;
public float minHeight = 10f;
public float margin = 10f;
[Range(0f,1f)]
public float lerpAmount =   0.1f;

void Start ()
{
    camera = GetComponent<Camera>();
}

void FixedUpdate ()
{
    // Midpoint between the two players.
    Vector3 centerPoint = Vector3.Lerp(playerOneTransform.position, playerTwoTransform.position, 0.5f);

    Bounds b = new Bounds(playerOneTransform.position, Vector3.zero);
    b.Encapsulate(playerTwoTransform.position);
    // Expand grows the size, so each side moves out by half of margin.
    b.Expand(margin);

    // Calculate the necessary height based on the vertical field-of-view and the bounds dimensions
    var floorHeightVertical = b.extents.z / Mathf.Tan(camera.fov * Mathf.Deg2Rad * 0.5f) + centerPoint.y;

    // Same calculation for the horizontal field-of-view to make sure we don't exceed it
    float hFov = HFov();
    var floorHeightHorizontal = b.extents.x / Mathf.Tan(hFov * Mathf.Deg2Rad * 0.5f) + centerPoint.y;

    // Final camera position
    centerPoint.y = Mathf.Max(floorHeightVertical, floorHeightHorizontal, minHeight);
    // Covers lerpAmount of the remaining distance each physics step, e.g. 0.1 closes 10% of the
    // gap per step.
    transform.position = Vector3.Lerp(transform.position, centerPoint, lerpAmount);

}

float HFov()
{
    // Calculate the horizontal field-of-view. Vertical FOV is stored in camera.fov
    float vFov = camera.fov * Mathf.Deg2Rad;
    // e.g. a 60 degree vertical FOV at 16:9 gives about 91 degrees horizontally.
    float hFov = 2 * Mathf.Atan( Mathf.Tan( vFov / 2 ) * camera.aspect);
    return Mathf.Rad2Deg * hFov;
}

}

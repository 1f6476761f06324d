using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class WhaleAI : MonoBehaviour {

    public AnimationClip swimAnimation;
    public Transform swimAroundPoint;
    public float swimRadius;
    public float swimSpeed = 10;
    public float turnSpeed = 5;
    private float swimAngle;
    protected Vector3 targetSwimPoint;
    private const float AngleStep = 20;
    void OnEnable() {
        // Determine the target destination.
        DetectClosestSwimPoint(transform.position);
    }

    void DetectClosestSwimPoint(Vector3 self) {
        Vector3 basepos = swimAroundPoint.position;
        // Get horizontal distance of this fish from the basepoint.
        float dist = Mathf.Sqrt(Mathf.Pow(self.x - basepos.x, 2) + Mathf.Pow(self.z - basepos.z, 2));
        // Check if there is a closest position on the edge of swim region to this fish.
        targetSwimPoint.x = basepos.x + swimRadius * ((self.x - basepos.x) / dist);
        targetSwimPoint.y = swimAroundPoint.position.y; // Assign base's fixed Y (depth).
        targetSwimPoint.z = basepos.z + swimRadius * ((self.z - basepos.z) / dist);
        // Calculate the angle from the base to the new target point.
        swimAngle = Mathf.Atan2(targetSwimPoint.z - basepos.z, targetSwimPoint.x - basepos.x) * Mathf.Rad2Deg;
    }

    void FindNextSwimPoint() {
        // Simply rotate the target angle.
        swimAngle += 18;

        // Determine the next target point
        Vector3 basepos = swimAroundPoint.position;
        targetSwimPoint.x = basepos.x + swimRadius * Mathf.Cos(Mathf.Deg2Rad * swimAngle);
        targetSwimPoint.z = basepos.z + swimRadius * Mathf.Sin(Mathf.Deg2Rad * swimAngle);
    }

    void FixedUpdate() {
        Vector3 targetPos = targetSwimPoint;

        Vector3 wantDir = (targetPos - transform.position).normalized;
        // Flattening after normalising makes wantDir shorter than one when there is a height gap;
        // LookRotation still works from its direction alone.
        wantDir.y = 0;

        float distance = Vector3.Distance(transform.position, targetPos);
        // The arrival distance is the same number as the speed, so a faster whale moves to its
        // next point from further away.
        if (distance <= swimSpeed) {
            FindNextSwimPoint();
        }

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(wantDir), Time.fixedDeltaTime * turnSpeed);
        // Forward motion is half of swimSpeed per second.
        transform.position += transform.forward * swimSpeed * Time.fixedDeltaTime / 2;
    }

    void OnDrawGizmos() {
        if (swimAroundPoint != null) {
            Gizmos.color = Color.green;
            // Visualise radius of this fish in world scene editor view.
            Vector3 pos, start;
            // Minus Vector3.left is the +X point, where the loop at angle zero also starts.
            Vector3 firstPoint = swimAroundPoint.position - Vector3.left * swimRadius;
            start = firstPoint;
            for (float f = 0; f <= (Mathf.PI * 2); f += (Mathf.PI / 10)) {
                pos = swimAroundPoint.position + new Vector3(Mathf.Cos(f) * swimRadius, 0, Mathf.Sin(f) * swimRadius);
                Gizmos.DrawLine(start, pos);
                start = pos;
            }
            Gizmos.DrawLine(start, firstPoint);
        }
        // This fish's target point.
        if (targetSwimPoint != Vector3.zero) {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, targetSwimPoint);
        }
    }
}

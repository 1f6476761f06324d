/*
 * Each frame, picks one not-yet-activated ScoringObject within range ahead of this object, so that
 * Activate can trigger it on a player action. Update rebuilds the choice from scratch, and
 * canActivate reports whether one was found. OnDrawGizmos repeats the same search to show it in
 * the editor.
 */
using UnityEngine;

public class ScoringObjectActivator : MonoBehaviour {
    public LayerMask layerMask;
    private ScoringObject activeObject;
    public float activationRange = 3.0f;
    /// <summary>
    /// Minimum dot product between forward and the level direction to a target; with a level
    /// forward, 0.5 accepts targets up to 60 degrees to either side.
    /// </summary>
    public float activationHeading = 0.5f;

    public void Activate() {
        if (activeObject != null && !activeObject.activated) {
            activeObject.ActivateScoringObject(gameObject, activeObject.transform.position);
        }
    }

    void Update () {
        // Cleared first, so a target that left range or became activated is dropped.
        activeObject = null;
        Vector3 position = collider.bounds.center;

        Collider[] contacts = Physics.OverlapSphere(position, activationRange, layerMask);
        if (contacts != null && contacts.Length > 0) {
            foreach (Collider c in contacts) {
                // Taking the target's height makes the direction level, so objects above or below
                // are judged only by their horizontal bearing.
                position.y = c.transform.position.y;

                if (Vector3.Dot((c.transform.position - position).normalized, transform.forward) < activationHeading) {
                    continue;
                }

                activeObject = c.transform.GetComponent<ScoringObject>();
                // The first candidate in OverlapSphere order is kept, not the nearest; an already
                // activated one is discarded and the search goes on.
                if (activeObject != null && !activeObject.activated) {
                    break;
                } else {
                    activeObject = null;
                }

            }
        }
    }

    public bool canActivate {
        get {
            return activeObject != null;
        }
    }

    void OnDrawGizmos() {
        if (activeObject != null) {
            Gizmos.color = Color.cyan;
            Gizmos.DrawSphere(activeObject.transform.position, 1);
        }

        Vector3 position = collider.bounds.center;

        Collider[] contacts = Physics.OverlapSphere(position, activationRange, layerMask);
        if (contacts != null && contacts.Length > 0) {
            foreach (Collider c in contacts) {
                if (c.transform.GetComponent<ScoringObject>() == false) continue;
                
                position.y = c.transform.position.y;

                float dot = Vector3.Dot((c.transform.position - position).normalized, transform.forward);

                // Targets outside the heading get a darker green line.
                Gizmos.color = dot < activationHeading ? Color.gray * Color.green : Color.green;
                Gizmos.DrawLine(position, c.transform.position);
                Gizmos.DrawCube(c.transform.position, Vector3.one * 0.2f);
            }
        }
    }
}

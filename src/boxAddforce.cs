/*
 * Each time this object is enabled, pushes every Rigidbody found within radius away from this
 * object's position, with an upward modifier of 3.
 */
using UnityEngine;

public class boxAddforce : MonoBehaviour
{
    public float power = 5;
    public float radius = 3;
    void OnEnable()
    {
        explosion();
    }
    void explosion()
    {
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hit in colliders)
        {
            // Colliders without a Rigidbody are skipped; a body with several colliders in range
            // gets the force once per collider.
            Rigidbody rb = hit.GetComponent<Rigidbody>();

            if (rb != null)
                rb.AddExplosionForce(power, explosionPos, radius, 3f);
        }
    }
}

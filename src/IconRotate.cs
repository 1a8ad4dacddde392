/*
 * Spins the object around the world up axis through its own position at rotatePower degrees per
 * second, independent of frame rate.
 */
using UnityEngine;

public class IconRotate : MonoBehaviour
{
    [SerializeField] private float rotatePower;
    void Update()
    {
        transform.RotateAround(transform.position, Vector3.up, Time.deltaTime * rotatePower);
    }
}

using UnityEngine;

/// <summary>
/// Walks the dog along its path while DogControl lets it and no solid collider stops it.
/// </summary>
public class ObstacleDogControl : MonoBehaviour
{
    public Spline spline = null;
    /// <summary>
    /// The share of the path walked each second.
    /// </summary>
    public float speed = 0.1f;
    public bool inWalking = false;
    /// <summary>
    /// How many solid colliders overlap the dog, counted by DogControl.
    /// </summary>
    public int stopMoving = 0;
    public AudioSource barkSound = null;

    private float param = 0;

    void Update()
    {
        if (inWalking && stopMoving == 0)
        {
            param += speed * Time.deltaTime;
            if (param > 1)
            {
                // Starts over at the beginning after the end.
                param -= 1;
            }
            transform.position = spline.GetPositionOnSpline(param);
        }
    }
}

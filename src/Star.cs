/*
 * A collectable that fires starCollected once when an object tagged "Ball" enters its trigger,
 * then destroys itself. LevelHandler subscribes to add score.
 */
using UnityEngine;

public class Star : MonoBehaviour 
{
    public delegate void StarCollectedDelegate();

    public StarCollectedDelegate starCollected;
    
    private bool collected = false;
    private PackedSprite sprite;
    
    public void OnTriggerEnter(Collider col)
    {
        // Destroy takes effect at the end of the frame, so the collected flag stops a second
        // trigger in the same frame from firing twice.
        if (col.tag == "Ball" && collected == false)
        {
            collected = true;
            Collected();

            if (starCollected != null)
            {
                starCollected();
            }
        }
    }

    private void Collected()
    {
        // The callback below still runs, since the object is only removed at the end of the frame.
        Destroy(this.gameObject);
    }

    private void Reset()
    {
        sprite.Hide(false);
        this.collider.enabled = true;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawIcon(this.transform.position, "star.png");
    }
}

/*
 * Moves a taxi along a wire, carrying the mop. When the object named Mop enters, its physics
 * becomes kinematic, its sprite is hidden, and the taxi travels in direction at 10 units per
 * second, copying its position onto the mop each physics step. Reaching an object named
 * WireTopPost stops the taxi, releases the mop with a Jumping message, and disables the taxi
 * collider. Three seconds later EnableCollider reverses the direction and parks the taxi 3 units
 * back from that post, so the next ride goes the other way. A restart status returns it to its
 * start.
 */
using UnityEngine;

public enum Direction { Up, Down, Left, Right };

public class WiredTaxiScript : MonoBehaviour {
    public Direction direction;

    private bool isMoving;
    /// <summary>
    /// Captured in Start and restored by SetRestart.
    /// </summary>
    private Vector3 startPosition;
    private Direction startDirection;
    private GameObject taxiEmpty;
    private GameObject taxiFull;
    private GameObject mop;
    private Collider2D currentPost;

    void Start() {
        startPosition = transform.localPosition;
        startDirection = direction;
        isMoving = false;
        taxiEmpty = transform.FindChild("Empty").gameObject;
        taxiFull = transform.FindChild("Full").gameObject;
        taxiFull.GetComponent<Renderer>().enabled = false;
    }

    void Update() {
        switch (MissionManagerScript.missionStatus) {
            case MissionStatus.isRestarted:
                SetRestart();
                break;
        }
    }

    void FixedUpdate() {
        if (isMoving) {
            switch (direction) {
                case Direction.Right:
                    // Inside FixedUpdate, Time.deltaTime returns the fixed step, so with a 0.02 s
                    // step the taxi moves 0.2 units per step.
                    transform.localPosition = new Vector3(transform.localPosition.x + 10 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
                    break;
                case Direction.Left:
                    transform.localPosition = new Vector3(transform.localPosition.x - 10 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
                    break;
                case Direction.Up:
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 10 * Time.deltaTime, transform.localPosition.z);
                    break;
                case Direction.Down:
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 10 * Time.deltaTime, transform.localPosition.z);
                    break;
            }
            // The mop's local position is overwritten, not offset, so the mop stays exactly on the
            // taxi's local position.
            mop.transform.localPosition = transform.localPosition;
        }
    }
    void OnTriggerEnter2D(Collider2D collider) {
        if (collider.name == "Mop") {
            mop = collider.gameObject;//Cache the mop
            mop.GetComponent<Rigidbody2D>().isKinematic = true;//Disable the mop physics ignore the gravity
            mop.transform.localPosition = transform.localPosition;//place the mop on the conveyor
            mop.transform.FindChild("AnimatedSprite").GetComponent<Renderer>().enabled = false;//deshabilitamos el mesh del mop
            isMoving = true;//Send it to the other post
            taxiFull.GetComponent<Renderer>().enabled = true;
            taxiEmpty.GetComponent<Renderer>().enabled = false;
            GameAudio.SFXPlay(GameAudio.SfxMopWahoo, false, 0.6f);
            GameAudio.SFXPlay(GameAudio.SfxWiredTaxi, true, 0.4f);
        } else if (collider.name == "WireTopPost") {
            currentPost = collider;
            isMoving = false;
            taxiFull.GetComponent<Renderer>().enabled = false;
            taxiEmpty.GetComponent<Renderer>().enabled = true;
            // With the collider off, the released mop, which is still overlapping, cannot start
            // another ride until EnableCollider runs.
            GetComponent<Collider2D>().enabled = false;
            mop.transform.FindChild("AnimatedSprite").GetComponent<Renderer>().enabled = true;
            mop.GetComponent<Rigidbody2D>().isKinematic = false;
            mop.SendMessage("Jumping");//activate jump state on the parent mop
            GameAudio.SFXStop(GameAudio.SfxWiredTaxi);

            Invoke("EnableCollider", 3.0f);
        }
    }

    /// <summary>
    /// Example: a taxi arriving Right at a post at x 20 turns Left and is placed at x 17, back on
    /// the side it came from.
    /// </summary>
    void EnableCollider() {
        switch (direction) {
            case Direction.Right:
                direction = Direction.Left;
                transform.localPosition = new Vector3(currentPost.transform.localPosition.x - 3, transform.localPosition.y, transform.localPosition.z);
                break;
            case Direction.Left:
                direction = Direction.Right;
                transform.localPosition = new Vector3(currentPost.transform.localPosition.x + 3, transform.localPosition.y, transform.localPosition.z);
                break;
            case Direction.Up:
                direction = Direction.Down;
                transform.localPosition = new Vector3(transform.localPosition.x, currentPost.transform.localPosition.y - 3, transform.localPosition.z);
                break;
            case Direction.Down:
                direction = Direction.Up;
                transform.localPosition = new Vector3(transform.localPosition.x, currentPost.transform.localPosition.y + 3, transform.localPosition.z);
                break;
        }
        GetComponent<Collider2D>().enabled = true;
    }

    private void SetRestart() {
        // A return trip still pending from the last ride would move the reset taxi again.
        CancelInvoke("EnableCollider");
        // This runs every frame the status holds isRestarted, so the taxi stays at its start until
        // the status changes.
        transform.localPosition = startPosition;
        direction = startDirection;
        isMoving = false;
        taxiFull.GetComponent<Renderer>().enabled = false;
        taxiEmpty.GetComponent<Renderer>().enabled = true;
        GetComponent<Collider2D>().enabled = true;
    }
}

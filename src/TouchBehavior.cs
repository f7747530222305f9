/*
 * Lets the player drag scene objects with the mouse in editor mode or with the first touch
 * otherwise, in two separate ways. Objects on the "Touchables" layer are picked by a 2D raycast
 * and moved straight to the pointer each frame through TouchedObjects.TouchCall. Objects on the
 * "Joints" layer are attached to a spawned HingeJoint2D helper, whose velocity FixedUpdate sets
 * toward the pointer, so physics pulls the body along. The two paths run side by side every frame
 * and do not share state, apart from the camera this component sits on.
 */
using UnityEngine;
using UnityThreading;

public class TouchBehavior : MonoBehaviour
{
    private GameObject target;

    private GameManager game;
    private Transform touchedTransform;
    /// <summary>
    /// World-space difference between the picked object's position and the ray origin at pick time,
    /// so the object keeps its grab point instead of jumping to the pointer.
    /// </summary>
    Vector3 offSet;

    LayerMask touchableLayers;
    LayerMask jointableLayers;

    private Transform currentlyDraggedTransform = null;
    private Rigidbody2D currentlyDraggedRigidbody = null;
    private HingeJoint2D currentlyDraggedJoint = null;
    /// <summary>
    /// Pick point expressed in the dragged body's local space; it becomes the joint's connected
    /// anchor.
    /// </summary>
    private Vector3 localPickOffset;
    /// <summary>
    /// The body's freezeRotation value before the drag, restored on release.
    /// </summary>
    bool oldFixedAngle;

    /// <summary>
    /// Divides the screen distance to get the helper's speed; larger values give a slower pull.
    /// </summary>
    public float dragDamping;
    public bool snapToCenter = false;
    public float snapSpeed;

    private GameObject dragPrefab;

    public Rigidbody2D relativeToRigidbody = null;
    public bool freezeRotation = false;

    bool isEditorMode;
    //Variable usefull for raytracing
    RaycastHit2D hitTouch;

    // Use this for initialization
    void Start()
    {
        // Start overwrites the public drag settings below, so values set in the inspector do not
        // survive into play.
        game = GameManager.instance;
        isEditorMode = game.isRunningOnEditor;
        touchableLayers = LayerMask.GetMask("Touchables");
        jointableLayers = LayerMask.GetMask("Joints");
        snapToCenter = false;
        dragDamping = 3.0f;
        snapSpeed = 3.0f;
        freezeRotation = false;
        

        // The prefab must carry a HingeJoint2D and a Rigidbody2D, since the drag code fetches both
        // from each instance.
        dragPrefab = Resources.Load("DragRigidbody2DPrefab") as GameObject;
    }


    void Update()
    {
        if (isEditorMode)
        {
            UpdateTouchable();
            UpdateJointables();
        }
        else
        {
            UpdateTouchableTouch();
            UpdateJointablesTouch();
        }

    }

    /// <summary>
    /// Speed follows distance: helper at screen (100,100) and pointer at (400,500) gives distance
    /// 500; with dragDamping 3 that is about 166.7 along (0.6,0.8), i.e. (100,133.3), assuming no
    /// depth difference.
    /// </summary>
    void FixedUpdate()
    {
        if (isEditorMode)
        {
            // All three drag references must be set, which holds only between a successful joint
            // pick and release.
            if (Input.GetMouseButton(0) && currentlyDraggedTransform != null && currentlyDraggedRigidbody != null && currentlyDraggedJoint != null)
            {
                if (snapToCenter)
                {
                    // Moves the body-side anchor part of the way from the body's world center of
                    // mass toward the world origin, by the fraction snapSpeed times the step time.
                    currentlyDraggedJoint.connectedAnchor = Vector2.Lerp(currentlyDraggedRigidbody.worldCenterOfMass, Vector2.zero, snapSpeed * Time.deltaTime);
                }

                Vector3 mousePosition = Input.mousePosition;
                Vector3 objectPosition = GetComponent<Camera>().WorldToScreenPoint(currentlyDraggedJoint.transform.position);
                float distance = Vector2.Distance(objectPosition, mousePosition);
                // The direction is normalized as a 3D vector, so the screen depth returned by
                // WorldToScreenPoint takes part before the conversion to Vector2 drops z.
                Vector2 force = ((mousePosition - objectPosition).normalized * (distance / dragDamping));

                // Adds the reference body's velocity so the drag also works when the scene moves
                // with that body.
                if (relativeToRigidbody != null)
                    force += relativeToRigidbody.velocity;

                currentlyDraggedJoint.GetComponent<Rigidbody2D>().velocity = force;
                print(currentlyDraggedJoint.GetComponent<Rigidbody2D>().velocity);
            }
        }
        else
        {
            if (Input.touchCount > 0)
            {
                // On touch, velocity is only set on frames where the finger moved; otherwise the
                // helper keeps its last velocity.
                if (Input.touches[0].phase == TouchPhase.Moved && currentlyDraggedTransform != null && currentlyDraggedRigidbody != null && currentlyDraggedJoint != null)
                {
                    if (snapToCenter)
                    {
                        currentlyDraggedJoint.connectedAnchor = Vector2.Lerp(currentlyDraggedRigidbody.worldCenterOfMass, Vector2.zero, snapSpeed * Time.deltaTime);
                    }

                    Vector3 touchPosition = Input.touches[0].position;
                    Vector3 objectPosition = GetComponent<Camera>().WorldToScreenPoint(currentlyDraggedJoint.transform.position);
                    float distance = Vector2.Distance(objectPosition, touchPosition);
                    Vector2 force = ((touchPosition - objectPosition).normalized * (distance / dragDamping));

                    if (relativeToRigidbody != null)
                        force += relativeToRigidbody.velocity;

                    currentlyDraggedJoint.GetComponent<Rigidbody2D>().velocity = force;
                }
            }
        }
    }

    /// <summary>
    /// Mouse version of the joint drag: the press creates the hinge, the release removes it and
    /// restores rotation.
    /// </summary>
    private void UpdateJointables()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, jointableLayers);
            if (hit.rigidbody != null)
            {
                currentlyDraggedTransform = hit.transform;
                currentlyDraggedRigidbody = hit.transform.GetComponent<Rigidbody2D>();

                // Saved before freezeRotation may be forced, so release can put back the body's
                // own setting.
                oldFixedAngle = currentlyDraggedRigidbody.freezeRotation;
                if (freezeRotation) currentlyDraggedRigidbody.freezeRotation = true;

                localPickOffset = hit.transform.InverseTransformPoint(GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition));

                // The helper spawns at the pick point; its anchor at its own origin and the
                // connected anchor at the local pick point pin both to the same spot.
                GameObject tmpJoint = (GameObject)Instantiate(dragPrefab, GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), currentlyDraggedTransform.rotation);
                currentlyDraggedJoint = tmpJoint.GetComponent<HingeJoint2D>();
                currentlyDraggedJoint.anchor = Vector2.zero;
                currentlyDraggedJoint.connectedAnchor = localPickOffset;
                currentlyDraggedJoint.connectedBody = currentlyDraggedRigidbody;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            currentlyDraggedTransform = null;

            if (currentlyDraggedRigidbody != null)
            {
                currentlyDraggedRigidbody.freezeRotation = oldFixedAngle;
                currentlyDraggedRigidbody = null;
            }

            // Destroying the helper also removes the joint that ties it to the body.
            if (currentlyDraggedJoint != null)
                Destroy(currentlyDraggedJoint.gameObject);
        }
    }



    /// <summary>
    /// Same as UpdateJointables, but keyed on the first touch's Began, Ended and Canceled phases.
    /// </summary>
    private void UpdateJointablesTouch()
    {
        if (Input.touchCount > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.touches[0].position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, jointableLayers);

                if (hit.rigidbody != null)
                {
                    currentlyDraggedTransform = hit.transform;
                    currentlyDraggedRigidbody = hit.transform.GetComponent<Rigidbody2D>();

                    oldFixedAngle = currentlyDraggedRigidbody.freezeRotation;
                    if (freezeRotation) currentlyDraggedRigidbody.freezeRotation = true;

                    localPickOffset = hit.transform.InverseTransformPoint( GetComponent<Camera>().ScreenToWorldPoint(Input.touches[0].position));

                    GameObject tmpJoint = (GameObject)Instantiate(dragPrefab, GetComponent<Camera>().ScreenToWorldPoint(Input.touches[0].position), currentlyDraggedTransform.rotation);
                    currentlyDraggedJoint = tmpJoint.GetComponent<HingeJoint2D>();
                    currentlyDraggedJoint.anchor = Vector2.zero;
                    currentlyDraggedJoint.connectedAnchor = localPickOffset;
                    currentlyDraggedJoint.connectedBody = currentlyDraggedRigidbody;
                }
            }

            if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
            {
                currentlyDraggedTransform = null;

                if (currentlyDraggedRigidbody != null)
                {
                    currentlyDraggedRigidbody.freezeRotation = oldFixedAngle;
                    currentlyDraggedRigidbody = null;
                }

                if (currentlyDraggedJoint != null)
                    Destroy(currentlyDraggedJoint.gameObject);
            }

        }
    }
    /// <summary>
    /// Needs an active drag, since it reads currentlyDraggedJoint directly.
    /// </summary>
    public Transform GetJointTarget()
    {
        return currentlyDraggedJoint.connectedBody.gameObject.transform;
    }

    /// <summary>
    /// Touch version of the touchable drag; only one object is held at a time because a new pick is
    /// tried only while touchedTransform is empty.
    /// </summary>
    void UpdateTouchableTouch()
    {
        if (Input.touchCount > 0)
        {
            // Starts from the screen origin; on Ended or Canceled this ray is never replaced, but
            // touchedTransform is cleared first, so it is never passed on.
            Ray ray = Camera.main.ScreenPointToRay(Vector3.zero);
            //Touchable things
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
                if (!touchedTransform)
                {
                    hitTouch = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, touchableLayers);

                    if (hitTouch)
                    {
                        if (hitTouch.transform)
                        {
                            touchedTransform = hitTouch.transform;
                            // Example: object at (2,1,0) and ray origin (1.5,1,-10) give offSet
                            // (0.5,0,10); once the finger moves the origin to (3,2,-10), TouchCall
                            // gets (3.5,2,0).
                            offSet = touchedTransform.position - ray.origin;
                        }
                        else if (hitTouch.transform == null)
                        {
                            touchedTransform.GetComponent<TouchedObjects>().StopTouchCall();
                            touchedTransform = null;
                        }
                    }
                }
            }

            if (Input.touches[0].phase == TouchPhase.Moved)

            {
                ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
            }

            if (Input.touches[0].phase == TouchPhase.Stationary)
            {
                ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
            }
            if ((Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled) && touchedTransform)
            {
                touchedTransform.GetComponent<TouchedObjects>().StopTouchCall();
                touchedTransform = null;
            }

            // Runs every frame the object is held, feeding it the pointer position plus the pick
            // offset.
            if (touchedTransform)
            {
                touchedTransform.GetComponent<TouchedObjects>().TouchCall(new Vector3(ray.origin.x + (offSet.x), ray.origin.y + (offSet.y), ray.origin.z + (offSet.z)));
            }
        }
    }

    /// <summary>
    /// Mouse version; the ray is rebuilt from the mouse every frame, so a held object follows the
    /// cursor while the button is down.
    /// </summary>
    void UpdateTouchable()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            if (!touchedTransform)
            {
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, touchableLayers);

                if (hit)
                {
                    touchedTransform = hit.transform;
                    offSet = touchedTransform.position - ray.origin;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0) && touchedTransform)
        {
            touchedTransform.GetComponent<TouchedObjects>().StopTouchCall();
            touchedTransform = null;
        }

        if (touchedTransform)
        {
            touchedTransform.GetComponent<TouchedObjects>().TouchCall(new Vector3(ray.origin.x + (offSet.x), ray.origin.y + (offSet.y), ray.origin.z + (offSet.z)));
        }
    }

    //For singletarget
    public Transform getTarget()
    {
        if (target)
            return target.transform;
        return null;
    }

    /// <summary>
    /// Destroys the target object and clears the field so getTarget then returns null.
    /// </summary>
    public void DestroyTarget()
    {
        Destroy(target);
        target = null;
    }

    /// <summary>
    /// Releases the held object without calling StopTouchCall, so its TouchStopped does not run.
    /// </summary>
    public void DropTheTouchedTransform()
    {
        touchedTransform = null;
    }
}

/*
 * Base behaviour for a draggable tool. Selecting it records the grab offset, Shaving makes it
 * follow the held pointer in world space, and deselecting parents it back under the camera anchor
 * so Update glides it home. Each pointer sample also tracks movement and decides whether
 * collisions count. Trigger hits while selected and not returning go to the virtual
 * OnCollisionDetection for subclasses.
 */
using UnityEngine;

public class Tools : MonoBehaviour
{
    public Vector3 defaultPos;
    private Vector3 offset;
    public bool canLerp;
    public float yOffset = 20f;
    public float zOffset = 0.32f;
    private bool isSelected;
    public float lerpSpeed = 5f;
    public bool IsSelected
    {
        get
        {
            return isSelected;
        }

        set
        {
            isSelected = value;
            if (value)
            {
                TouchDetect touch = CheckRaycastMouse();
                // Storing the gap between grab point and pivot stops the tool jumping onto the
                // cursor when dragging starts.
                offset = touch.pos - transform.position;
            }
        }
    }

    public bool canEraseFromUpSide = true;
    public Vector3 previousTouchPos, currentTouchPos;
    public Vector3 differ;
    public Vector2 v2SwipeSpeed;
    public bool canDetectCollision;

    virtual protected void OnEnable()
    {
        transform.localPosition = defaultPos;
        previousTouchPos = Vector3.zero;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (canLerp)
        {
            // MoveTowards moves at most lerpSpeed units per second: with 5 and a 0.02 s frame that
            // is 0.1 units, and the tool snaps once under 0.05 away.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, defaultPos, lerpSpeed * Time.deltaTime);
            if (Vector3.Distance(transform.localPosition, defaultPos) < 0.05f)
            {
                canLerp = false;
                transform.localPosition = defaultPos;
                transform.localEulerAngles = Vector3.zero;
            }
        }
    }

    public TouchDetect CheckRaycastMouse()
    {
        // Each call shifts current to previous, so differ is movement between successive calls,
        // including the call made by the IsSelected setter.
        previousTouchPos = currentTouchPos;
        TouchDetect touch = new TouchDetect();
        // Raises the pointer by yOffset pixels and projects it zOffset past the near clip plane.
        touch.pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y + yOffset, Camera.main.nearClipPlane + zOffset));
        currentTouchPos = touch.pos;
        differ = currentTouchPos - previousTouchPos;
        v2SwipeSpeed = new Vector2(differ.x, differ.y);
        Debug.Log(v2SwipeSpeed.magnitude + "v2swipespeed...........");
        if (canEraseFromUpSide)
        {
            // With upward-only erasing, contact counts only while the world y is falling: a
            // differ.y of -0.1 enables it and 0.1 disables it.
            if (differ.y < 0)
            {
                canDetectCollision = true;
            }
            else
            {
                    canDetectCollision = false;
            }
        }
        else
        {
            canDetectCollision = true;
        }
        return touch;
    }

    public void Shaving()
    {
        canLerp = false;
        if (Input.GetMouseButton(0))
        {
            TouchDetect touch = CheckRaycastMouse();
            transform.position = touch.pos - offset;
            transform.LookAt(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y + 20f, Camera.main.nearClipPlane)));
        }

    }

    public void OnDeselect()
    {
        transform.SetParent(GameManager.instance.cameraPosition.transform);
        canLerp = true;
        IsSelected = false;
        if (TutorialController.instance != null && TutorialController.instance.tutorialstep == 4 && GameManager.instance.doneButton.interactable)
        {
            TutorialController.instance.TaskTutorials();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        CollideObject(other);
    }

    public void CollideObject(Collider other)
    {
        if (IsSelected && !canLerp)
        {
            if (other.gameObject.tag != Tags.devider)
            {
                GameManager.instance.CanClickDoneButton();
            }
            OnCollisionDetection(other);
        }
    }

    virtual public void OnCollisionDetection(Collider other) { }
}
public class TouchDetect
{
    public Vector3 pos;
    public RaycastHit hit;
}

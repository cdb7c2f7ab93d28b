/*
 * Turns left-button input into drags of scene pieces through an ObjectHolder. A press raycasts
 * from the camera and grabs the first hit unless it is tagged "Background", recording its start
 * position. While the button is held, each frame moves the piece unless isCollide reports a
 * blocker, and release snaps it to the grid relative to that start.
 */
using UnityEngine;

public class ObjectMover : MonoBehaviour
{
    public Transform leftExtents,rightExtents, topExtents, bottomExtents;
    public float depth;
    private ObjectHolder currentObject;
    private float moveStepThresholdVertical;
    private float moveStepThresholdHorizontal;
    private Transform transformHit;
    private Vector3 initPos;
    private bool mouseDown;
    // Use this for initialization
    void Start()
    {
        mouseDown = false;
        currentObject = new ObjectHolder();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            OnDragStart();
        }
        // Release is checked before the move, so a press and release in the same frame start and
        // end a drag without moving.
        if (Input.GetMouseButtonUp(0))
        {
            OnDragEnd();
        }
        if (mouseDown)
        {
            moveObject();
        }
    }
    
    private bool isObjectTouched() {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            transformHit = hit.collider.GetComponent<Transform>();
            if (transformHit && !transformHit.CompareTag("Background"))
            {
                return true;
            }
        }
        return false;
    }

    private void OnDragStart()
    {
        if (isObjectTouched()) {
            mouseDown = true;
            currentObject.setCurrentObject(transformHit.gameObject);
            initPos = currentObject.getPosition();
        }
    }

    private void OnDragEnd()
    {
        mouseDown = false;
        currentObject.fixPosition(initPos);
    }

    private void moveObject() {
        if (!currentObject.isCollide(Input.mousePosition))
            currentObject.moveObject(Input.mousePosition);
    }
}

/*
 * Moves one picked GameObject along a single axis to follow the mouse. The axis comes from its
 * tag: "Horizontal" uses x, and any other tag uses y for the grab offset. setCurrentObject must
 * run first, because every other method reads the held object. A caller checks isCollide before
 * each moveObject. On release, fixPosition snaps the object to the step grid measured from the
 * drag's start position.
 */
using UnityEngine;

public class ObjectHolder : MonoBehaviour 
{
    private float depth = 0f;
    private GameObject currentObject;
    /// <summary>
    /// Grid step in world units on each axis; fixPosition snaps to multiples of it and
    /// moveObjLeft/moveObjRight probe half of it plus 0.5.
    /// </summary>
    private float moveStepThresholdHorizontal = 4.1f;
    private float moveStepThresholdVertical = 4.1f;
    private Vector3 initMousePos;
    private Vector3 prevMousePos;
    /// <summary>
    /// World-space gap along the object's axis between the mouse and the object at grab time, so
    /// the object keeps its grip point instead of jumping its centre under the cursor.
    /// </summary>
    private float difference;
	
    public void setCurrentObject(GameObject thisObject)
    {
        currentObject = thisObject;
        initMousePos = Input.mousePosition;
        if (currentObject.CompareTag("Horizontal")) {
            difference = Camera.main.ScreenToWorldPoint(initMousePos).x - getPosition().x;

        } else {
            difference = Camera.main.ScreenToWorldPoint(initMousePos).y - getPosition().y;
        }
        // Zero makes the next moveObject call only record a point, so movement starts one call
        // after the grab.
        prevMousePos = Vector3.zero;
    }

    public GameObject getCurrentObject()
    {
        return currentObject;
    }

    public void fixPosition(Vector3 startPos) {
        if (currentObject != null)
        {
            if (currentObject.CompareTag("Horizontal"))
            {
                // C# % keeps the dividend's sign, so adding the step and taking % again maps any
                // offset into [0, step). Example: start x 0, object at -5: -5 % 4.1 = -0.9, plus
                // 4.1 gives 3.2, which MoveHorizontal rounds up by 0.9 to -4.1.
                MoveHorizontal(((getPosition().x - startPos.x) % moveStepThresholdHorizontal + moveStepThresholdHorizontal) % moveStepThresholdHorizontal);
            }
            else if (currentObject.CompareTag("Vertical"))
            {
                MoveVertical(((getPosition().y - startPos.y) % moveStepThresholdVertical + moveStepThresholdVertical) % moveStepThresholdVertical);
            }
        }
    }

    public Vector3 getPosition()
    {
        return currentObject.transform.position;
    }

    public void setPosition(Vector3 position)
    {
        currentObject.transform.position = position;
    }

    public bool isCollide(Vector3 pos) {
        if (currentObject.CompareTag("Horizontal"))
        {
            // move is the displacement moveObject would apply; its sign picks the ray direction
            // and its size the extra reach.
            float move = Camera.main.ScreenToWorldPoint(pos).x - difference - getPosition().x;
            if (move < 0)
            {
                return isCollideOnSide(-Vector3.right, 0, -move);
            }
            else
            {
                return isCollideOnSide(Vector3.right, 0, move);
            }

        }
        else if (currentObject.CompareTag("Vertical"))
        {
            float move = Camera.main.ScreenToWorldPoint(pos).y - difference - getPosition().y;
            if (move < 0)
            {
                return isCollideOnSide(-Vector3.up, 1, -move);
            }
            else
            {
                return isCollideOnSide(Vector3.up, 1, move);
            }

        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// The object takes the mouse world point minus the grab offset on its own axis and keeps its
    /// other coordinates; an object with neither tag follows the mouse on x and y.
    /// </summary>
    public void moveObject(Vector3 movePos)
    {
        Vector3 curScreenPoint = Camera.main.ScreenToWorldPoint(movePos);
        if (!prevMousePos.Equals(Vector3.zero))
        {
            if (currentObject.transform.CompareTag("Horizontal"))
            {
                curScreenPoint.y = getPosition().y;
                curScreenPoint.x = curScreenPoint.x - difference;
            }
            else if (currentObject.transform.CompareTag("Vertical"))
            {
                curScreenPoint.x = getPosition().x;
                curScreenPoint.y = curScreenPoint.y - difference;
            }
            curScreenPoint.z = getPosition().z;
           
            setPosition(curScreenPoint);
        }
        prevMousePos = curScreenPoint;
        
    }
    private float getVerticalDiff()
    {
        return Input.mousePosition.y - initMousePos.y;
    }

    private bool isCollideOnSide(Vector3 side, int type, float move)
    {
        float distance;
        if (type == 0)
        {
            distance = (currentObject.GetComponent<BoxCollider>().size.x) / 2;
        }
        else
        {
            distance = (currentObject.GetComponent<BoxCollider>().size.y) / 2;
        }
        // The ray starts at the object's centre and reaches half the unscaled collider size plus
        // the move, at least 0.5: size.x 4 and move 0.2 give 2 + 0.5 = 2.5. Any collider hit
        // within that, except one containing the origin, blocks the move.
        Ray ray = new Ray(getPosition(), side);
        Debug.DrawRay(getPosition(), side * (distance + Mathf.Max(move, 0.5f)), Color.red, 1);
        if (Physics.Raycast(ray, distance + Mathf.Max(move, 0.5f)))
        {
            return true;
        }
        return false;

    }
    private void MoveHorizontal(float xDiff)
    {
        // Past half a step the object rounds forward to the next grid line, otherwise back; z is
        // set to depth, which stays 0.
        if(xDiff > moveStepThresholdHorizontal / 2)
            currentObject.transform.position = new Vector3(currentObject.transform.position.x + (moveStepThresholdHorizontal-xDiff), currentObject.transform.position.y, depth);
        else
            currentObject.transform.position = new Vector3(currentObject.transform.position.x - xDiff, currentObject.transform.position.y, depth);
    }
    private void MoveVertical(float yDiff)
    {
        if (yDiff > (moveStepThresholdVertical / 2))
        {
            currentObject.transform.position = new Vector3(currentObject.transform.position.x, currentObject.transform.position.y + (moveStepThresholdVertical - yDiff), depth);
            
        }
            
        else
            currentObject.transform.position = new Vector3(currentObject.transform.position.x, currentObject.transform.position.y - yDiff, depth);
    }
    private Vector3 moveObjLeft()
    {
        Vector3 curScreenPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Ray ray = new Ray(getPosition(), -currentObject.transform.right);
        if (!Physics.Raycast(ray, moveStepThresholdHorizontal / 2 + 0.5f))
        {
            curScreenPoint.y = getPosition().y;
            curScreenPoint.z = getPosition().z;
        }
        return curScreenPoint;
    }
    private Vector3 moveObjRight()
    {
        Vector3 curScreenPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Ray ray = new Ray(getPosition(), currentObject.transform.right);
        if (!Physics.Raycast(ray, moveStepThresholdHorizontal / 2 + 0.5f))
        {
            curScreenPoint.y = getPosition().y;
            curScreenPoint.z = getPosition().z;
        }
        return curScreenPoint;
    }

}

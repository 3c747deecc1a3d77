/*
 * Logs what a left mouse press lands on. Over UI it logs the selected UI object's name or an empty
 * string. Otherwise it casts a ray from the main camera up to 100 units, logs the hit object and
 * draws a red debug line for 2 s, or logs a miss.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class kick : MonoBehaviour
{
    private RaycastHit ObjHit;
    private Ray CustomRay;
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A press over UI never reaches the physics raycast.
            if (EventSystem.current.IsPointerOverGameObject())
            {
                GameObject selected = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
                Debug.Log("当前点击在UI上" + (selected != null ? selected.name : string.Empty));
            }
            else
            {
                CustomRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(CustomRay, out ObjHit, 100))
                {
                    Debug.DrawLine(CustomRay.origin, ObjHit.point, Color.red, 2);
                    if (ObjHit.collider.gameObject != null)
                    {
                        Debug.Log("Click Object:" + ObjHit.collider.gameObject);
                    }
                }
                else
                {
                    Debug.Log("Click Null");
                }
            }
        }
    }
}

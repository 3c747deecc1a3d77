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
            // Clicks over UI are logged and never raycast.
            if (EventSystem.current.IsPointerOverGameObject())
            {
                Debug.Log("当前点击在UI上" + UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
            }
            else
            {
                // Clicks not over UI are raycast into the scene up to 100 units from the main
                // camera.
                CustomRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                Debug.DrawLine(CustomRay.origin, ObjHit.point, Color.red, 2);
                if (Physics.Raycast(CustomRay, out ObjHit, 100))
                {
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

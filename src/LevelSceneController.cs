/*
 * Rotates the sight circle image of every object tagged "Level" so that it sits 45 degrees past
 * that level's minimum sight-area rotation, run by hand from the component's context menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSceneController : MonoBehaviour
{
    /// <summary>
    /// 進行方向となる視野を調整
    /// </summary>
    [ContextMenu("UpdateSightAngle")]
    public void UpdateSightAngle()
    {
        var objs = GameObject.FindGameObjectsWithTag("Level");
        foreach (var obj in objs)
        {
            var sightobj = obj.GetComponent<LevelInfoController>().sightObject;
            var SightareaMin = obj.GetComponent<LevelInfoController>().obj_SightareaMin;
            var imageobj = sightobj.GetComponent<ChangeSightImage>().sightcircle;
            Vector3 angle = imageobj.transform.localEulerAngles;
            // 360 / 8 is integer division, so the offset is exactly 45 degrees; only z changes,
            // while x and y keep the image's current values.
            angle.z = SightareaMin.transform.localEulerAngles.z + (360 / 8);
            imageobj.transform.localEulerAngles = angle;
        }
    }


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}

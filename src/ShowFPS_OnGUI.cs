/*
 * Measures frames per second over windows of at least updateInterval seconds of real time. Each
 * GUI pass draws the value twice: once with the default layout and once in large orange text near
 * the top centre.
 */
using UnityEngine;

public class ShowFPS_OnGUI : MonoBehaviour {
    public float updateInterval = 0.5f;//fps更新时间
    private double lastInterval;//上次更新fps的时间
    private int frames = 0;//当前已获取帧数
    private float currFPS;//当前的fps值
    // Use this for initialization
    void Start() {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }
    // Update is called once per frame
    void Update() {
        frames++;
        float timeNow = Time.realtimeSinceStartup;
        // 31 frames over 0.52 s gives about 59.6 FPS. Real time is used so the time scale has no
        // effect, and the display reads 0 until the first window closes.
        if (timeNow > lastInterval + updateInterval) {
            //根据经过的时间和这段时间内的总帧数得到当前fps
            currFPS = (float)(frames / (timeNow - lastInterval));
            //为下次计数做准备
            frames = 0;
            lastInterval = timeNow;
        }
    }

    void OnGUI() {
        GUIStyle style = new GUIStyle();
        style.normal.background = null;    //这是设置背景填充的
        style.normal.textColor = new Color(1.0f, 0.5f, 0.0f);   //设置字体颜色的
        style.fontSize = 60;       //这是字体大小
        GUILayout.Label("FPS:" + currFPS.ToString("f2"));
        GUI.Label(new Rect(Screen.width / 2 - 40, 0, 200, 200), "FPS: " + currFPS.ToString("f2"), style);
    }
}

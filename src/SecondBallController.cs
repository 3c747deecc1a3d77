using UnityEngine;

public class SecondBallController : MonoBehaviour
{
    /// <summary>
    /// Used by no code here.
    /// </summary>
    public int iArrowRangDreg;

    public bool bIsMinus;

    public GameObject obj_SecondBallPos;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

// Stand-in for the Transitioner screen-transition package: nothing is drawn; the scene holds one
// Transitioner, found by Instance, whose block animation time the game waits on.
using UnityEngine;

public class Transitioner : MonoBehaviour
{
    public float _transitionBlockAnimationTime = 0.5f;

    static Transitioner instance;

    public static Transitioner Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<Transitioner>();
            return instance;
        }
    }
}

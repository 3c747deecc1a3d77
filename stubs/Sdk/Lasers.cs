// Stand-in for the eageramoeba Lasers package (the aim laser): nothing is drawn; the component only
// holds the on switch the game reads and writes.
using UnityEngine;

namespace eageramoeba.Lasers
{
#pragma warning disable CS8981 // the package's own lower-case name, which the game uses
    public class laser : MonoBehaviour
#pragma warning restore CS8981
    {
        public bool onM;
    }
}

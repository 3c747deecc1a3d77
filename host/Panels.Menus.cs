// The inspector data of the menu, shop, settings and reward panels of main2d.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Host.Builder;

namespace Host
{
    public partial class Panels
    {
        void WireMenus()
        {
        }
    }
}

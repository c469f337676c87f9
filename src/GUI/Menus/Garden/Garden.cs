using UnityEngine;
using UnityEngine.UI;

namespace Menus {

[AddComponentMenu("Scripts/GUI/Menus/Garden")]

public class Garden : Menu
{

}

} //namespace

// Stand-in for the shooter kit's action camera, which follows the bullet in flight. Here it is an
// empty behaviour: GUIManager only turns it off and on through enabled.
using UnityEngine;

public class AS_ActionCamera : MonoBehaviour
{
}

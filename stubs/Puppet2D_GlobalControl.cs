// Stand-in for the puppet-rig asset's component: the game only holds a reference to it.
using UnityEngine;

public class Puppet2D_GlobalControl : MonoBehaviour
{
}

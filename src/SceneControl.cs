/*
 * Empty MonoBehaviour base that the scene controllers derive from.
 */
using UnityEngine;

public class SceneControl : MonoBehaviour
{

}

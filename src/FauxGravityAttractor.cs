/*
 * An empty MonoBehaviour that FauxGravityBody and GameManager reference by type.
 */
using UnityEngine;

public class FauxGravityAttractor : MonoBehaviour
{
}

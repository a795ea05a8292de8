/*
 * Component holding one attractor reference in m_Attractor, with no behaviour.
 */
using UnityEngine;

public class FauxGravityBody : MonoBehaviour
{
	public FauxGravityAttractor m_Attractor;
}

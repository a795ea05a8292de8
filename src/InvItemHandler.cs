/*
 * Component that only holds a reference to one Equipment item.
 */
using UnityEngine;

public class InvItemHandler : MonoBehaviour
{
	public Equipment equipment;
}

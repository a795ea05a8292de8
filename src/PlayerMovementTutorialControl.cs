using UnityEngine;

// Added to the hero in the tutorial by PlayerSpawnData.
public class PlayerMovementTutorialControl : MonoBehaviour
{
}

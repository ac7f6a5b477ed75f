/*
 * Holds the player's chip count for the current phase and in total, with a handler for each of the
 * two choices.
 */
using UnityEngine;

public class PlayerBehaviour : MonoBehaviour
{
    public int PlayerCurrentPhaseChipCount;
    public int PlayerTotalChipCount;

    public void PlayerChooseCoop()
    {

    }

    public void PlayerChooseDeceive()
    {
        
    }
}
